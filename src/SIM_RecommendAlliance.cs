/*
 * An alliance listing entry with ids, names, level, member count, language and comment.
 */
using UnityEngine;

/**
* 同盟シム.
*/
public class SIM_RecommendAlliance
{
	public int job_id;
	public string alliance_name;
	public int alliance_id;
	public int level;
	public string user_name;
	public int member;
	public int language;
	public string comment;
}
