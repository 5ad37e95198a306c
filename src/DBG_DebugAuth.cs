/*
 * Plain record of server hosts, port, user and serial IDs and a new-user flag; user_id starts at
 * -1 and every string starts empty.
 */
using UnityEngine;

public class DBG_DebugAuth {
	public string	sim_fqdn = string.Empty;		// サーバ(SIM)のFQDN
	public string	act_fqdn = string.Empty;
	public string	act_port = string.Empty;
	public int		user_id = -1;					// ユーザID
	public string	serial_id = string.Empty;		// シリアルID
	public int		is_new_user;				// 新規ユーザ
}
