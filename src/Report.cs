public static class Report
{
	//	全般
	public	const	int		REPORT_ID_MAX			= 17 ;			//	配列数は固定
	/// <summary>
	/// Array sizes below are fixed, so a longer text needs a larger constant here.
	/// </summary>
	public	const	int		REPORT_MAIN_TEXT_MAX	= 1024;			//	配列数は固定
	public	const	int		REPORT_DETAIL_TEXT_MAX	= 1024*24;		//	配列数は固定
	public	const	char	SCRIPT_SPLIT_CODE		= ' ';			//	文字列区切りコード	

	public	const	int		REPORT_TOP_PAGE			= 1 ;

	// 侵攻側なら BTL_SIDE_KIND.ATTACK, 防衛側なら BTL_SIDE_KIND.DEFENSE を返す
	public static BTL_SIDE_KIND GetPlayerSide(int type)
	{
		switch(type)
		{
		case 15:
		case 17:
		case 20:
		case 22:
		case 6:
		case 8:
		case 10:
		case 1:
			return BTL_SIDE_KIND.ATTACK;
		default:
			return BTL_SIDE_KIND.DEFENSE;
		}
	}

	// モンスターの名前を返す(レアリティ抜き)
	public static string GetMonsterNameNoRarity(SIM_Monster mns)
	{
		int id = mns.m_id;
		// A missing uniqData or edition counts as 0, so an unawakened base unit still gets a name.
		int awake_level = (mns.uniqData != null) ? mns.uniqData.awake_level : 0;
		int edition = (mns.edition != null) ? mns.edition.type : 0;

		return GetMonsterNameNoRarity(id, awake_level, edition);
	}
	public static string GetMonsterNameNoRarity(int id, int awake_level, int edition_type)
	{
		MonsterDataBase.Monster mnsDB = AppGlobal.GetMonster(id);
		return AppGlobal.GetMonsterAwakeName(mnsDB.name, awake_level, edition_type);
	}
	
	// モンスターの名前を返す
	public static string GetMonsterName(SIM_Monster mns)
	{
		int id = mns.m_id;
		int awake_level = (mns.uniqData != null) ? mns.uniqData.awake_level : 0;
		int edition = (mns.edition != null) ? mns.edition.type : 0;

		return GetMonsterName(id, awake_level, edition);
	}
	/// <summary>
	/// Same as GetMonsterNameNoRarity but with the rarity string put in front of the awake name.
	/// </summary>
	public static string GetMonsterName(int id, int awake_level, int edition_type)
	{
		MonsterDataBase.Monster mnsDB = AppGlobal.GetMonster(id);
		
		return GetRarity(mnsDB.rarity) + AppGlobal.GetMonsterAwakeName(mnsDB.name, awake_level, edition_type);
	}

	// スキルの名前を返す
	public static string GetSkillName(int id)
	{
		MonsterSkillDataBase.Skill sklDB = AppGlobal.GetMonsterSkill(id);
		return sklDB.name;		
	}
	
	// 司令官のレアリティを返す(★を数える)
	public static string GetCommanderRarity(int id)
	{
		return GetRarity(GetCommanderRarityLevel(id));
	}

	/// <summary>
	/// Rarity 0 and any value outside 1 to 4 share the string of level 0; level 4 adds no prefix at
	/// all.
	/// </summary>
	public static string GetRarity(int num)
	{
		switch(num)
		{
		case 0:
		default:
			return MLTable.GetString(1241);
		case 1:
			return MLTable.GetString(1242);
		case 2:
			return MLTable.GetString(1243);
		case 3:
			return MLTable.GetString(1244);
		case 4:
			return "";
		}
	}

	// 司令官のレアリティを返す(数字)
	public static int GetCommanderRarityLevel(int id)
	{
		CommanderDataBase.Commander cmDB = AppGlobal.GetCommander(id);
		return cmDB.rarity;
	}
	
	// コマンドの名前を返す
	public static string GetCommanderCommand(int id)
	{
		CommanderCommandDataBase.Command commandDB = AppGlobal.GetCommanderCommand(id);
		return commandDB.name;
	}
	
	// コマンドのメッセージを返す
	public static string GetCommanderCommandMessage(int id)
	{
		CommanderCommandDataBase.Command commandDB = AppGlobal.GetCommanderCommand(id);
		return commandDB.desc;
	}

	// 後方攪乱部隊の配置かどうかを返す(後方攪乱部隊はゲームの仕様上には存在しないけど、出力ログにはある)
	public static bool IsBackPos(int posmask)
	{
		// 前方配置かどうか
		if( ( posmask &  (int)BTL_PAR_POS.FORWORD_DEFENCE ) != 0) return false;
		if( ( posmask &  (int)BTL_PAR_POS.FORWORD_CENTER )  != 0) return false;
		if( ( posmask &  (int)BTL_PAR_POS.FORWORD_OFFENCE ) != 0) return false;
		
		// 後方配置かどうか
		if( ( posmask &  (int)BTL_PAR_POS.BACK_DEFENCE ) != 0) return true;
		if( ( posmask &  (int)BTL_PAR_POS.BACK_CENTER )  != 0) return true;
		if( ( posmask &  (int)BTL_PAR_POS.BACK_OFFENCE ) != 0) return true;
		
		return false;
	}
	
	// 専用兵器の名称
	public static string WeaponName(int type)
	{
		return MLTable.GetString(3346);
	}
	
	// 治療部隊の名称
	public static string HospitalName()
	{
		return MLTable.GetString(3347);
	}
	
	// 後方攪乱部隊の名称
	public static string OfficerName()
	{
		return MLTable.GetString(3482);
	}

	/* ======================================================== *
	 * 列挙体
	 * ======================================================== */

	// バトルの種類
	public enum REPORT_BATTLE_KIND
	{
		UNKNOWN 		= 0,		// 不明
		ATTACK 			= 1,		// 侵攻
		ATTACK_ROBBERY 	= 2,		// 侵攻(資源獲得)
		ATTACK_DAMAGE 	= 3,		// 侵攻(専用兵器)
		DEFENCE			= 4,		// 防衛
		DEFENCE_SUPPORT	= 5,		// 防衛(支援あり)
		DEFENCE_ROBBERY	= 6,		// 防衛(資源喪失)
		DEFENCE_DAMAGE	= 7,		// 防衛(専用兵器)
	};

	public enum BTL_SIDE_KIND
	{
		ATTACK = 0,
		DEFENSE,
		KIND_MAX
	}
	
	public enum BTL_END_RESULT
	{
		WIN = 0,
		LOSE,
		DRAW,
		RESULT_MAX
	}

	public enum BTL_SKL_BUF_ACT_KIND
	{
		NONE	= 0,
		ADD		,
		DELETE	,
		CONF	,
		BREAK	,
		IN		,
		SUB		,
		ICON_ADD,
		ICON_DEL,
		ACT_MAX,
	}

	public enum BTL_SKL_BUF_TYPE
	{
		NONE	= 0,
		/// <summary>
		/// ACTIVE_RATE is also 0, so it shares its value with NONE and every later member is
		/// numbered from there.
		/// </summary>
		ACTIVE_RATE	= 0	,	ACTIVE_ALPHA	,	ACTIVE_BETA		,	// 戦法
		STARTUP_RATE	,	STARTUP_ALPHA	,	STARTUP_BETA	,	// 先制攻撃
		SHIFT_RATE		,	SHIFT_ALPHA		,	SHIFT_BETA		,	// 転移
		PIERCE_RATE		,	PIERCE_ALPHA	,	PIERCE_BETA		,	// 貫通
		SWEEP_RATE		,	SWEEP_ALPHA		,	SWEEP_BETA		,	// 薙ぎ払い
		DAMAGE			,											// ダメージ
		WAIT_TURN		,											// 再使用待機
		EFFECTIVE_TURN	,											// 効果期間
		// アビリティ
		ABILITY_RATE	,	ABILITY_ALPHA	,	ABILITY_BETA	,	// アビリティ
		ABILITY_TURN	,											// 効果期間
		// 追加 待機時間
		STARTUP_TURN	,											// 待機時間
		TYPE_MAX
	}

	public enum BTL_BUF_TYPE
	{
				NONE			= 0 ,
				ATTACK			,	//	攻撃力
				DEFENCE			,	//	防御力
				INTELLI			,	//	知力
				SPEED			,	//	素早さ
				OCCUPY			,	//	制圧力
				RANGE			,	//	射程限界
				GUARD			,	//	防御失敗
				BARRIER			,	//	障壁
				STUN			,	//	行動不能
				FIRST_STRIKE	,	//	先制攻撃
				COUNTER			,	//	反撃
				SKILL_ALL_FIRES	,	//	戦法使用後ターン持起動
				SKILL_PROHIBITED,	//	戦法使用不可
				SKILL_INVALID	,	//	戦法無効
				GUARD_IGNORE	,	//	防御無視
				BARRIER_IGNORE	,	//	障壁無視
				PURSUIT			,	//	追撃
				PROVOKE			,	//	挑発
				ATTACK_UP		,	//	攻撃力up
				DEFENSE_UP		,	//	防御力up
				INTELLI_UP		,	//	知力up
				SPEED_UP		,	//	素早さup
				OCCUPY_UP		,	//	制圧力up
				RANGE_UP		,	//	射程限界up
				ATTACK_DOWN		,	//	攻撃力down
				DEFENSE_DOWN	,	//	防御力down
				INTELLI_DOWN	,	//	知力down
 				SPEED_DOWN		,	//	素早さdown
				OCCUPY_DOWN		,	//	制圧力down
				RANGE_DOWN		,	//	射程限界down
				ILLNESS			,	//	病気

				// 状態異常
				ILLNESS_ATTACK	,			//	攻撃阻害	 
				ILLNESS_DEFENCE	,			//	守備阻害	 
 				ILLNESS_INTELLI	,			//	知力阻害	 
				ILLNESS_SPEED	,			//	素早さ阻害	 
				ILLNESS_RANGE	,			//	射程阻害	 
 				ILLNESS_BARRIER	,			//	障壁無効	 
				ILLNESS_GUARD	,			//	防御無効	 
				ILLNESS_COUNTER	,			//	反撃無効	
				ILLNESS_PURSUIT	,			//	追撃無効	

				// 戦法種別
				NOTSKILL_ACTIVE	,			//	戦法			
  				NOTSKILL_ABILITY,			//	アビリティ		
				NOTSKILL_STARTUP,			//	先制攻撃		
				NOTSKILL_PASSIVE,			//	パッシブ		

				// 持続ダメージ
				POISON			,			//	毒			
				DEADLY_POISON	,			//	猛毒			
				
				TYPE_MAX
	}
	
	public enum	BTL_BUF_ACT_KIND
	{
		NONE		= 0	,
		ADD			,
		DELETE		,
		CONF		,
		BREAK		,
		IN			,
		SUB			,
		ICON_ADD	,
		ICON_DEL,
		ACT_MAX	,
	}
	/// <summary>
	/// BALLISTA is 1.
	/// </summary>
	public enum	BTL_MAP_TYPE
	{
		NONE		= 0		,
		BALLISTA				,		//	前線砦陥落
	}

	/// <summary>
	/// Kinds of a skill buff's effect, nine of them: the report's text log (ReportParseBattle's
	/// M-SKL-BUFF) gives kind 1 and 6 their own texts and shows nothing for 7 and 8.
	/// </summary>
	public enum BTL_SKL_BUF_KIND
	{
		RECOVER		= 1	,
		COUNT		= 6	,
		EFFECTIVE	= 7	,
		WAIT		= 8	,
		MAX			= 9	,
	}

	/// <summary>
	/// Attack types of the log: the hit reactions and shots follow the card attack type (0 to 14),
	/// the skill ranges the effect type of M-DMG.
	/// </summary>
	public static class ATTACK_RANGE_DIV
	{
		public const int TYPE_HIT_SLASH			= 0;
		public const int TYPE_HIT_PUNCH			= 1;
		public const int TYPE_HIT_THRUST		= 2;
		public const int TYPE_HIT_BITE			= 3;
		public const int TYPE_HIT_ARROW			= 4;
		public const int TYPE_HIT_MAGIC			= 5;
		public const int TYPE_HIT_MAGIC_SMALL	= 6;
		public const int TYPE_HIT_FLAME			= 7;
		public const int TYPE_HIT_FLAME_SMALL	= 8;
		public const int TYPE_HIT_ICE			= 9;
		public const int TYPE_HIT_ICE_SMALL		= 10;
		public const int TYPE_HIT_ROCK			= 11;
		public const int TYPE_HIT_ROCK_SMALL	= 12;
		public const int TYPE_HIT_WIND			= 13;
		public const int TYPE_HIT_WIND_SMALL	= 14;

		public const int TYPE_SHOT_ARROW		= 4;
		public const int TYPE_SHOT_MAGIC		= 6;
		public const int TYPE_SHOT_FLAME		= 8;
		public const int TYPE_SHOT_ICE			= 10;
		public const int TYPE_SHOT_ROCK			= 12;
		public const int TYPE_SHOT_WIND			= 14;

		public const int TYPE_SKILL_ONE			= 1;
		public const int TYPE_SKILL_LINE		= 2;
		public const int TYPE_SKILL_LINE_SQVL	= 3;
		public const int TYPE_SKILL_PIERCE		= 4;
		public const int TYPE_SKILL_BOMB_ALL	= 5;
		public const int TYPE_SKILL_BOMB_CROSS	= 6;
	}

}
