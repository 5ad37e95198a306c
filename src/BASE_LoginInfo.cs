/*
 * Plain field bag with no logic: point counts, a start sequence, game and real time values, a
 * daily login count and a warning message.
 */
using UnityEngine;

public class BASE_LoginInfo {
	public int dp_base;
	public int dp_friend;
	public int dp_friend_cp;
	public int dp_ghost;
	public int start_seq;
	public long game_tm_sec;
	public long real_tm_msec;
	public int daily_login_num;
	public string warning_msg;
}
