using System.Collections.Generic; // Dictionary<>

using UnityEngine;

/// <summary>
/// ユーザー情報への道具所持状況Struct.
/// </summary>
public class SIM_UserProfileItem {
	/// <summary>
	/// ユーザーID.
	/// </summary>
	public int user_id;

	/// <summary>
	/// Total count held separately from the array, which need not hold every item.
	/// </summary>
	public int item_total;

	/// <summary>
	/// 取得済み.
	/// </summary>
	public Item[] item;

	/// <summary>
	/// 最大報酬数.
	/// </summary>
	public int award_max;

	/// <summary>
	/// Awards listed with this item reply, alongside the award_max limit.
	/// </summary>
	public SIM_Award[] awards;

	#region 子要素
	/// <summary>
	/// 道具情報.
	/// </summary>
	public class Item
	{
		/// <summary>
		/// 道具管理ID.
		/// </summary>
		public int		id;

		/// <summary>
		/// クライアント側で扱いやすいように作った値.
		/// </summary>
		public int		idx;

		/// <summary>
		/// 名称.
		/// </summary>
		public string	name;

		/// <summary>
		/// 説明文.
		/// </summary>
		public string	comment;

		/// <summary>
		/// 所持数.
		/// </summary>
		public int		num;
	}
	#endregion

}
