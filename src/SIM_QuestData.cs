using UnityEngine;

/// <summary>
/// Quest list plus IDs of quests just completed, in progress and newly shown.
/// </summary>
public class SIM_QuestData {
	public class Quest {
		public int		quest_id;				// クエストID;
		public string	title		= string.Empty;	// 依頼・お題
		public string	desc		= string.Empty;	// 依頼内容（進行中）
		public string	desc_clear	= string.Empty;	// クエスト概要
		public string	msg			= string.Empty;	// 依頼者からのメッセージ
		public int		new_flg;				// クエスト新規受注フラグ
		public int		skit_flg;				// スキット再生フラグ
		public int		open_flg;				// クエストの公開フラグ
		public int		complete_flg;			// クエストの達成フラグ
		/// <summary>
		/// Four free-text progress lines, empty by default.
		/// </summary>
		public string	prg1		= string.Empty;	// プログレス1
		public string	prg2		= string.Empty;	// プログレス2
		public string	prg3		= string.Empty;	// プログレス3
		public string	prg4		= string.Empty;	// プログレス4
		public int		category;				// クエストカテゴリ
		public Condition[]	conditions;		// 条件
		public Prize		prize;				// 報酬
		public int		list_order_idx;			// 一覧の並び順
		/// <summary>
		/// 0 means no limit; any other value is a grace period in seconds.
		/// </summary>
		public int		tm_limit = 0;			// 報酬をもらわないでいる猶予秒。0で無制限
		/// <summary>
		/// 0 means no limit, as with tm_limit.
		/// </summary>
		public int		tm_receive_limit = 0;	// 報酬を渡す猶予秒。0で無制限
		public int		is_tutorial;			// チュートリアルのみのフラグ
		public int		skit_start_id;			// スキットID(開始)
		public int		skit_clear_id;			// スキットID(クリア)
		public int		sp_button;				// 特殊ボタンを表示するフラグ
		
		public class Condition {
			public int		clear;			// クリアフラグ
			public int		progress;		// 進行状況
		}
		
		public class Prize {
			public int		wood;			// 木
			public int		stone;			// 石
			public int		iron;			// 鉄
			public int		crystal;		// クリスタル
			public int		dp;				// 共通ポイント
			public int		cp;				// 拠点ポイント
			public int		reign;			// 君主の威厳

			/// <summary>
			/// Non-resource rewards; the meaning of id and num depends on type.
			/// </summary>
			public Others[]	others;			// その他の報酬
			public class Others
			{
				public int	type;			// 種別（CMoGetItemType参照）
				public int	id;				// 報酬ID(モンスターの場合はモンスターID、アイテムの場合はアイテムID)
				public int	num;			// 報酬の数(モンスターの場合は体数、アイテムの場合は個数)
				public string	name	= string.Empty;		//名前
				public int	icon;			// アイコン
			}
		}
	}
	
	public class NowProgressQuest {
		public int id;
		public string str;
	}
	
	public int				[] now_complete_quest_ids;
	public NowProgressQuest	[] now_progress_quests;
	public int				[] now_appear_quest_ids;
	
	public Quest			[] quests;
}
