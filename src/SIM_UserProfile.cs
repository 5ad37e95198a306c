using System.Collections.Generic; // Dictionary<>

using UnityEngine;

/// <summary>
/// ユーザープロフィールStruct.
/// </summary>
public class SIM_UserProfile
{
	/// <summary>
	/// レスポンスコード.
	/// </summary>
	public int				res_code;

	/// <summary>
	/// ユーザーID.
	/// </summary>
	public int				user_id;

	/// <summary>
	/// ユーザー名.
	/// </summary>
	public string			user_name;

	/// <summary>
	/// アライアンスID.
	/// </summary>
	public int				alliance_id;

	/// <summary>
	/// アライアンス名.
	/// </summary>
	public string			alliance_name;

	/// <summary>
	/// Unlike the documented fields, this one has no stated meaning; it is stored as given.
	/// </summary>
	public int				alliance_role;

	/// <summary>
	/// ランキング順位.
	/// </summary>
	public int				rank;

	/// <summary>
	/// 総合スコア.
	/// </summary>
	public long				score_total;

	/// <summary>
	/// 攻撃スコア.
	/// </summary>
	public long				score_attack;

	/// <summary>
	/// 防御スコア.
	/// </summary>
	public long				score_defense;

	/// <summary>
	/// 撃破スコア.
	/// </summary>
	public long				score_defeat;

	/// <summary>
	/// 職業ID.
	/// </summary>
	public int				job_id;

	/// <summary>
	/// レベル.
	/// </summary>
	public int				level;

	/// <summary>
	/// 城下町.
	/// </summary>
	public int				town;

	/// <summary>
	/// 人口.
	/// </summary>
	public int				population;

	/// <summary>
	/// The block fields hold a count and three button values kept as ints.
	/// </summary>
	public int				block_num;

	public int				is_block_set_button;

	public int				is_block_reset_button;

	public int				is_block_list_button;

	/// <summary>
	/// 受け取った報酬.
	/// </summary>
	public SIM_Award[]		awards;

	public SIM_AllianceSimpleInfo[]	allianceSimpleInfo;

	public SIM_JobLevel[]	jobLevel;

	public SIM_Support		support;

	public string			comment;

	/// <summary>
	/// The castle is placed by field id plus an x and y within it.
	/// </summary>
	public int				castle_lx;

	public int				castle_ly;

	public int				castle_field_id;

	public int				language;

	public int				town_visible;

	public SIM_History[]	history_books;

	public int				nation;

	public SIM_ResourceData	resource;


	#region 子要素
	/// <summary>
	/// アライアンス情報.
	/// </summary>
	public class SIM_AllianceSimpleInfo
	{
		/// <summary>
		/// アライアンス名.
		/// </summary>
		public string			name;

		/// <summary>
		/// アライアンス盟主No.
		/// </summary>
		public int				leader_user_id;

		/// <summary>
		/// アライアンス盟主名.
		/// </summary>
		public string			leader_name;

		/// <summary>
		/// アライアンスランキング順位.
		/// </summary>
		public int				rank;

		/// <summary>
		/// アライアンスランキングスコア.
		/// </summary>
		public int				score;

		public int				member_num;

		public int				member_max;

		/// <summary>
		/// アライアンスランキングレベル.
		/// </summary>
		public int				level;

		public string			master_name;

		/// <summary>
		/// メンバー情報.
		/// </summary>
		public Member[]			members;

		#region 子要素
		/// <summary>
		/// メンバー.
		/// </summary>
		public class Member
		{
			/// <summary>
			/// メンバー名.
			/// </summary>
			public string		name;

			/// <summary>
			/// メンバーNo.
			/// </summary>
			public int			id;

			/// <summary>
			/// 権限ID.
			/// </summary>
			public int			rank;

			/// <summary>
			/// 個人スコア.
			/// </summary>
			public int			score;
		}
		#endregion
	}


	/// <summary>
	/// 職業レベル.
	/// </summary>
	public class SIM_JobLevel
	{
		/// <summary>
		/// 職業ID.
		/// </summary>
		public int				job_id;

		/// <summary>
		/// レベル.
		/// </summary>
		public int				level;
	}


	/// <summary>
	/// 支援.
	/// </summary>
	public class SIM_Support
	{
		/// <summary>
		/// 生産支援.
		/// </summary>
		public int				production;

		/// <summary>
		/// 軍事支援.
		/// </summary>
		public int				military;

		/// <summary>
		/// 築城支援.
		/// </summary>
		public int				build;
	}


	/// <summary>
	/// 武将履歴.
	/// </summary>
	public class SIM_History
	{
		/// <summary>
		/// ワールド名.
		/// </summary>
		public string			world;

		/// <summary>
		/// シーズン.
		/// </summary>
		public string			season;
		/// <summary>
		/// Numeric ids stored beside the world and season display names.
		/// </summary>
		public int			world_id;
		public int			season_id;
	}
	#endregion
}
