/*
 * Holds game-wide client state in one MonoBehaviour. Awake stores the object in the static
 * m_instance, so every static accessor reads and writes that one object, and those accessors throw
 * a NullReferenceException before Awake or after OnDestroy. Server data arrives through the Parse*
 * methods, which hand dictionaries to ServerUtility and keep the resulting tables; the Get*
 * lookups then search those tables with Array.Find. Three ResourceParam counters for wood, stone
 * and iron are loaded by the resource setter and advanced every frame by Update. Many scene
 * hand-off values are consumed on read, so the receiving scene must read each one once and keep
 * the result. Static fields keep their values when the instance is destroyed; instance fields do
 * not.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;



#region ゲーム全体グローバル情報

public class AppGlobal : MonoBehaviour
{
	/// <summary>
	/// Reference resolution in pixels; GetScreenSizeRatio divides these by the real screen size to
	/// get scaling factors.
	/// </summary>
	public const float STANDARD_SCREEN_SIZE_W = 960.0f;
	public const float STANDARD_SCREEN_SIZE_H = 640.0f;



	/// <summary>
	/// Destination URL and return scene for the in-app browser, accessed through the webBrowserUrl
	/// and webBrowserBackScene static properties.
	/// </summary>
	public class WebBrowserInfo
	{
		public string back_scene = string.Empty;
		public string url = string.Empty;
	}

	/// <summary>
	/// 資源パラメータ
	/// </summary>
	public class ResourceParam
	{
		/// <summary>
		/// Tracks one resource that grows toward a cap. An hourly rate becomes a per-second
		/// increment, fractions build up across frames, and a countdown estimates the seconds left
		/// until the cap. RESOURCE_VALUE_MAX is the ceiling that any cap is clamped to.
		/// </summary>
		public const int RESOURCE_VALUE_MAX = 9999999;

		/// <summary>
		/// Fraction earned but not yet added to m_ValueNow; it carries over between frames so that
		/// slow rates still add up.
		/// </summary>
		protected float m_ValuePlus;
		/// <summary>
		/// Per-second growth, set in SetPlus as (m_Plus + m_PlusPlus) / 3600.
		/// </summary>
		protected float m_IncOneSecond;
		/// <summary>
		/// Seconds elapsed since the countdown last ticked; Update removes whole seconds from it.
		/// </summary>
		protected float m_PastTime;
		/// <summary>
		/// Starting values used until the server sends SetValue and SetPlus data; Init re-applies
		/// whatever these fields hold when it runs.
		/// </summary>
		protected int m_ValueNow	= 10000;
		protected int m_ValueMax	= 360000;
		protected int m_Plus		= 2345;
		protected int m_PlusPlus	= 1255;
		protected int m_TimeLeft	= 10000;

		public ResourceParam()
		{
			Init();
		}

		public int ValueNow
		{
			get { return m_ValueNow; }
		}

		public int ValueMax
		{
			get { return m_ValueMax; }
		}

		public int Plus
		{
			get { return m_Plus; }
		}

		public int PlusPlus
		{
			get { return m_PlusPlus; }
		}

		public int TimeLeft
		{
			get { return m_TimeLeft; }
		}

		/// <summary>
		/// Clears the fractional accumulators and re-runs the setters on the current fields. This
		/// re-clamps the value and recomputes the rate and countdown, but it does not restore the
		/// initial defaults. With the defaults, 2345 + 1255 = 3600 per hour gives 1 per second, so
		/// 360000 - 10000 = 350000 seconds are left.
		/// </summary>
		public void Init()
		{
			m_ValuePlus	= 0.0f;
			m_PastTime	= 0.0f;
			SetValue(m_ValueNow, m_ValueMax);
			SetPlus(m_Plus, m_PlusPlus);
			SetTimeLeft(m_TimeLeft);
		}

		/// <summary>
		/// Runs once per frame from AppGlobal.Update. While the value is below the cap, it grows
		/// the value by rate times frame time and ticks the countdown in whole seconds. At or above
		/// the cap, it pins the countdown to 0 and stops accumulating.
		/// </summary>
		public void Update()
		{
			if (m_ValueNow < m_ValueMax)
			{
				m_ValuePlus += m_IncOneSecond * Time.deltaTime;
				// Only whole units are added; the fraction stays behind. At 1 per second with 0.4
				// s frames the accumulator goes 0.4, 0.8, 1.2, then adds 1 and keeps 0.2. The test
				// is strictly greater than 1, so exactly 1.0 waits for the next frame.
				if (m_ValuePlus > 1.0f)
				{
					int add = (int)m_ValuePlus;
					m_ValueNow += add;
					m_ValuePlus -= add;
				}
				// Re-clamps to the cap, so the last step cannot push the value past m_ValueMax.
				SetValue(m_ValueNow);

				m_PastTime += Time.deltaTime;
				// The countdown follows elapsed time, not the value. It drops by the whole seconds
				// passed: a 2.3 s frame subtracts 2 and keeps 0.3.
				if (m_PastTime > 1.0f)
				{
					int sec = (int)m_PastTime;
					m_PastTime -= sec;
					SetTimeLeft(m_TimeLeft - sec);
				}
			}
			else
			{
				SetTimeLeft(0);
			}
		}

		public void SetValue(int now)
		{
			SetValue(now, -1);
		}

		/// <summary>
		/// A negative max keeps the current cap, which is how the one-argument overload works. The
		/// cap is clamped to 0..RESOURCE_VALUE_MAX and the value to 0..cap. For example,
		/// SetValue(500, -1) with cap 300 stores 300, and SetValue(-5, 100) stores 0.
		/// </summary>
		public void SetValue(int now, int max)
		{
			if (max >= 0)
			{
				m_ValueMax = max;
				m_ValueMax = Mathf.Clamp(m_ValueMax, 0, RESOURCE_VALUE_MAX);
			}
			m_ValueNow = Mathf.Clamp(now, 0, m_ValueMax);
		}

		/// <summary>
		/// plus is the base hourly rate and plus2 a bonus; a negative plus2 keeps the previous
		/// bonus. Call this after SetValue, because the countdown is computed from the current
		/// value and cap.
		/// </summary>
		public void SetPlus(int plus, int plus2)
		{
			if (plus2 >= 0)
			{
				m_PlusPlus = plus2;
			}
			m_Plus = plus;

			float perHour = m_Plus + m_PlusPlus;
			m_IncOneSecond = perHour / 60.0f / 60.0f;
			// A zero or negative rate skips the countdown update, so no division by zero happens
			// and the previous countdown stays.
			if (m_IncOneSecond > 0.0f)
			{
				// Seconds needed to reach the cap; for example, 1000 missing units at 0.5 per
				// second gives 2000.0.
				float remain = (m_ValueMax - m_ValueNow) / m_IncOneSecond;
				SetTimeLeft((int)remain);
				// Offsets the elapsed time by the fractional part of remain, so the first
				// whole-second tick in Update matches the real remaining time. With remain 2000.4,
				// the countdown is 2000 and m_PastTime becomes 0.6; about 0.4 s later the
				// countdown drops to 1999.
				m_PastTime = 1.0f - (remain - m_TimeLeft);
			}
		}

		/// <summary>
		/// Negative inputs are stored as 0, so the countdown never goes below zero.
		/// </summary>
		public void SetTimeLeft(int time_left)
		{
			m_TimeLeft = time_left;
			if (m_TimeLeft < 0)
			{
				m_TimeLeft = 0;
			}
		}
	}

	/// <summary>
	/// Latest resource snapshot from the server; the resource setter stores it and copies its
	/// fields into the three counters.
	/// </summary>
	protected SIM_ResourceData m_resource = new SIM_ResourceData();
	protected ResourceParam m_wood;
	protected ResourceParam m_stone;
	protected ResourceParam m_iron;
	/// <summary>
	/// The same three counters indexed by RESOURCE, so GetResourceParam(RESOURCE.STONE) returns
	/// m_stone.
	/// </summary>
	protected ResourceParam[] m_resourceParams;

	/// <summary>
	/// Must match the array built in Awake: WOOD 0, STONE 1, IRON 2. MAX is the count, not a valid
	/// index.
	/// </summary>
	public enum RESOURCE
	{
		WOOD,
		STONE,
		IRON,
		MAX,
	}


	public enum TGS_PLAY_FLAG
	{
		SINGLE				= 0,	/* 一人プレイ					 	 			*/
		MULTI				= 1,	/* 二人プレイ					 	 			*/
		NORMAL				= 2,	/* 通常プレイ														*/
		DEBUG_PORTAL		= 3,	/* デバッグ用ポータル												*/
	};




	/// <summary>
	/// Field materials keyed by their typeID as a decimal string; SetFieldMaterial fills it and
	/// GetFieldMaterial reads it.
	/// </summary>
	protected Dictionary<string, SIM_FieldMaterial.Item> m_fieldMaterial;

	protected int m_EquipSlotNum;
	
	protected string m_firstScene = "IAPSetup";

	protected WebBrowserInfo m_webBrowserInfo = new WebBrowserInfo();

	/// <summary>
	/// fieldID persists, while fieldJumpID and fieldMapDetailJumpID are one-shot values reset to 0
	/// when read.
	/// </summary>
	protected int m_fieldID 					= 0;
	protected int m_fieldJumpID 				= 0;
	protected int m_fieldMapDetailJumpID		= 0;

	static public string s_seq_resources_path	= "Sequence/";

	//開始シーケンス認証状態
	public enum START_SEQ_AUTH_TYPE
	{
		REGIST_ACCOUNT,		// アカウント情報登録
		REGIST_NAME,		// プレイヤー登録
		LOGIN,				// ログイン
		/// <summary>
		/// NONE has the same value as REGIST_ACCOUNT, so the two compare equal and a switch cannot
		/// list both as separate cases.
		/// </summary>
		NONE = REGIST_ACCOUNT,	// 未登録 (WorldSelectApplication): a new account, as REGIST_ACCOUNT.
	}
	/// <summary>
	/// Static, so the start-sequence state survives the AppGlobal instance being destroyed and
	/// recreated.
	/// </summary>
	static public START_SEQ_AUTH_TYPE 	start_seq_auth_type = START_SEQ_AUTH_TYPE.REGIST_ACCOUNT;
	
	// ガチャからのタイトル復帰の場合は、始めからやり直し
	static public bool	start_seq_opening_gacha_after = false;


	/// <summary>
	/// One-shot hand-off objects between the field, unit and arena scenes; each static property
	/// resets its field to null when read.
	/// </summary>
	protected FieldToUnitMarchInfo 			m_fieldToUnitMarchInfo				= null;
	protected UnitToFieldMarchInfo 			m_unitToFieldMarchInfo				= null;
	protected TrialToUnitMarchInfo 			m_trialToUnitMarchInfo				= null;
	protected RaidToUnitMarchInfo 			m_raidToUnitMarchInfo				= null;
	protected DebrisRaidToUnitMarchInfo 	m_debrisraidToUnitMarchInfo			= null;

	/// <summary>
	/// Master tables filled by the Parse* methods. Until a table is parsed, its lookup returns a
	/// new default object instead.
	/// </summary>
	protected MonsterDataBase				m_monsterDataBase					= null;
	protected CommanderDataBase				m_commanderDataBase					= null;
	protected OfficerDataBase				m_officerDataBase					= null;
	protected MonsterSkillDataBase			m_monsterSkillDataBase				= null;
	protected CommanderCommandDataBase		m_commanderCommandDataBase			= null;
	protected OfficerEffectDataBase			m_officerEffectDataBase				= null;
	protected NationDataBase				m_nationDataBase					= null;
	/// <summary>
	/// Created up front, unlike the other tables, because the Parse methods write directly into its
	/// level and type arrays.
	/// </summary>
	protected CityTileDataBase 				m_cityTileDataBase 					= new CityTileDataBase();
	protected SIM_CityLeaveGetItem[]		m_cityLeaveGetItem					= null;
	protected SIM_CityArea[]				m_cityArea							= null;
	/// <summary>
	/// Per-floor entries that ParseCityArea computes from m_cityArea.
	/// </summary>
	protected byte[]						m_cityAreaUseNo						= null;

	protected SIM_SpTicketInfo				m_spTicketInfo						= null;
	/// <summary>
	/// Time the special ticket info was last marked as shown. MinValue makes the first
	/// SpTicketInfoShow check pass the 24-hour test.
	/// </summary>
	protected DateTime						m_timeSpTicketInfoShow				= DateTime.MinValue;

	/// <summary>
	/// Alliance hand-off values; unlike the march infos, they stay set after RecvAllianceID reads
	/// them.
	/// </summary>
	protected int							m_Alliance_RequestID				= -1;
	protected string						m_Alliance_SceneFrom				= null;
	protected bool							m_Alliance_JumpToManage				= false;
	protected bool							m_Alliance_JumpToBBS				= false;

	protected BBSTransition					m_BBSTransition 					= BBSTransition.AllianceBBS;
	protected bool							m_isBBSJoinManageMode				= false;
	/// <summary>
	/// One slot for each BBSTransition value below MAX, three slots in all.
	/// </summary>
	protected int[]							m_BBSUniqueID						= new int[(int)BBSTransition.MAX];

	protected int							m_ShopActDungeon					= -1;
	protected bool							m_Shop_JumpToCostupItem				= false;

	protected int							m_Profile_RequestID					= -1;
	protected string						m_MailTarget						= string.Empty;

	protected bool							m_AreaSelectEstrangement			= false;	// 主従解除からの遷移
	protected int							m_UnitTaskView_FirstTabID			= -1;

	protected SIM_TreasureData[]			m_treasure							= null;

	protected ShopItemPrice					m_ShopItemPrice						= null;

	// 闘技場結果の参照画面遷移判定用
	public enum ArenaTransition
	{
		None = 0,
		Duel,
		Raid,
		Trial,
		DebrisRaid,
		/// <summary>
		/// Normal has value 0, the same as None, so a None returned by GetArenaTransition also
		/// equals Normal.
		/// </summary>
		Normal = None,		// AnimLogApplicationScript's name for None.
	}
	protected ArenaTransition				m_ArenaTransition					= ArenaTransition.None;

	// 試験、略奪開催状況
	protected bool							m_ArenaDuelOpen						= false;
	protected bool							m_ArenaRaidOpen						= false;
	protected bool							m_ArenaDebrisRaidOpen				= false;
	protected bool							m_ArenaTrialOpen					= false;

	protected WorldSelectOrigin				m_worldSelectOrigin					= WorldSelectOrigin.TITLE;

	// 狩場はいっている場合のTop遷移再生用フラグ格納場所
	static public ACT_PL_JOB				m_select_act_job					= ACT_PL_JOB.WARRI_01;


	static public bool 						m_tutorial_end						= false;

	public enum KCID_ENTRY_IN
	{
		TITLE_NEW,
		TITLE_HAVE_ACCOUNT,
		OPTION,
	}
	static public KCID_ENTRY_IN				m_kcid_entry_in						= KCID_ENTRY_IN.TITLE_NEW;
	public enum PASSWORD_REISSUE_IN
	{
		OPTION,
		KCID_ENTRY,
	}
	static public PASSWORD_REISSUE_IN		PasswordReissueIn					{get;set;}

	static public bool						m_is_tutrial_king_mode				= false;

	static public TGS_PLAY_FLAG				m_TgsPlayFlag						= TGS_PLAY_FLAG.SINGLE;
	
	static public ACT_PL_JOB				m_SelectActJob;						// 攻略復帰地点のアクタージョブ
	static public int						m_SelectJob;
	static public string					m_invite_url						= string.Empty;

	static public ActErrMsg[]				m_act_err_msg						= null;

	//// リブースト権利
	private bool							m_bRebirth							= false;

	
	static public int 						m_is_arena_open 					= 0;

