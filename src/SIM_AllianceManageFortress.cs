using UnityEngine;

/// <summary>
/// Holds one page of the alliance's fortresses (temple fortress panel).
/// </summary>
public class SIM_AllianceManageFortress
{
	public class Fortress
	{
		public int fortress_id;				// 砦ID.
	}

	public int page;						// 現在ページ番号.
	public int page_max;					// ページ最大.
	public Fortress[] fortresses;			// 砦一覧.
}
