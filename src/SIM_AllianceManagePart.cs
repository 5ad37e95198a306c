using UnityEngine;

/// <summary>
/// Holds one page of the alliance's parts (castle panel).
/// </summary>
public class SIM_AllianceManagePart
{
	public class Part
	{
		public int part_id;					// パーツID.
	}

	public int page;						// 現在ページ番号.
	public int page_max;					// ページ最大.
	public Part[] parts;					// パーツ一覧.
}