//	preparation_mode 0:1=外部機能が切/入 preparation_mode 2:1取引所入り
	static public int						m_preparation_mode 					= 0;


	static public int 						m_is_sadako 						= 0;
	static public int						m_is_report_filter 					= 0;

	private bool							m_bRebirthBtnEnable					= true;
	private bool							m_bReadyRoomChatEnable				= true;


	/// <summary>
	/// Static per-job levels, each listed job starting at 1. The contents persist across AppGlobal
	/// instances, and reading an unlisted job through the indexer throws KeyNotFoundException.
	/// </summary>
	static public Dictionary<ACT_PL_JOB, int>	m_PlJobLevel= new Dictionary<ACT_PL_JOB, int>()
	{
		{ACT_PL_JOB.WARRI_01, 1},
		{ACT_PL_JOB.HEAVW_01, 1},
		{ACT_PL_JOB.HEALR_01, 1},
		{ACT_PL_JOB.MAGIC_01, 1},
		{ACT_PL_JOB.NINJA_01, 1},
	};

	
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy. If two AppGlobal objects exist, the last one to wake
	/// owns it, and destroying either one clears it.
	/// </summary>
	static protected AppGlobal m_instance = null;
	
	/// <summary>
	/// Registers the instance first, then builds fresh resource counters and the remaining
	/// containers. Static accessors that touch these members fail until this has run.
	/// </summary>
	void Awake()
	{
		m_instance			  = this;

		m_resource            = new SIM_ResourceData();
		m_wood                = new ResourceParam();
		m_stone               = new ResourceParam();
		m_iron                = new ResourceParam();

		m_resourceParams      = new ResourceParam[(int)RESOURCE.MAX];
		// Slots follow the RESOURCE enum order.
		m_resourceParams[0]   = m_wood;
		m_resourceParams[1]   = m_stone;
		m_resourceParams[2]   = m_iron;

		m_nakamap			  = new SIM_Nakamap();

		// Sets the global shader LOD cap; Unity does not use subshaders whose LOD is above it.
		Shader.globalMaximumLOD	= 1001;

	}

	/// <summary>
	/// Runs Init on each counter again, which clears their fractional accumulators. Any value the
	/// resource setter wrote between Awake and Start is kept and re-clamped.
	/// </summary>
	void Start()
	{
		if (m_resource == null) 
		{
			m_resource		= new SIM_ResourceData();
		}

		m_wood.Init();
		m_stone.Init();
		m_iron.Init();

	}
	
	/// <summary>
	/// Advances every counter once per frame. Unity does not call Update while this component is
	/// disabled, so growth pauses then.
	/// </summary>
	void Update()
	{

		m_wood.Update();
		m_stone.Update();
		m_iron.Update();

	}
	
	void OnDestroy()
	{
		m_instance = null;
	}



	/// <summary>
	/// Resets only the current field ID and the rebirth flag; all other state, including the
	/// one-shot hand-offs, is left as it is.
	/// </summary>
	public static void Init()
	{
		m_instance.m_fieldID = 0;
		bRebirth			 = false;
	}

	#region リソース情報
	
	public static SIM_ResourceData resource
	{
		get
		{
			return m_instance.m_resource;
		}

		// Passes the snapshot to CopyFrom. It then pushes each resource's now value, the shared
		// shigen_max cap, inc and inc_bonus into its counter, calling SetValue before SetPlus so
		// the countdown uses the new value and cap. Finally it forwards the stored snapshot's
		// client_wait to ServerWebAccessScript.SetAccessWaitTime. A null value throws when its
		// fields are read.
		set
		{
			m_instance.m_resource.CopyFrom(value);
			
			m_instance.m_wood.SetValue((int)value.wood.now, (int)value.shigen_max);
			m_instance.m_wood.SetPlus((int)value.wood.inc, (int)value.wood.inc_bonus);
			m_instance.m_stone.SetValue((int)value.stone.now, (int)value.shigen_max);
			m_instance.m_stone.SetPlus((int)value.stone.inc, (int)value.stone.inc_bonus);
			m_instance.m_iron.SetValue((int)value.iron.now, (int)value.shigen_max);
			m_instance.m_iron.SetPlus((int)value.iron.inc, (int)value.iron.inc_bonus);

			ServerWebAccessScript.SetAccessWaitTime(m_instance.m_resource.client_wait);
		}
	}
	
	public static ResourceParam wood
	{
		get
		{
			return m_instance.m_wood;
		}
	}
	
	public static ResourceParam stone
	{
		get
		{
			return m_instance.m_stone;
		}
	}
	
	public static ResourceParam iron
	{
		get
		{
			return m_instance.m_iron;
		}
	}

	/// <summary>
	/// Indexes by RESOURCE; RESOURCE.MAX is out of range and throws IndexOutOfRangeException.
	/// </summary>
	public ResourceParam GetResourceParam(RESOURCE res)
	{
		return m_resourceParams[(int)res];
	}

	/// <summary>
	/// Rebuilds the dictionary from scratch, wraps each array entry in a new Item, and then adds a
	/// default Item as a fallback. Dictionary.Add throws ArgumentException on a repeated key. The
	/// typeIDs in fmat must therefore be unique and must differ from the default Item's typeID.
	/// </summary>
	public static void SetFieldMaterial(SIM_FieldMaterial fmat)
	{
		m_instance.m_fieldMaterial = new Dictionary<string, SIM_FieldMaterial.Item>(); 
		for (int i = 0, Max = fmat.array.Length; i < Max; ++i)
		{
			SIM_FieldMaterial.Item			item = new SIM_FieldMaterial.Item(fmat.array[i]);
			m_instance.m_fieldMaterial.Add(item.typeID.ToString(), item);
		}

		SIM_FieldMaterial.Item				defaultItem = new SIM_FieldMaterial.Item();
		m_instance.m_fieldMaterial.Add(defaultItem.typeID.ToString(), defaultItem);
	}

	/// <summary>
	/// Builds the key as level * 1000 + vari; for example, level 3 and vari 12 give "3012". vari is
	/// expected in 0..999 so that keys of different levels stay apart. On a miss it returns the
	/// entry keyed "0", which throws KeyNotFoundException if that key is absent.
	/// </summary>
	public static SIM_FieldMaterial.Item GetFieldMaterial(int level, int vari)
	{

		int index = level * 1000 + vari;
		SIM_FieldMaterial.Item item;
		if (m_instance.m_fieldMaterial.TryGetValue(index.ToString(), out item))
		{
			return item;
		}
		
		return	m_instance.m_fieldMaterial["0"];
	}

	#endregion
	
	#region シーン遷移情報

	public static int equipSlotNum
	{
		get
		{
			return m_instance.m_EquipSlotNum;
		}
		set
		{
			m_instance.m_EquipSlotNum = value;
		}
	}
	
	public static string webBrowserBackScene
	{
		get
		{
			return m_instance.m_webBrowserInfo.back_scene;
		}
		set
		{
			m_instance.m_webBrowserInfo.back_scene = value;
		}
	}

	public static string webBrowserUrl
	{
		get
		{
			return m_instance.m_webBrowserInfo.url;
		}
		set
		{
			m_instance.m_webBrowserInfo.url = value;
		}
	}


	/// <summary>
	/// The two constructors without from_field_id read AppGlobal.fieldID, so the instance must
	/// exist when they run. When not given, back_scene defaults to "Map" and unit_idx to 0.
	/// </summary>
	public class FieldToUnitMarchInfo
	{
		public int to_field_id;
		public int type;
		public int from_field_id;
		public int unit_idx;
		public string back_scene = string.Empty;	

		public FieldToUnitMarchInfo(int to_field_id, int type ){
			this.to_field_id = to_field_id;
			this.type        = type;
			this.from_field_id = AppGlobal.fieldID;
			this.unit_idx	   = 0;
			this.back_scene    = "Map";
		}

		public FieldToUnitMarchInfo(int to_field_id, int type, string back_scene ){
			this.to_field_id = to_field_id;
			this.type        = type;
			this.from_field_id = AppGlobal.fieldID;
			this.unit_idx	   = 0;
			this.back_scene    = back_scene;
		}

		public FieldToUnitMarchInfo(int to_field_id, int type, int from_field_id, int unit_idx )
		{
			this.to_field_id   = to_field_id;
			this.type          = type;
			this.from_field_id = from_field_id;
			this.unit_idx	   = unit_idx;
			this.back_scene    = "Map";
		}
		public FieldToUnitMarchInfo(int to_field_id, int type, int from_field_id, int unit_idx , string back_scene)
		{
			this.to_field_id   = to_field_id;
			this.type          = type;
			this.from_field_id = from_field_id;
			this.unit_idx	   = unit_idx;
			this.back_scene    = back_scene;
		}
	}

	public class UnitToFieldMarchInfo
	{
		public int type;
		public int from_field_id;
		public int unit_idx;
		public int to_field_id;
		public string from_field_name = string.Empty;

		public UnitToFieldMarchInfo( int type, int from_field_id, int unit_idx, int to_field_id, string from_field_name){
			this.type          = type;
			this.from_field_id = from_field_id;
			this.unit_idx      = unit_idx;
			this.to_field_id   = to_field_id;
			this.from_field_name = from_field_name;
		}
	}

	/// <summary>
	/// The trial, raid and debris-raid hand-offs carry the chosen arena list and a unique id into
	/// the unit scene.
	/// </summary>
	public class TrialToUnitMarchInfo
	{
		public SIM_ArenaExamList list;
		public long uniq_id;

		public TrialToUnitMarchInfo( SIM_ArenaExamList list, long uniq_id){
			this.list     = list;
			this.uniq_id  = uniq_id;
		}
	}

	public class RaidToUnitMarchInfo
	{
		public SIM_ArenaRaidList list;
		public long uniq_id;

		public RaidToUnitMarchInfo( SIM_ArenaRaidList list, long uniq_id){
			this.list     = list;
			this.uniq_id  = uniq_id;
		}
	}

	public class DebrisRaidToUnitMarchInfo
	{
		public SIM_ArenaDebrisRaidList list;
		public long uniq_id;
		
		public DebrisRaidToUnitMarchInfo( SIM_ArenaDebrisRaidList list, long uniq_id){
			this.list     = list;
			this.uniq_id  = uniq_id;
		}
	}




	public static int fieldID
	{
		get
		{
			return m_instance.m_fieldID;
		}
		set
		{
			m_instance.m_fieldID = value;
		}
	}
	/// <summary>
	/// Consume-once: the getter returns the stored ID and resets it to 0, so a second read returns
	/// 0.
	/// </summary>
	public static int fieldJumpID
	{
		get
		{
			int tmp = m_instance.m_fieldJumpID;
			m_instance.m_fieldJumpID = 0;
			return tmp;
		}
		set
		{
			m_instance.m_fieldJumpID = value;
		}
	}
	/// <summary>
	/// Same consume-once rule as fieldJumpID.
	/// </summary>
	public static int fieldMapDetailJumpID
	{
		get
		{
			int tmp = m_instance.m_fieldMapDetailJumpID;
			m_instance.m_fieldMapDetailJumpID = 0;
			return tmp;
		}
		set
		{
			m_instance.m_fieldMapDetailJumpID = value;
		}
	}
	/// <summary>
	/// Returns the pending march info and resets it to null. Every march-info property below
	/// follows the same rule, so read each one once and keep the result.
	/// </summary>
	public static FieldToUnitMarchInfo fieldToUnitMarchInfo
	{
		get
		{
			FieldToUnitMarchInfo tmp = m_instance.m_fieldToUnitMarchInfo;
			m_instance.m_fieldToUnitMarchInfo = null;
			return tmp;
		}
		set
		{
			m_instance.m_fieldToUnitMarchInfo = value;
		}
	}
	

	public static UnitToFieldMarchInfo unitToFieldMarchInfo
	{
		get
		{
			UnitToFieldMarchInfo tmp = m_instance.m_unitToFieldMarchInfo;
			m_instance.m_unitToFieldMarchInfo = null;
			return tmp;
		}
		set
		{
			m_instance.m_unitToFieldMarchInfo = value;
		}
	}

	public static TrialToUnitMarchInfo trialToUnitMarchInfo
	{
		get
		{
			TrialToUnitMarchInfo tmp = m_instance.m_trialToUnitMarchInfo;
			m_instance.m_trialToUnitMarchInfo = null;
			return tmp;
		}
		set
		{
			m_instance.m_trialToUnitMarchInfo = value;
		}

	}

	public static RaidToUnitMarchInfo raidToUnitMarchInfo
	{
		get
		{
			RaidToUnitMarchInfo tmp = m_instance.m_raidToUnitMarchInfo;
			m_instance.m_raidToUnitMarchInfo = null;
			return tmp;
		}
		set
		{
			m_instance.m_raidToUnitMarchInfo = value;
		}
		
	}

	public static DebrisRaidToUnitMarchInfo debrisraidToUnitMarchInfo
	{
		get
		{
			DebrisRaidToUnitMarchInfo tmp = m_instance.m_debrisraidToUnitMarchInfo;
			m_instance.m_debrisraidToUnitMarchInfo = null;
			return tmp;
		}
		set
		{
			m_instance.m_debrisraidToUnitMarchInfo = value;
		}
		
	}

	/// <summary>
	/// Replaces every [xpoint] and [ypoint] token; for example, "([xpoint],[ypoint])" with 12 and
	/// 34 becomes "(12,34)". A string without the tokens comes back unchanged.
	/// </summary>
	public static string GetCoodinateString(string src, int lx, int ly)
	{
		string string_format = src;
		string_format = string_format.Replace("[xpoint]", lx.ToString());
		string_format = string_format.Replace("[ypoint]", ly.ToString());

		return string_format; 

	}

	/// <summary>
	/// Fetches a localized template by string ID from MLTable and fills in the coordinates through
	/// GetCoodinateString.
	/// </summary>
	public static string GetLandName(UInt16 str_id, int lx, int ly)
	{
		string string_format = MLTable.GetString( (int)str_id );

		string_format = GetCoodinateString(string_format, lx, ly);

		return string_format;
	}

	/// <summary>
	/// An id and message pair, stored in the static m_act_err_msg array.
	/// </summary>
	public struct ActErrMsg
	{
		public int	id;
		public string msg;
	}

	#endregion

	#region モンスター情報

	/// <summary>
	/// モンスター情報を取得する
	/// </summary>
	public static MonsterDataBase.Monster GetMonster(int monsterId)
	{
		// Like the other id lookups here, returns the first entry with a matching id, or a new
		// default Monster when the table is not parsed or nothing matches. Callers therefore never
		// receive null. The null check covers only the database object; its monsters array must
		// exist, since Array.Find throws ArgumentNullException on a null array.
		if (m_instance.m_monsterDataBase != null)
		{
			MonsterDataBase.Monster monsterWork = Array.Find(m_instance.m_monsterDataBase.monsters, m => m.id == monsterId);
			if (monsterWork != null)
			{
				return monsterWork;
			}
		}
		return new MonsterDataBase.Monster();
	}

	/// <summary>
	/// 属性を取得する
	/// </summary>
	public static MonsterDataBase.Race GetRace(int raceId)
	{
		if (m_instance.m_monsterDataBase != null)
		{
			MonsterDataBase.Race raceWork = Array.Find(m_instance.m_monsterDataBase.races, m => m.id == raceId);
			if (raceWork != null)
			{
				return raceWork;
			}
		}
		return new MonsterDataBase.Race();
	}

	/// <summary>
	/// 成長タイプを取得する
	/// </summary>
	public static MonsterDataBase.Growth GetGrowth(int growthId)
	{
		if (m_instance.m_monsterDataBase != null)
		{
			MonsterDataBase.Growth growthWork = Array.Find(m_instance.m_monsterDataBase.growths, g => g.id == growthId);
			if (growthWork != null)
			{
				return growthWork;
			}
		}
		return new MonsterDataBase.Growth();
	}

	public static void ParseMonsterDataBase(Dictionary<string, object> dictionary)	
	{ 
		// ServerUtility writes the result into the field through the out parameter, replacing any
		// earlier table.
		ServerUtility.Parse_MonsterDataBase(	dictionary, out m_instance.m_monsterDataBase);
	}

	/// <summary>
	/// モンスタ覚醒情報を作成する
	/// </summary>
	public static string GetMonsterAwakeName(string name, int awakeLevel, int edition)
	{
		// Appends "＋" for any positive awake level, then an edition suffix; for example,
		// awakeLevel 2 with edition 2 gives name＋Ψ. Edition 0 and any unknown value add nothing.
		if (awakeLevel > 0)
		{
			name = name + "＋";
		}

		switch (edition)
		{
		case 0: //通常
		default:
			break;
		case 1: //Σ
			name = name + "Σ";
			break;
		case 2: //Ψ
			name = name + "Ψ";
			break;
		case 3: //Ι
			name = name + "Ι";
			break;
		}

		return name;
	}

	/// <summary>
	/// モンスターの情報から覚醒情報を含んだ名前を取得する
	/// </summary>
	public static string GetMonsterAwakeName(SIM_Monster mns)
	{
		// A missing uniqData or edition counts as 0, so such a monster gets the plain name. An
		// unknown m_id yields the default Monster's name.
		MonsterDataBase.Monster monster = AppGlobal.GetMonster(mns.m_id);
		int awakeLevel					= (mns.uniqData != null ? mns.uniqData.awake_level : 0);
		int edition						= (mns.edition != null ? mns.edition.type : 0);
		return GetMonsterAwakeName(monster.name, awakeLevel, edition);
	}
	#endregion

	#region 指揮官情報

	/// <summary>
	/// 指揮官情報を取得する
	/// </summary>
	public static CommanderDataBase.Commander GetCommander(int commanderId)
	{
		if (m_instance.m_commanderDataBase != null)
		{
			CommanderDataBase.Commander commanderWork = Array.Find(m_instance.m_commanderDataBase.commanders, c => c.id == commanderId);
			if (commanderWork != null)
			{
				return commanderWork;
			}
		}
		return new CommanderDataBase.Commander();
	}

	public static void ParseCommanderDataBase(Dictionary<string, object> dictionary)
	{
		ServerUtility.Parse_CommanderDataBase(dictionary, out m_instance.m_commanderDataBase);
	}
	#endregion

	#region 武官情報

	/// <summary>
	/// 武官情報を取得する
	/// </summary>
	public static OfficerDataBase.Officer GetOfficer(int officerId)
	{
		if (m_instance.m_officerDataBase != null)
		{
			OfficerDataBase.Officer officerWork = Array.Find(m_instance.m_officerDataBase.officers, c => c.id == officerId);
			if (officerWork != null)
			{
				return officerWork;
			}
		}
		return new OfficerDataBase.Officer();
	}

	public static void ParseOfficerDataBase(Dictionary<string, object> dictionary)
	{
		ServerUtility.Parse_OfficerDataBase(dictionary, out m_instance.m_officerDataBase);
	}
	#endregion

	#region モンスタースキル情報

	/// <summary>
	/// モンスタースキル情報を取得する
	/// </summary>
	public static MonsterSkillDataBase.Skill GetMonsterSkill(int skillId)
	{
		if (m_instance.m_monsterSkillDataBase != null)
		{
			MonsterSkillDataBase.Skill skillWork = Array.Find(m_instance.m_monsterSkillDataBase.skills, s => s.id == skillId);
			if (skillWork != null)
			{
				return skillWork;
			}
		}
		return new MonsterSkillDataBase.Skill();
	}

	/// <summary>
	/// モンスタースキルレベル情報を取得する
	/// </summary>
	public static MonsterSkillDataBase.Level GetMonsterSkillLevel(int awakeExp)
	{
		if (m_instance.m_monsterSkillDataBase != null)
		{
			// Picks the last level whose exp threshold is at or below awakeExp, which depends on
			// levels being in ascending exp order. With thresholds 0, 100 and 300 and awakeExp
			// 250, it returns the 100 entry. Below every threshold it returns a new default Level.
			MonsterSkillDataBase.Level levelWork = Array.FindLast(m_instance.m_monsterSkillDataBase.levels, l => l.exp <= awakeExp);
			if (levelWork != null)
			{
				return levelWork;
			}
		}
		return new MonsterSkillDataBase.Level();
	}

	public static void ParseMonsterSkillDataBase(Dictionary<string, object> dictionary)
	{
		ServerUtility.Parse_MonsterSkillDataBase(dictionary, out m_instance.m_monsterSkillDataBase);
	}
	#endregion

	#region 指揮官スキル情報

	/// <summary>
	/// 指揮官スキル情報を取得する
	/// </summary>
	public static CommanderCommandDataBase.Command GetCommanderCommand(int commanderId)
	{
		if (m_instance.m_commanderCommandDataBase != null)
		{
			CommanderCommandDataBase.Command commanderCommandWork = Array.Find(m_instance.m_commanderCommandDataBase.commands, c => c.id == commanderId);
			if (commanderCommandWork != null)
			{
				return commanderCommandWork;
			}
		}
		return new CommanderCommandDataBase.Command();
	}

	public static void ParseCommanderCommandDataBase(Dictionary<string, object> dictionary)
	{
		ServerUtility.Parse_CommanderCommandDataBase(dictionary, out m_instance.m_commanderCommandDataBase);
	}
	#endregion

	#region 武官スキル情報

	/// <summary>
	/// 武官スキル情報を取得する
	/// </summary>
	public static OfficerEffectDataBase.OfficerEffect GetOfficerEffect(int officerEffectId)
	{
		if (m_instance.m_officerEffectDataBase != null)
		{
			OfficerEffectDataBase.OfficerEffect commanderCommandWork = Array.Find(m_instance.m_officerEffectDataBase.officer_effects, c => c.id == officerEffectId);
			if (commanderCommandWork != null)
			{
				return commanderCommandWork;
			}
		}
		return new OfficerEffectDataBase.OfficerEffect();
	}

	public static void ParseOfficerEffectDataBase(Dictionary<string, object> dictionary)
	{
		ServerUtility.Parse_OfficerEffectDataBase(dictionary, out m_instance.m_officerEffectDataBase);
	}
	#endregion

	#region 国家情報

	/// <summary>
	/// NvNモードに移行しているか確認する
	/// </summary>
	public static bool IsEnableNvNMode()
	{
		// True only after the nation table is parsed and its nation array is present.
		return (m_instance.m_nationDataBase != null && m_instance.m_nationDataBase.nation != null);
	}

	/// <summary>
	/// 国家情報を取得する
	/// </summary>
	public static NationDataBase.Nation GetNation(int nationId)
	{
		if (m_instance.m_nationDataBase != null)
		{
			NationDataBase.Nation natioonWork = Array.Find(m_instance.m_nationDataBase.nation, n => n.id == nationId);
			if (natioonWork != null)
			{
				return natioonWork;
			}
		}
		return new NationDataBase.Nation();
	}

	public static void ParseNationDataBase(Dictionary<string, object> dictionary)
	{
		ServerUtility.Parse_NationDataBase(dictionary, out m_instance.m_nationDataBase);
	}
	#endregion

	#region 拠点タイル情報

	/// <summary>
	/// 拠点レベル情報を取得する.
	/// </summary>
	public static CityTileDataBase.Level GetCityTileLevel(int tile_id, int tile_level)
	{
		// Matches on both tile id and level. Unlike the lookups above, it returns null when
		// nothing matches, and Array.Find throws if the level array was never parsed.
		CityTileDataBase.Level ret = Array.Find( m_instance.m_cityTileDataBase.level, 
		                                        (CityTileDataBase.Level lv)=>{ return (lv.id == tile_id && lv.level == tile_level); });
		return ret;
	}
	/// <summary>
	/// 拠点レベル情報を作成する.
	/// </summary>
	public static void ParseCityTileLevelDataBase(Dictionary<string, object> dictionary)
	{ 
		ServerUtility.Parse_TileLevelDataBase(	dictionary, out m_instance.m_cityTileDataBase.level);
	}

	/// <summary>
	/// 指定レベルに上げるための資源が足りているか (新規建設はレベル1).
	/// </summary>
	public static bool IsBuildEnoughResources(int tile_id, int tile_level = 1)
	{
		// GetCityTileLevel must find an entry, because its result is dereferenced for the costs.
		// Each cost is compared with the live counter value, and any shortfall returns false. For
		// example, costs of 500 wood and 300 stone against 600 wood and 200 stone give false.
		CityTileDataBase.Level lvDat = GetCityTileLevel(tile_id, tile_level);
		if(wood.ValueNow < lvDat.wood ||
		   stone.ValueNow < lvDat.stone ||
		   iron.ValueNow < lvDat.iron){
			return false;
		}
		return true;
	}


	/// <summary>
	/// 拠点タイル情報を取得する。.
	/// </summary>
	public static CityTileDataBase.Type GetCityTileType(int tile_id)
	{
		// Returns the first type with a matching id, or null if none matches.
		CityTileDataBase.Type ret = Array.Find( m_instance.m_cityTileDataBase.type, 
		                                        (CityTileDataBase.Type tp)=>{ return (tp.id == tile_id); });
		return ret;
	}

	/// <summary>
	/// 拠点タイル情報を取得する。.
	/// </summary>
	public static CityTileDataBase.Type GetCityTileType(string tile_name)
	{
		CityTileDataBase.Type ret = Array.Find( m_instance.m_cityTileDataBase.type, 
		                                        (CityTileDataBase.Type tp)=>{ return (tp.name == tile_name); });
		return ret;
	}
	
	/// <summary>
	/// 拠点タイル情報を取得する。.
	/// </summary>
	public static CityTileDataBase.Type[] GetCityTileType()
	{
		return m_instance.m_cityTileDataBase.type;
	}

	/// <summary>
	/// Reverse lookup: finds the first type whose rebuild_after_tile equals tile_id, that is, the
	/// tile that becomes tile_id when rebuilt. Returns null if none exists.
	/// </summary>
	public static CityTileDataBase.Type GetCityRebuildBeforeTileType(int tile_id)
	{
		CityTileDataBase.Type ret = Array.Find(
			m_instance.m_cityTileDataBase.type,
			(tp) => { return tp.rebuild_after_tile == tile_id; }
		);
		return ret;
	}
	
	/// <summary>
	/// 拠点タイル情報を作成する。.
	/// </summary>
	public static void ParseCityTileTypeDataBase(Dictionary<string, object> dictionary)
	{ 
		ServerUtility.Parse_TileTypeDataBase(	dictionary, out m_instance.m_cityTileDataBase.type);
	}

	/// <summary>
	/// TileIdから主城タイプ取得
	/// </summary>
	public static int GetFortressTypeFromTileId(int tile_id)
	{
		// Maps tile ids 6000 through 6400, in steps of 100, to types 0 through 4; any other id
		// gives -1.
		switch (tile_id) {
			case 6000:	return 0;
			case 6100:	return 1;
			case 6200:	return 2;
			case 6300:	return 3;
			case 6400:	return 4;
		}
		return -1;
	}

	/// <summary>
	/// 主城タイプからTileId取得
	/// </summary>
	public static int GetTileIdFromFortressType(int type)
	{
		// Inverse of GetFortressTypeFromTileId, except that an unknown type gives 0 rather than
		// -1.
		switch (type) {
		case 0:		return 6000;
		case 1:		return 6100;
		case 2:		return 6200;
		case 3:		return 6300;
		case 4:		return 6400;
		}
		return 0;
	}

	/// <summary>
	/// LvMax==1のタイルはLv表示しない.
	/// </summary>
	public static bool IsDisplayLevel(CityTileDataBase.Type type)
	{
		// Hides the level when the type has fewer than two levels or its is_leave flag is nonzero.
		if(type.lev_max < 2 || type.is_leave != 0){
			return false;	// Lv表示しない.
		}
		return true;
	}

	/// <summary>
	/// 拠点退去獲得アイテム情報を取得する.
	/// </summary>
	public static SIM_CityLeaveGetItem GetCityLeaveGetItem(int id, int val)
	{
		// Matches tile id and value together; returns null when no entry matches.
		SIM_CityLeaveGetItem ret = Array.Find( m_instance.m_cityLeaveGetItem, 
		                                      (SIM_CityLeaveGetItem i)=>{ return (i.tile_id == id && i.tile_val == val); });
		return ret;
	}

	/// <summary>
	/// 拠点退去獲得アイテム情報を作成する.
	/// </summary>
	public static void ParseCityLeaveGetItem(Dictionary<string, object> dictionary)
	{ 
		ServerUtility.Parse_CityLeaveGetItem(	dictionary, out m_instance.m_cityLeaveGetItem );
	}



	/// <summary>
	/// 拠点エリア情報を取得する.
	/// </summary>
	public static SIM_CityArea GetCityArea(int id)
	{
		// Indexes the array directly, so id must be in 0..GetCityAreaSize()-1; an out-of-range id
		// throws.
		return m_instance.m_cityArea[id];
	}
	
	/// <summary>
	/// 指定座標から拠点エリアIDを取得する。.
	/// </summary>
	public static int GetCityAreaId(int grid_x, int grid_z)
	{
		foreach(SIM_CityArea param in m_instance.m_cityArea)
		{
			// Bounds are inclusive at both ends: an area with x 10 and w 5 covers grid_x 10
			// through 14. Areas are scanned in array order, the first hit wins, and no hit returns
			// -1.
			if( param.x <= grid_x && 
			    grid_x <= param.x + param.w - 1 && 
			    param.y <= grid_z &&
			    grid_z <= param.y + param.h - 1 )
			{
				return param.id;
			}
		}
		
		return -1;
	}

	/// <summary>
	/// 拠点エリアの数を取得する。.
	/// </summary>
	public static int GetCityAreaSize()
	{
		return m_instance.m_cityArea.Length;
	}

	/// <summary>
	/// 拠点エリア情報を作成する.
	/// </summary>
	public static void ParseCityArea(Dictionary<string, object> dictionary)
	{
		if(m_instance.m_cityArea != null){
			m_instance.m_cityArea = null;
		}

		ServerUtility.Parse_CityArea( dictionary, out m_instance.m_cityArea );

		// 各拠点エリアの数だけのタイルを使用する
		if(m_instance.m_cityAreaUseNo != null){
			m_instance.m_cityAreaUseNo = null;
		}
		byte cur_area    = 0;	// 格納対象となるエリア番号.
		// Four slots, one per floor; slots the loop never records stay 0.
		m_instance.m_cityAreaUseNo = new byte[4];
		// Walks the areas in order. When an area's floor differs from the floor being counted, it
		// records i - 1, the index of that floor's last area, and moves on to the next floor. For
		// example, floors 0,0,0,1,1,2 store 2 in slot 0 and 4 in slot 1. The walk stops once all
		// four slots are used.
		for(int i=0; i<GetCityAreaSize(); ++i){
			// Compares against the running counter, not the previous element, so floor numbers
			// must rise by one for each slot to match its floor.
			if(m_instance.m_cityArea[i].floor != cur_area){
				// フロアが切り替わったとき.
				m_instance.m_cityAreaUseNo[cur_area] = (byte)(i - 1);
				cur_area++;

				// エリアの最大数を超えたら処理終了.
				if(cur_area >= m_instance.m_cityAreaUseNo.Length){
					break;
				}
			}

		}

	}

	/// <summary>
	/// 各拠点エリアの数だけのタイルを使用するように足切りした配列を取得する
	/// </summary>
	public static byte[] GetCityAreaUseNo()
	{
		return m_instance.m_cityAreaUseNo;
	}
	#endregion

	#region SpecialTicket（スペチケ）情報

	/// <summary>
	/// スペチケ情報を取得する
	/// </summary>
	public static SIM_SpTicketInfo GetSPTicketInfo()
	{
		// Returns a new default info object when none has been parsed, so callers never get null.
		if (m_instance.m_spTicketInfo != null)
		{
			return m_instance.m_spTicketInfo;
		}
		return new SIM_SpTicketInfo();
	}

	public static void ParseSpecialTicket(Dictionary<string, object> dictionary)
	{
		ServerUtility.Parse_SIM_SpTicketInfo(dictionary, out m_instance.m_spTicketInfo);
	}

	/// <summary>
	/// Returns false whenever show_flg is 0, without touching the timestamp. Otherwise it is true
	/// when at least 24 hours of local time have passed since the last recorded showing. With
	/// bUpdate, the current time is recorded even when the result is false. For example, recorded
	/// at 10:00 and checked at 09:00 the next day gives 23 hours and false.
	/// </summary>
	public static bool SpTicketInfoShow(bool bUpdate)
	{
		if(0 == GetSPTicketInfo().show_flg)
		{
			return false;
		}

		DateTime dt = System.DateTime.Now;
		TimeSpan diffTime = dt - m_instance.m_timeSpTicketInfoShow;

		if(bUpdate)
		{
			m_instance.m_timeSpTicketInfoShow = dt;
		}

		return 24 <= diffTime.TotalHours ? true : false;
	}
	#endregion

	#region 各種画面受け渡し用情報

	/// <summary>
	/// 同盟情報（他ユーザからの受け渡し用）
	/// </summary>
	public static void SetAllianceID(int allianceID, string scenefrom)
	{
		m_instance.m_Alliance_RequestID	= allianceID;
		m_instance.m_Alliance_SceneFrom = scenefrom;
	}

	/// <summary>
	/// Reads without clearing, so the same alliance ID and source scene come back until
	/// SetAllianceID overwrites them.
	/// </summary>
	public static void RecvAllianceID(ref int allianceID, ref string scenefrom)
	{
		allianceID = m_instance.m_Alliance_RequestID;
		scenefrom  = m_instance.m_Alliance_SceneFrom;
	}

	public static void SetAllianceManageJump(bool bJump)
	{
		m_instance.m_Alliance_JumpToManage = bJump;
	}
	public static void GetAllianceManageJump(ref bool bJump)
	{
		bJump = m_instance.m_Alliance_JumpToManage;
	}

	public static void SetAllianceBBSJump(bool bJump)
	{
		m_instance.m_Alliance_JumpToBBS = bJump;
	}
	public static void GetAllianceBBSJump(ref bool bJump)
	{
		bJump = m_instance.m_Alliance_JumpToBBS;
	}

	/// <summary>
	/// 掲示板遷移
	/// </summary>
	public enum BBSTransition
	{
		AllianceBBS		= 0,
		AllianceJoinBBS,
		WorldBBS,
		MAX,
		/// <summary>
		/// Normal is another name for AllianceBBS (0), the value GetBBSTransition resets to.
		/// </summary>
		Normal = AllianceBBS,
	}

	/// <summary>
	/// By default this also turns off join-manage mode; pass false to keep that mode when changing
	/// the transition.
	/// </summary>
	public static void SetBBSTransition(BBSTransition transition, bool trun_off_join_manage_mode=true)
	{
		m_instance.m_BBSTransition = transition;
		if(trun_off_join_manage_mode)
		{
			SetBBSJoinManageMode(false);
		}
	}

	/// <summary>
	/// When is_reset_transition is true, the stored value returns to AllianceBBS after being read,
	/// making the read one-shot.
	/// </summary>
	public static BBSTransition GetBBSTransition(bool is_reset_transition=false)
	{
		BBSTransition ret = m_instance.m_BBSTransition;
		if ( is_reset_transition )
		{
			m_instance.m_BBSTransition = BBSTransition.AllianceBBS;
		}

		return ret;
	}

	/// <summary>
	/// MAX is not a valid slot; indexing with it throws IndexOutOfRangeException.
	/// </summary>
	public static int GetBBSUniqueID(BBSTransition _index)
	{
		return m_instance.m_BBSUniqueID[(int)_index];
	}
	public static void SetBBSUniqueID(BBSTransition _index, int _value)
	{
		m_instance.m_BBSUniqueID[(int)_index] = _value;
	}


	public static void SetBBSJoinManageMode(bool transition)
	{
		m_instance.m_isBBSJoinManageMode = transition;
	}

	public static bool GetBBSJoinManageMode(bool is_reset_transition=false)
	{
		bool ret = m_instance.m_isBBSJoinManageMode;
		if ( is_reset_transition )
		{
			m_instance.m_isBBSJoinManageMode = false;
		}

		return ret;
	}


	/// <summary>
	/// The setter ignores writes when no instance exists; the getter has no such check and throws
	/// in that case.
	/// </summary>
	public static int ShopActDungeon
	{
		get
		{
			return m_instance.m_ShopActDungeon;
		}
		set
		{
			if(null != m_instance)
			{
				m_instance.m_ShopActDungeon = value;
			}
		}
	}
	public static void SetShopCostUpJump(bool bJump)
	{
		m_instance.m_Shop_JumpToCostupItem = bJump;
	}

	public static void GetShopCostUpJump(ref bool bJump)
	{
		bJump = m_instance.m_Shop_JumpToCostupItem;
	}

	/// <summary>
	/// プロフィール表示対象としてUserIDをセットする
	/// </summary>
	public static void SetUserIDForProfile(int userID)
	{
		m_instance.m_Profile_RequestID = userID;
	}

	/// <summary>
	/// プロフィール表示対象のUserIDを受け取る
	/// </summary>
	public static void RecvUserIDForProfile(ref int userID)
	{
		userID = m_instance.m_Profile_RequestID;
	}

	/// <summary>
	/// メールの宛先にセットしたいプレイヤー名をセットする。
	/// メールフォルダ＞プレイヤーリスト＞メールボタン、直接遷移の場合は空文字
	/// </summary>
	public static void SetMailTarget(string strTarget)
	{
		m_instance.m_MailTarget = strTarget;
	}

	/// <summary>
	/// メールの宛先にセットしたいプレイヤー名を受け取る。
	/// 1度使用したら空文字に戻る
	/// </summary>
	public static void GetMailTarget(ref string strTarget)
	{
		strTarget = m_instance.m_MailTarget;
		m_instance.m_MailTarget = "";
	}

	// SPS AreaSelector -> Profile
	public static void SetAreaSelectEstrangement(bool bEstrangement)
	{
		m_instance.m_AreaSelectEstrangement = bEstrangement;
	}
	public static void GetAreaSelectEstrangement(ref bool bEstrangement)
	{
		bEstrangement = m_instance.m_AreaSelectEstrangement;
	}

	public static int UnitTaskViewFirstTabID
	{
		get
		{
			return m_instance.m_UnitTaskView_FirstTabID;
		}
		set
		{
			m_instance.m_UnitTaskView_FirstTabID = value;
		}
	}

	#endregion

	#region 宝物情報

	/// <summary>
	/// 宝物情報を取得する
	/// </summary>
	public static SIM_TreasureData GetTreasureData(int id)
	{
		SIM_TreasureData ret = Array.Find( m_instance.m_treasure,
		                                  (SIM_TreasureData t)=>{ return (t.id == id); });
		return ret;
	}
	/// <summary>
	/// 宝物情報を作成する.
	/// </summary>
	public static void ParseTreasureData(Dictionary<string, object> dictionary)
	{ 
		ServerUtility.Parse_SIM_TreasureData(	dictionary, out m_instance.m_treasure );
	}

	#endregion

	#region ショップ商品の価格情報

	public static ShopItemPrice ItemPrice
	{
		get
		{
			return m_instance.m_ShopItemPrice;
		}
	}

	public static void ParseShopItemPrice(Dictionary<string, object> dictionary)
	{
		ServerUtility.Parse_ShopItemPrice(dictionary, out m_instance.m_ShopItemPrice);
	}

	#endregion

	#region 開催状況

	// 参照元を保存
	public static void SetArenaTransition(ArenaTransition transition)
	{
		m_instance.m_ArenaTransition = transition;
	}
	/// <summary>
	/// One-shot: returns the stored source and resets it to None.
	/// </summary>
	public static ArenaTransition GetArenaTransition()
	{
		ArenaTransition transition = m_instance.m_ArenaTransition;
		m_instance.m_ArenaTransition = ArenaTransition.None;
		return transition;
	}


	// 開会状況
	public static bool ArenaDuelOpen
	{
		get
		{
			return m_instance.m_ArenaDuelOpen;
		}
		set
		{
			m_instance.m_ArenaDuelOpen = value;
		}
	}
	public static bool ArenaRaidOpen
	{
		get
		{
			return m_instance.m_ArenaRaidOpen;
		}
		set
		{
			m_instance.m_ArenaRaidOpen = value;
		}
	}
	public static bool ArenaDebrisRaidOpen
	{
		get
		{
			return m_instance.m_ArenaDebrisRaidOpen;
		}
		set
		{
			m_instance.m_ArenaDebrisRaidOpen = value;
		}
	}
	public static bool ArenaTrialOpen
	{
		get
		{
			return m_instance.m_ArenaTrialOpen;
		}
		set
		{
			m_instance.m_ArenaTrialOpen = value;
		}
	}

	public enum EMPLOY_MODE
	{
		COMMANDER_TRANSFER		= 0,
		/// <summary>
		/// Shares 0 with COMMANDER_TRANSFER, so COMMANDER_EMPLOY is 1 and EXECUTIVE_EMPLOY is 2.
		/// </summary>
		COMMANDER_GET			= COMMANDER_TRANSFER,	// CommanderEmployAppScript's name for the transfer list.
		COMMANDER_EMPLOY,
		EXECUTIVE_EMPLOY,
		MAX,
	}
	// 配属独立
	public static EMPLOY_MODE EmployMode
	{
		get
		{
			return m_instance.m_EmployMode;
		}
		set
		{
			m_instance.m_EmployMode = value;
		}
	}
	/// <summary>
	/// Starts at COMMANDER_EMPLOY, not at the 0-valued COMMANDER_TRANSFER.
	/// </summary>
	protected EMPLOY_MODE	m_EmployMode = EMPLOY_MODE.COMMANDER_EMPLOY;
	#endregion

	#region デバイス情報

	/// <summary>
	/// デバイススクリーンの幅を取得する.
	/// </summary>
	public static float GetScreenWidth()
	{
		return Screen.width;
	}
	/// <summary>
	/// デバイススクリーンの高さを取得する.
	/// </summary>
	public static float GetScreenHeight()
	{
		return Screen.height;
	}
	/// <summary>
	/// デバイスのアスペクト比を取得する
	/// </summary>
	public static bool IsTablet()
	{
		// 3:2より縦長(4:3等)の画面をタブレットとする.
		return GetDeviceAspect() < 1.5f;
	}

	/// <summary>
	/// Returns width / height clamped to at most 1.5. For example, 1024x768 gives 1.333, and
	/// 1136x640 gives 1.775, which is stored as 1.5. IsTablet treats anything below 1.5 as a
	/// tablet.
	/// </summary>
	public static float GetDeviceAspect()
	{
		float ret = (float)Screen.width/(float)Screen.height;		
		if(ret > 1.5f){
			ret = 1.5f;		// 3:2以上のアスペクトは制御しない.
		}
		return ret;
	}
	/// <summary>
	/// デバイスのアスペクト比を取得する
	/// </summary>
	public static float GetDeviceAspectRatio()
	{
		// Scale relative to a 3:2 screen: 1.0 at 3:2 or wider, and 1.125 at 4:3.
		return 1.5f/GetDeviceAspect();
	}

	/// <summary>
	/// カメラ設定の標準オルソグラフィックサイズのデバイス補正値を取得する.
	/// </summary>
	public const float STANDARD_ORTHOGRAPHIC_SIZE = 320.0f;
	/// <summary>
	/// 320 scaled by the aspect ratio: 320 at 3:2 or wider and 360 at 4:3, so narrower screens show
	/// more vertically.
	/// </summary>
	public static float GetStandardOrthographicSize()
	{
		return STANDARD_ORTHOGRAPHIC_SIZE * GetDeviceAspectRatio();
	}

	/// <summary>
	/// 現在のデバイス解像度から標準ゲーム画面（％表記）での解像度比率を取得する.
	/// </summary>
	public static Vector2 GetScreenSizeRatio()
	{
		// Per-axis factor from the real screen to the 960x640 reference; for example, 1920x1080
		// gives x 0.5 and y about 0.593.
		Vector2 ret = new Vector2();
		ret.x = STANDARD_SCREEN_SIZE_W / Screen.width;
		ret.y = STANDARD_SCREEN_SIZE_H / Screen.height;
		return ret;
	}

	// ゲーム内言語情報
	public static int GetSystem2GameDefLanguage()
	{
		SystemLanguage	systemLanguage	= Application.systemLanguage;
		// Codes returned are Japanese 0, English 1, Chinese 2, Korean 4, French 5, German 6 and
		// Spanish 7; 3 is never returned here.
		int				ret				= 1;	// 例外は英語扱い

		switch(systemLanguage){
		case SystemLanguage.Japanese:								// 日本語.
			ret = 0;
			break;
		case SystemLanguage.English:								// 英語.
			ret = 1;
			break;
		case SystemLanguage.Korean:									// 韓国語.
			ret = 4;
			break;
		case SystemLanguage.Chinese:								// 中国語.
			ret = 2;
			break;
		case SystemLanguage.French:									// フランス語.
			ret = 5;
			break;
		case SystemLanguage.German:									// ドイツ語.
			ret = 6;
			break;
		case SystemLanguage.Spanish:								// スペイン語.
			ret = 7;
			break;
		}
		return ret;
	}


	#endregion

	#region シーン遷移情報

	/// <summary>
	/// 最初に遷移するシーン名.
	/// </summary>
	public static string firstScene
	{
		get
		{
			return m_instance.m_firstScene;
		}
		set
		{
			m_instance.m_firstScene = value;
		}
	}

	/// <summary>
	/// ワールド選択の遷移元.
	/// </summary>
	public enum WorldSelectOrigin
	{
		TITLE,					// 通常タイトルから遷移.
		OPTION,					// オプションから遷移.
		START_SEQ,				// 開始シーケンスから遷移.
	}
	public static WorldSelectOrigin worldSelectOrigin
	{
		get
		{
			return m_instance.m_worldSelectOrigin;
		}
		set
		{
			m_instance.m_worldSelectOrigin = value;
		}
	}
	#endregion

	#region ナカマップ情報

	/// <summary>
	/// ナカマップ情報を取得する
	/// </summary>
	public static SIM_Nakamap Nakamap
	{
		get
		{
			return m_instance.m_nakamap;
		}
	}

	/// <summary>
	/// ナカマップの招待URL
	/// </summary>
	public static string NakamapInviteURL
	{
		get
		{
			return m_instance.m_nakamapInviteURL;
		}
		set
		{
			m_instance.m_nakamapInviteURL = value;
		}
	}

	protected SIM_Nakamap m_nakamap;
	protected string m_nakamapInviteURL = string.Empty;

	#endregion

	#region 文字入力制限情報.

	/// <summary>
	/// Accepts only ASCII letters, digits, underscore, hyphen and dot. isValidCharPassword accepts
	/// exactly the same set, and isValidCharMail adds '@'.
	/// </summary>
	public static bool isValidCharKCID(char c){
		if('a' <= c && c <= 'z'){
			return true;
		}else if('A' <= c && c <= 'Z'){
			return true;
		}else if('0' <= c && c <= '9'){
			return true;
		}else if(c == '_'){
			return true;
		}else if(c == '-'){
			return true;
		}else if(c == '.'){
			return true;
		}
		return false;
	}

	public static bool isValidCharPassword(char c){
		if('a' <= c && c <= 'z'){
			return true;
		}else if('A' <= c && c <= 'Z'){
			return true;
		}else if('0' <= c && c <= '9'){
			return true;
		}else if(c == '_'){
			return true;
		}else if(c == '-'){
			return true;
		}else if(c == '.'){
			return true;
		}
		return false;
	}

	public static bool isValidCharMail(char c){
		if('a' <= c && c <= 'z'){
			return true;
		}else if('A' <= c && c <= 'Z'){
			return true;
		}else if('0' <= c && c <= '9'){
			return true;
		}else if(c == '_'){
			return true;
		}else if(c == '-'){
			return true;
		}else if(c == '.'){
			return true;
		}else if(c == '@'){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Removes every disallowed character from text. Each invalid char is deleted everywhere it
	/// appears via Replace, so "ab#c#" returns "abc". insertionPoint is not modified.
	/// </summary>
	public static string validationDelegateKCID(UITextField txt, string text, ref int insertionPoint)
	{
		string ret = text;	// 入力文字列.
		char[] c = ret.ToCharArray();

		// 未入力文字を省く.
		for(int i=0; i<c.Length; ++i){
			if (isValidCharKCID(c[i]) == false) {
				string str = c[i].ToString();
				ret = ret.Replace(str, string.Empty);
			}
		}

		return ret;
	}

	/// <summary>
	/// Works the same way as validationDelegateKCID, using the password character test;
	/// validationDelegateMail uses the mail test.
	/// </summary>
	public static string validationDelegatePassword(UITextField txt, string text, ref int insertionPoint)
	{
		string ret = text;	// 入力文字列.
		char[] c = ret.ToCharArray();
		
		// 未入力文字を省く.
		for(int i=0; i<c.Length; ++i){
			if (isValidCharPassword(c[i]) == false) {
				string str = c[i].ToString();
				ret = ret.Replace(str, string.Empty);
			}
		}
		
		return ret;
	}

	public static string validationDelegateMail(UITextField txt, string text, ref int insertionPoint)
	{
		string ret = text;	// 入力文字列.
		char[] c = ret.ToCharArray();
		
		// 未入力文字を省く.
		for(int i=0; i<c.Length; ++i){
			if (isValidCharMail(c[i]) == false) {
				string str = c[i].ToString();
				ret = ret.Replace(str, string.Empty);
			}
		}
		
		return ret;
	}
	#endregion

	#region リブースト権利

	/// <summary>
	/// Reset to false by the static Init.
	/// </summary>
	public static bool bRebirth
	{
		get
		{
			return m_instance.m_bRebirth;
		}
		set
		{
			m_instance.m_bRebirth = value;
		}
	}

	#endregion

	#region リブーストボタンの有効無効

	public static bool bRebirthBtnEnable
	{
		get { return m_instance.m_bRebirthBtnEnable; }
		set { m_instance.m_bRebirthBtnEnable = value; }
	}

	#endregion

	#region 戦闘準備画面でのチャット有効無効

	public static bool bReadyRoomChatEnable
	{
		get { return m_instance.m_bReadyRoomChatEnable; }
		set { m_instance.m_bReadyRoomChatEnable = value; }
	}

	#endregion

	#region 新連携情報

	public static bool IsLinkSancon
	{
		get
		{
			return m_instance.m_isLinkSancon;
		}
		set
		{
			m_instance.m_isLinkSancon = value;
		}
	}

	public static bool IsLinkValon
	{
		get
		{
			return m_instance.m_isLinkValon;
		}
		set
		{
			m_instance.m_isLinkValon = value;
		}
	}

	public static bool IsLinkKC1
	{
		get
		{
			return m_instance.m_isLinkKC1;
		}
		set
		{
			m_instance.m_isLinkKC1 = value;
		}
	}

	public static bool IsSucceedKC1
	{
		get
		{
			return m_instance.m_isSucceedKC1;
		}
		set
		{
			m_instance.m_isSucceedKC1 = value;
		}
	}	
	protected bool m_isLinkSancon = false;
	protected bool m_isLinkValon = false;
	protected bool m_isLinkKC1 = false;
	protected bool m_isSucceedKC1 = false;

	#endregion

	#region エピローグ再生

	/// <summary>
	/// エピローグ再生の遷移元.
	/// </summary>
	public enum EPILOGUE_SEQ_ORIGIN
	{
		LOGIN,
		HISTORY,
	}

	/// <summary>
	/// 遷移元シーン. The city is reached from the login side.
	/// </summary>
	public static class SceneID
	{
		/// <summary>
		/// CITY is another name for LOGIN and compares equal to EPILOGUE_SEQ_ORIGIN.LOGIN.
		/// </summary>
		public const EPILOGUE_SEQ_ORIGIN CITY = EPILOGUE_SEQ_ORIGIN.LOGIN;
	}

	protected int m_isEpiloguePlay = 0;
	protected EPILOGUE_SEQ_ORIGIN m_epilogueSeqOrigin = EPILOGUE_SEQ_ORIGIN.LOGIN;

	/// <summary>
	/// Static, unlike the other epilogue fields, so EpilogueData survives the instance's
	/// destruction and stays readable while m_instance is null.
	/// </summary>
	protected static SIM_EpiloguePlay m_epilogueData = null;

	public static int IsEpiloguePlay
	{
		get
		{
			return m_instance.m_isEpiloguePlay;
		}
		set
		{
			m_instance.m_isEpiloguePlay = value;
		}
	}

	public static EPILOGUE_SEQ_ORIGIN EpilogueSeqOrigin
	{
		get { return m_instance.m_epilogueSeqOrigin; }
		set { m_instance.m_epilogueSeqOrigin = value; }
	}

	// TOP/History画面→エピローグ遷移時に保管される場所
	protected int m_epilogueSeasonId = -1;
	protected int m_epilogueWorldId= -1;
	public static int EpilogueSeasonId
	{
		get { return m_instance.m_epilogueSeasonId; }
		set { m_instance.m_epilogueSeasonId = value; }
	}
	public static int EpilogueWorldId
	{
		get { return m_instance.m_epilogueWorldId; }
		set { m_instance.m_epilogueWorldId = value; }
	}

	public static SIM_EpiloguePlay EpilogueData
	{
		get { return m_epilogueData; }
		set
		{
			m_epilogueData = value;
		}
	}

	#endregion

	#region ランキング

	/// <summary>
	/// Created with the instance and exposed without setters, so callers update these ranking
	/// objects in place.
	/// </summary>
	protected SIM_News.Ranking m_rankUser = new SIM_News.Ranking();
	protected SIM_News.Ranking m_rankAlliance = new SIM_News.Ranking();

	public static SIM_News.Ranking RankUser
	{
		get { return m_instance.m_rankUser; }
	}
	public static SIM_News.Ranking RankAlliance
	{
		get { return m_instance.m_rankAlliance; }
	}

	#endregion

	#region 新着情報

	/// <summary>
	/// Follows the same in-place rule as the ranking objects.
	/// </summary>
	protected SIM_News.NewArrivals m_newArrivals = new SIM_News.NewArrivals();

	public static SIM_News.NewArrivals NewArrivals
	{
		get { return m_instance.m_newArrivals; }
	}

	#endregion

	#region アセット解放

	/// <summary>
	/// Calls Resources.UnloadUnusedAssets only when ServerComWork.UserPrefs.IsLowMemory() is true
	/// or a memory warning was received. It then always clears the warning flag, so one warning
	/// leads to at most one unload.
	/// </summary>
	public static void UnloadUnusedAssets()
	{
		// 端末空き容量が少ない状態、またはメモリ警告を受けた場合はアセットを解放
		if ( ServerComWork.UserPrefs.IsLowMemory()
		    || BundleInfo.IsReceiveMemoryWarning()
		   )
		{
			Resources.UnloadUnusedAssets();
		}
		BundleInfo.ResetMemoryWarning();
	}

	#endregion
}

#endregion
