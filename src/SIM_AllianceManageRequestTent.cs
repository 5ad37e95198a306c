using UnityEngine;

/// <summary>
/// Holds one page of the alliance's training tents (tent panel).
/// </summary>
public class SIM_AllianceManageRequestTent
{
	public class Tent
	{
		public int training_id;				// 訓練ID.
	}

	public int page;						// 現在ページ番号.
	public int page_max;					// ページ最大.
	public Tent[] tents;					// テント一覧.
}
