//フィールドデータに使用するSimクラス

public class SIM_Field
{
	public int id;									//フィールドID.
	public int x;									//座標X.
	public int y;									//座標Y.
	public string name = string.Empty;				//名前.
	public int lev;									//レベル.
	public int vari;								//バリエーション
	public int type;								//種類.
	public int user_id;								//ユーザー所属.
	public int dungeon;								//RAGEか.
	public int hp;									//HP.
	public int hp_max;								//HPの最大値.
	public int fort_lev;							//砦レベル.
	public int sub_type;							//サブ種類.
	public int ruins_hint;							//ヒントを持つか.
	public int ruins_lev;							//遺跡のレベル.
	public long ruins_limit_tm;						//遺跡の制限時間.
	public long protection_tm;                      //保護されている時間.
	public int ruins_al_flg;						//遺跡が最初に探索されたか.
	public int forces_num;							//支配玉数
}

/// <summary>
/// Per-user details kept apart from SIM_Field; a field refers to its owner only through the shared
/// user_id value, not by reference.
/// </summary>
public class SIM_Field_User
{
	public int user_id;								//ユーザーID.
	public int alliance_id;							//同盟ID.
	public int castle_level;						//本陣レベル.
	public int attr;								//本陣の属性.
	public string name = string.Empty;				//名前.
	public int master_alliance_id;                  //拠点ごと占領されている拠点では同盟の本城が属している同盟の拠点IDが入っている
	public int is_beginner;							//初心者か
	public int is_ban;								//BANされているか
	public int is_leader;							//盟主か
	public int arena_award_grade;					//アリーナ報酬に使うようのグレイド
}

/// <summary>
/// Four int coordinates plus a long tm; every array in SIM_Field_March uses this one type.
/// </summary>
public class SIM_Field_MarchArrow
{
	public int sx;
	public int sy;
	public int ex;
	public int ey;
	public long tm;
}

/// <summary>
/// Five arrays of the same arrow type, told apart only by which field holds them; each stays null
/// until assigned.
/// </summary>
public class SIM_Field_March
{
	public SIM_Field_MarchArrow[] sorties;
	public SIM_Field_MarchArrow[] rets;
	public SIM_Field_MarchArrow[] reinforcements;
	public SIM_Field_MarchArrow[] enemies;
	public SIM_Field_MarchArrow[] ruins;
}

public class SIM_Field_Alliance
{
	public int alliance_id;
	public string name = string.Empty;
	public int is_slave;
	public int nation;								// 所属国
}

public class SIM_Bookmark
{
	public int field_id;							//フィールドID
	public int x;									//座標X.
	public int y;									//座標Y.
	public int type;								//種類.
	public string name = string.Empty;				//名前.
	public int level;								//レベル
}

/// <summary>
/// Wraps a bookmark array in its own object, the same element type that SIM_FieldMapData.bookmarks
/// uses.
/// </summary>
public class SIM_Field_BookmarkRegist
{
	public SIM_Bookmark[] bookmarks;
}

/// <summary>
/// Shared by SIM_FieldMapData.baseBuilds and landRemoves, so the list it sits in decides its
/// meaning.
/// </summary>
public class SIM_BaseBuild
{
	public int field_id;
	public int lx;
	public int ly;
	public long tm;
}

public class SIM_SimpleMap
{
	public int center_x;
	public int center_y;
	/// <summary>
	/// Town carries a type and Tower does not; both give only lx and ly positions.
	/// </summary>
	public Town[] towns;						//町
	public Tower[] towers;						//塔

	public class Town
	{
		public int lx;
		public int ly;
		public int type;
	}

	public class Tower
	{
		public int lx;
		public int ly;
	}
}

// フィールドデータ.
public class SIM_FieldMapData
{
	/// <summary>
	/// Reference-type members here stay null unless assigned, so a reader must check each array and
	/// object before use.
	/// </summary>
	public long server_tm;			//サーバータイム
	public long reload_time;		//次の更新タイミング.
	public SIM_ResourceData res;
	public SIM_Field[] fields;		//フィールドの情報
	public SIM_Field_User[] users;	//フィールドの各ユーザーの情報.
	public SIM_Field_Alliance[] alliances;
	public SIM_Field_March march;	//出陣の情報.
	public SIM_OtherCityTask[] other_town_task;		// 出陣先表示に使う
	public SIM_QuestData quest;		//クエストデータ.
	public SIM_SupportData support;
	public SIM_SkitData skit;
	public SIM_News news;			//お知らせのデータ.
	public SIM_Bookmark[] bookmarks;	//ブックマークのリスト
	public SIM_BaseBuild[] baseBuilds;	//拠点の建設情報
	public SIM_BaseBuild[] landRemoves;	//城跡撤去情報
	public SIM_SimpleMap smap;		//全体マップ、複数使う
	public SIM_CityTaskSortie[] task_sortie;	// 出撃完了待ち
	public int sortie_count;
	public int sortie_unit;
	public SIM_CityTaskReturn[] task_return;	// 帰還完了待ち
	public int return_unit;
	public int tutorial_mode;
	public int tutorial_val;
}

public class SIM_FieldMaterial
{
	public Item[] array;
	
	public class Item
	{
		public int typeID;
		public int wood;
		public int stone;
		public int iron;

		/// <summary>
		/// Sets all four fields to zero, the same values a new int field already holds.
		/// </summary>
		public Item()
		{
			typeID = 0;
			wood = 0;
			stone = 0;
			iron = 0;
		}
		/// <summary>
		/// Delegates to CopyFrom; a null src throws NullReferenceException on the first field read.
		/// </summary>
		public Item(Item src)
		{
			CopyFrom(src);
		}
		
		/// <summary>
		/// Copies the four ints by value, so later changes to src do not reach this item.
		/// </summary>
		public void CopyFrom(Item src)
		{
			typeID = src.typeID;
			wood = src.wood;
			stone = src.stone;
			iron = src.iron;
		}
	}
}

public class SIM_Field_Unit
{
	public int field_id;
	/// <summary>
	/// Starts at -1 rather than the int default 0, so an unset value stays distinct from index 0.
	/// </summary>
	public int deck_idx = -1;
}

public class SIM_FieldBattleMarchConfirm
{
	public long server_tm;
	public int unit_idx;
	public int distance_m100;
	public long march_tm;
	/// <summary>
	/// Empty string rather than null by default, so it can be read without a null check until
	/// reassigned.
	/// </summary>
	public string stamina_warn_msg = string.Empty;
}

public class SIM_FieldBattleMarch
{
	public int reload_time;
}
