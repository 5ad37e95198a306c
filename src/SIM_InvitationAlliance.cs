/*
 * A single data holder with job, user name, alliance id, rank, language and position.
 */
using UnityEngine;

/**
* 同盟シム.
*/
public class SIM_InvitationAlliance
{
	public int job_id;
	public string user_name;
	public int alliance_id;
	public int rank;
	public int language;
	public int lx;
	public int ly;
}
