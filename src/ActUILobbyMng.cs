/*
 * Translates between the lobby's stage enum, the server's numeric dungeon ids, dungeon icons and
 * character job codes, using static lookup tables reached through a lazily created singleton. A
 * server dungeon id packs an area index and a level as index*10+level, so 23 is index 2, level 3,
 * and 1000 is index 100, level 0. ExIconNoToStageIdx runs icon to stage to id to index, and
 * ExStageIdxToIconNo rebuilds ids from an index and maps them back to an icon. Each lookup here
 * falls back to Stage0101, DIcon1, WARRI or WARRIOR when a key is absent rather than throwing.
 * CheckDungeonIconList keeps the icon list held by ActUIGlobal in step with the icons this class
 * reports as available.
 */
using System.Collections.Generic;

public class ActUILobbyMng {
    /// <summary>
    /// Non is -1, so DIcon1 starts at 0 and DIconEvent01 is 9; only the icons keyed in
    /// m_ExIconNoToStageIdx resolve to a stage of their own, and every other value falls back to
    /// DIcon1.
    /// </summary>
    public enum EIconNo{
		Non=-1,
        DIcon1,
        DIcon2,
        DIcon3,
        DIcon4,
        DIcon5,
        DIcon6,
        DIcon7,
        DIconAll,
        DIconEvent,
        DIconEvent01,
    }

    /// <summary>
    /// The order here is the order of the list CheckDungeonIconList builds, and that list is
    /// compared position by position, so reordering entries (DIcon5 sits before DIcon4) makes the
    /// next check report a change; DIconEvent01 is absent, so it never enters that list.
    /// </summary>
    public static EIconNo[] m_DungeonIconidx = new EIconNo[]{
        EIconNo.DIconEvent,
        EIconNo.DIconAll,
        EIconNo.DIcon1,
        EIconNo.DIcon2,
        EIconNo.DIcon3,
        EIconNo.DIcon5,
        EIconNo.DIcon4,
        EIconNo.DIcon6,
        EIconNo.DIcon7,
    };
    
    /// <summary>
    /// Values are positional, so StageMax equals the number of stages before it (29); Stage0001,
    /// Stage0002 and StageMax have no server id and resolve as Stage0101 in StageToSVDungeonId.
    /// </summary>
    public enum EStageNo{
        Stage0001,
        Stage0002,	//チュートリアル
        Stage0101,
        Stage0102,
        Stage0103,
        Stage0201,
        Stage0202,
        Stage0203,
        Stage0301,
        Stage0302,
        Stage0303,
        Stage0401,
        Stage0402,
        Stage0403,
        Stage0501,
        Stage0502,
        Stage0503,
        Stage0601,
        Stage0602,
        Stage0603,
        Stage0701,
        Stage0702,
        Stage0703,
        
        //ラビリンスステージ
        //AND SV依存値
        StageR001,
        StageR002,
        StageR003,
        
        StageEvent01,
        StageEvent02,
        StageEvent03,
        StageMax,
    }

    public enum ECharNo{
        WARRI,
        HEALR,
        MAGIC,
        NINJA,
        HEAVW,
    }

    /// <summary>
    /// Holds seven per-dungeon values; the constructor copies each argument into its matching field
    /// and does nothing else.
    /// </summary>
    public class CDungeonList {
        public int m_iState;
        public int m_iLevel;
        public bool m_bJoin;
        public int m_iDifficulty;
        public int m_iTicket;
        public int m_iNeedLevel;
        public int m_iTowerLevel;

        public CDungeonList(int iState, int iLevel, bool bJoin, int iDifficulty, int iTicket
                            ,int iNeedLevel, int iTowerLevel) {
            m_iState = iState;
            m_iLevel = iLevel;
            m_bJoin = bJoin;
            m_iDifficulty = iDifficulty;
            m_iTicket = iTicket;
            m_iNeedLevel = iNeedLevel;
            m_iTowerLevel = iTowerLevel;
        }
    }

    /// <summary>
    /// The class has no instance fields, so the singleton carries no state of its own; every table
    /// below is static and shared.
    /// </summary>
    private static ActUILobbyMng s_cInst;
	/// <summary>
	/// Each server id here follows index*10+level, e.g. Stage0203 -&gt; 23 -&gt; index 2, level 3;
	/// the R and Event stages use level 0, giving indexes 100-102 and 200-202.
	/// </summary>
	static Dictionary<EStageNo, int> m_StageToSVDungeonId =
        new Dictionary<EStageNo, int>() {
            {EStageNo.Stage0101 , 11},
            {EStageNo.Stage0102 , 12},
            {EStageNo.Stage0103 , 13},
            {EStageNo.Stage0201 , 21},
            {EStageNo.Stage0202 , 22},
            {EStageNo.Stage0203 , 23},
            {EStageNo.Stage0301 , 31},
            {EStageNo.Stage0302 , 32},
            {EStageNo.Stage0303 , 33},
            {EStageNo.Stage0401 , 41},
            {EStageNo.Stage0402 , 42},
            {EStageNo.Stage0403 , 43},
            {EStageNo.Stage0501 , 51},
            {EStageNo.Stage0502 , 52},
            {EStageNo.Stage0503 , 53},
            {EStageNo.Stage0601 , 61},
            {EStageNo.Stage0602 , 62},
            {EStageNo.Stage0603 , 63},
            {EStageNo.Stage0701 , 71},
            {EStageNo.Stage0702 , 72},
            {EStageNo.Stage0703 , 73},
            
            {EStageNo.StageR001 , 1000},
            {EStageNo.StageR002 , 1001},
            {EStageNo.StageR003 , 1002},

            {EStageNo.StageEvent01 , 2000},
            {EStageNo.StageEvent02 , 2010},
            {EStageNo.StageEvent03 , 2020},
	};

    /// <summary>
    /// Not a strict inverse of the table above: 2001, 2011 and 2021 also map to the event stages,
    /// so ExStageIdxToIconNo's first probe (index*10+1) finds StageEvent01 for index 200, while
    /// StageEvent01 still goes forward only to 2000.
    /// </summary>
    static Dictionary<int, EStageNo> m_SVDungeonIdEStageNo =
        new Dictionary<int, EStageNo>() {
            {11 , EStageNo.Stage0101},
            {12 , EStageNo.Stage0102},
            {13 , EStageNo.Stage0103},
            {21 , EStageNo.Stage0201},
            {22 , EStageNo.Stage0202},
            {23 , EStageNo.Stage0203},
            {31 , EStageNo.Stage0301},
            {32 , EStageNo.Stage0302},
            {33 , EStageNo.Stage0303},
            {41 , EStageNo.Stage0401},
            {42 , EStageNo.Stage0402},
            {43 , EStageNo.Stage0403},
            {51 , EStageNo.Stage0501},
            {52 , EStageNo.Stage0502},
            {53 , EStageNo.Stage0503},
            {61 , EStageNo.Stage0601},
            {62 , EStageNo.Stage0602},
            {63 , EStageNo.Stage0603},
            {71 , EStageNo.Stage0701},
            {72 , EStageNo.Stage0702},
            {73 , EStageNo.Stage0703},
            
            {1000 , EStageNo.StageR001},
            {1001 , EStageNo.StageR002},
            {1002 , EStageNo.StageR003},

            {2000 , EStageNo.StageEvent01},
            {2010 , EStageNo.StageEvent02},
            {2020 , EStageNo.StageEvent03},    

            // 特殊クエスト2
            {2001 , EStageNo.StageEvent01},
            {2011 , EStageNo.StageEvent02},
            {2021 , EStageNo.StageEvent03},  
	};

    /// <summary>
    /// Each icon points at the level-1 stage of its area (or the first R or Event stage), so
    /// ExIconNoToStageIdx yields an area index, not a particular level.
    /// </summary>
    static Dictionary<EIconNo,EStageNo> m_ExIconNoToStageIdx =
        new Dictionary<EIconNo,EStageNo>(){
            {EIconNo.DIcon1 , EStageNo.Stage0101},
            {EIconNo.DIcon2 , EStageNo.Stage0201},
            {EIconNo.DIcon3 , EStageNo.Stage0301},
            {EIconNo.DIcon4 , EStageNo.Stage0401},
            {EIconNo.DIcon5 , EStageNo.Stage0501},
            {EIconNo.DIcon6 , EStageNo.Stage0601},
            {EIconNo.DIcon7 , EStageNo.Stage0701},

            {EIconNo.DIconEvent , EStageNo.StageR001},
            {EIconNo.DIconEvent01, EStageNo.StageEvent01 },
        };

    /// <summary>
    /// Reverse of the icon-to-stage table; any stage not listed, such as Stage0102 or StageEvent02,
    /// has no icon and sends ExStageIdxToIconNo to its fallbacks.
    /// </summary>
    static Dictionary<EStageNo,EIconNo> m_ExStageIdxToIconNo =
        new Dictionary<EStageNo,EIconNo>(){
            {EStageNo.Stage0101 , EIconNo.DIcon1},
            {EStageNo.Stage0201 , EIconNo.DIcon2},
            {EStageNo.Stage0301 , EIconNo.DIcon3},
            {EStageNo.Stage0401 , EIconNo.DIcon4},
            {EStageNo.Stage0501 , EIconNo.DIcon5},
            {EStageNo.Stage0601 , EIconNo.DIcon6},
            {EStageNo.Stage0701 , EIconNo.DIcon7},
            
            {EStageNo.StageR001, EIconNo.DIconEvent},
            {EStageNo.StageEvent01 , EIconNo.DIconEvent01},
        };

    /// <summary>
    /// KNIGHT pairs with HEAVW and MONK with NINJA; this table and m_ActPlJobToJob together let
    /// ACT_PL_JOB -&gt; job -&gt; ECharNo round-trip for the five listed jobs.
    /// </summary>
    static Dictionary<int, ECharNo> m_JobToECharNo =
        new Dictionary<int, ECharNo>(){
            {(int)CharaWork.BASEJOB.WARRIOR , ECharNo.WARRI},
            {(int)CharaWork.BASEJOB.KNIGHT
	         , ECharNo.HEAVW},
            {(int)CharaWork.BASEJOB.HEALER , ECharNo.HEALR},
            {(int)CharaWork.BASEJOB.MAGI , ECharNo.MAGIC},
            {(int)CharaWork.BASEJOB.MONK , ECharNo.NINJA},
        };

    static Dictionary<ACT_PL_JOB, int> m_ActPlJobToJob =
        new Dictionary<ACT_PL_JOB, int>(){
            { ACT_PL_JOB.WARRI_01 , (int)CharaWork.BASEJOB.WARRIOR },
            { ACT_PL_JOB.HEAVW_01 , (int)CharaWork.BASEJOB.KNIGHT },
            { ACT_PL_JOB.HEALR_01 , (int)CharaWork.BASEJOB.HEALER },
            { ACT_PL_JOB.MAGIC_01 , (int)CharaWork.BASEJOB.MAGI },
            { ACT_PL_JOB.NINJA_01 , (int)CharaWork.BASEJOB.MONK },
        };
    
    private ActUILobbyMng() {
    }
    
    /// <summary>
    /// Creates the instance only when none exists, so repeated calls keep the same object.
    /// </summary>
    public static void CreateInstance() {
        if (s_cInst == null) {
            s_cInst = new ActUILobbyMng();
        }
    }
    
    /// <summary>
    /// Drops the reference only; the next GetInstance call builds a fresh instance.
    /// </summary>
    public static void DestroyInstance() {
        s_cInst = null;
    }
    public static bool isInstance() {
        return s_cInst != null;
    }
    /// <summary>
    /// Lazily creates the instance, so callers never receive null.
    /// </summary>
    public static ActUILobbyMng GetInstance() {
        if (s_cInst == null) {
            CreateInstance();
        }
        return s_cInst;
    }

    /// <summary>
    /// Integer division drops the level digit, e.g. 1002 -&gt; 100 and 73 -&gt; 7.
    /// </summary>
    private int SVDungeonIdStageIdx(int iSVDungeonId) {
        return (int)(iSVDungeonId / 10);
    }

    /// <summary>
    /// Keeps only the last digit, e.g. 1002 -&gt; 2 and 2010 -&gt; 0.
    /// </summary>
    private int SVDungeonIdStageLevel(int iSVDungeonId) {
        return (int)(iSVDungeonId % 10);
    }

    //GS09_04_03_12 EStageNoとシーンNoの対応付けの見直し
    public int StageToSVDungeonId(EStageNo eNo)
    {
        // Unmapped stages are treated as Stage0101, so the result is 11 instead of a dictionary
        // exception.
        if((m_StageToSVDungeonId.ContainsKey(eNo) != true))
        {
            eNo = EStageNo.Stage0101;
        }
        return m_StageToSVDungeonId[eNo];
    }

    /// <summary>
    /// Unknown ids, such as 0 or 91, return Stage0101 rather than failing.
    /// </summary>
    public EStageNo SVDungeonIDToEStateNo(int dungeon_id)
    {
        if(m_SVDungeonIdEStageNo.ContainsKey(dungeon_id) == true) {
            return m_SVDungeonIdEStageNo[dungeon_id];
        }
        
        return EStageNo.Stage0101;
    }

    /// <summary>
    /// Traced for DIcon3: Stage0301 -&gt; 31 -&gt; 3; DIconEvent gives StageR001 -&gt; 1000 -&gt;
    /// 100; DIconAll and Non are not keyed and give 1 through DIcon1.
    /// </summary>
    public int ExIconNoToStageIdx(EIconNo eIconNo) {
        if((m_ExIconNoToStageIdx.ContainsKey(eIconNo) == false)){
            eIconNo = EIconNo.DIcon1;
        }
        EStageNo stageNo = m_ExIconNoToStageIdx[eIconNo];
        int svDungeionId = StageToSVDungeonId(stageNo);

        return SVDungeonIdStageIdx(svDungeionId);
    }

    public EIconNo ExStageIdxToIconNo(int iStageIdx){
        // Builds the level-1 id for the index, e.g. 3 -> 31. Index 100 gives 1001, which is
        // StageR002 and has no icon, so the level-0 id 1000 is tried next.
        EStageNo stageNo = SVDungeonIDToEStateNo(iStageIdx * 10 + 1);

        if(m_ExStageIdxToIconNo.ContainsKey(stageNo) == false){
            stageNo = SVDungeonIDToEStateNo(iStageIdx * 10);
        }
        // Only reached when the level-0 stage also lacks an icon, e.g. index 201: 2011 and 2010
        // both give StageEvent02, which has none, so DIcon1 is returned.
        if(m_ExStageIdxToIconNo.ContainsKey(stageNo) == false){
            stageNo = EStageNo.Stage0101;
        }
        return m_ExStageIdxToIconNo[stageNo];
    }

    /// <summary>
    /// Index and level come from the server id, so for stages without one (Stage0001, Stage0002)
    /// they read 1 and 1 from the Stage0101 fallback while the name is still "ActStg0001".
    /// </summary>
    public void StageToIdxAndLevel(ref int iStageIdx, ref int iStageLevel
                                   , ref string StageName, EStageNo eNo) {
        int svDungeonId = StageToSVDungeonId(eNo);
        
        iStageIdx= SVDungeonIdStageIdx(svDungeonId);
        iStageLevel = SVDungeonIdStageLevel(svDungeonId);

        // The "_t" scene is picked whenever IsLowMemory() returns true, for levels 02 and 03 of
        // areas 3 to 7 and for every R and Event stage; levels 01 and all of areas 1 and 2 always
        // load the same scene.
        switch (eNo) {
        case EStageNo.Stage0001:
        case EStageNo.Stage0002:
        default:
            StageName = "ActStg0001";
            break;

        case EStageNo.Stage0101:
            StageName = "ActStg0101";
            break;

        case EStageNo.Stage0102:
            StageName = "ActStg0102";
            break;

        case EStageNo.Stage0103:
            StageName = "ActStg0103";
            break;

        case EStageNo.Stage0201:
            StageName = "ActStg0201";
            break;

        case EStageNo.Stage0202:
            StageName = "ActStg0202";
            break;

        case EStageNo.Stage0203:
            StageName = "ActStg0203";
            break;

        case EStageNo.Stage0301:
            StageName = "ActStg0301";
            break;
        case EStageNo.Stage0302:
            if (ServerComWork.UserPrefs.IsLowMemory()) {
                StageName = "ActStg0302_t";
            } else {
                StageName = "ActStg0302";
            }
            break;
        case EStageNo.Stage0303:
            if (ServerComWork.UserPrefs.IsLowMemory()) {
                StageName = "ActStg0303_t";
            } else {
                StageName = "ActStg0303";
            }
            break;

        case EStageNo.Stage0401:
            StageName = "ActStg0401";
            break;
        case EStageNo.Stage0402:
            if (ServerComWork.UserPrefs.IsLowMemory()) {
                StageName = "ActStg0402_t";
            } else {
                StageName = "ActStg0402";
            }
            break;
        case EStageNo.Stage0403:
            if (ServerComWork.UserPrefs.IsLowMemory()) {
                StageName = "ActStg0403_t";
            } else {
                StageName = "ActStg0403";
            }
            break;

        case EStageNo.Stage0501:
            StageName = "ActStg0501";
            break;
        case EStageNo.Stage0502:
            if (ServerComWork.UserPrefs.IsLowMemory()) {
                StageName = "ActStg0502_t";
            } else {
                StageName = "ActStg0502";
            }
            break;
        case EStageNo.Stage0503:
            if (ServerComWork.UserPrefs.IsLowMemory()) {
                StageName = "ActStg0503_t";
            } else {
                StageName = "ActStg0503";
            }
            break;

        case EStageNo.Stage0601:
            StageName = "ActStg0601";
            break;
        case EStageNo.Stage0602:
            if (ServerComWork.UserPrefs.IsLowMemory()) {
                StageName = "ActStg0602_t";
            } else {
                StageName = "ActStg0602";
            }
            break;
        case EStageNo.Stage0603:
            if (ServerComWork.UserPrefs.IsLowMemory()) {
                StageName = "ActStg0603_t";
            } else {
                StageName = "ActStg0603";
            }
            break;

        case EStageNo.Stage0701:
            StageName = "ActStg0701";
            break;
        case EStageNo.Stage0702:
            if (ServerComWork.UserPrefs.IsLowMemory()) {
                StageName = "ActStg0702_t";
            } else {
                StageName = "ActStg0702";
            }
            break;
        case EStageNo.Stage0703:
            if (ServerComWork.UserPrefs.IsLowMemory()) {
                StageName = "ActStg0703_t";
            } else {
                StageName = "ActStg0703";
            }
            break;

        case EStageNo.StageR001:
            StageName = "ActStgR01";
            if (ServerComWork.UserPrefs.IsLowMemory()) {
                StageName += "_t";
            }
            break;
		case EStageNo.StageR002:
			StageName = "ActStgR02";
			if (ServerComWork.UserPrefs.IsLowMemory()) {
                StageName += "_t";
            }
			break;
        case EStageNo.StageR003:
            StageName = "ActStgR03";
            if (ServerComWork.UserPrefs.IsLowMemory()) {
                StageName += "_t";
            }
			break;
        case EStageNo.StageEvent01:
            StageName = "ActStgGOT01";
            if (ServerComWork.UserPrefs.IsLowMemory()) {
                StageName += "_t";
            }
			break;
        case EStageNo.StageEvent02:
            StageName = "ActStgGOT02";
            if (ServerComWork.UserPrefs.IsLowMemory()) {
                StageName += "_t";
            }
			break;
        case EStageNo.StageEvent03:
            StageName = "ActStgGOT03";
            if (ServerComWork.UserPrefs.IsLowMemory()) {
                StageName += "_t";
            }
			break;

        }
    }

    /// <summary>
    /// The stage getters pass straight through to the GetDungeon* methods below, which return 0 for
    /// every stage.
    /// </summary>
    public int GetStageDifficultyLevel(EStageNo eNo) {
		return GetDungeonDifficulty(eNo);
	}

    public int GetStageNeedLevel(EStageNo eNo) {
        return GetDungeonNeedLevel(eNo);
    }

    public int GetStageTowerLevel(EStageNo eNo) {
        return GetDungeonTowerLevel(eNo);
    }
    
	/// <summary>
	/// Any value outside the listed cases maps to WARRI_01 through the shared default label.
	/// </summary>
	public ACT_PL_JOB CharNoToActPlJob(ECharNo eCharNo) {
		ACT_PL_JOB ret;
		
		switch(eCharNo) {
		case ECharNo.WARRI:
		default:
			ret = ACT_PL_JOB.WARRI_01;
			break;
		case ECharNo.HEALR:
			ret = ACT_PL_JOB.HEALR_01;

			break;
		case ECharNo.MAGIC:
			ret = ACT_PL_JOB.MAGIC_01;
			break;
		case ECharNo.HEAVW:
			ret = ACT_PL_JOB.HEAVW_01;
			break;
		case ECharNo.NINJA:
			ret = ACT_PL_JOB.NINJA_01;
			break;
		}
		return ret;
	}
    
    /// <summary>
    /// Takes a CharaWork.BASEJOB value as int; unknown jobs map to WARRI.
    /// </summary>
    public ECharNo JobToECharNo(int job) {
        if(m_JobToECharNo.ContainsKey(job) == true) {
            return m_JobToECharNo[job];
        }
        return ECharNo.WARRI;
    }

    /// <summary>
    /// Same result as chaining ActPlJobToJob and JobToECharNo for the five jobs, but any unlisted
    /// job falls to WARRI through the switch default.
    /// </summary>
    public ECharNo ActPlJobToCharNo(ACT_PL_JOB pl_job) {
		ECharNo ret;
		
		switch(pl_job) {
		case ACT_PL_JOB.HEALR_01:
			ret = ECharNo.HEALR;

			break;
		case ACT_PL_JOB.MAGIC_01:
			ret = ECharNo.MAGIC;
			break;
		case ACT_PL_JOB.HEAVW_01:
			ret = ECharNo.HEAVW;
			break;
		case ACT_PL_JOB.NINJA_01:
			ret = ECharNo.NINJA;
			break;

        case ACT_PL_JOB.WARRI_01:
		default:
			ret = ECharNo.WARRI;
			break;
		}
		return ret;
        
    }

    /// <summary>
    /// Unlisted ACT_PL_JOB values come back as the WARRIOR job code.
    /// </summary>
    public int ActPlJobToJob(ACT_PL_JOB pl_job) {
        if(m_ActPlJobToJob.ContainsKey(pl_job) == true) {
            return m_ActPlJobToJob[pl_job];
        }
        return (int)CharaWork.BASEJOB.WARRIOR;
    }
    
    /// <summary>
    /// Returns the fixed label for each character; values outside the enum fall to "WARRIOR".
    /// </summary>
    public string ECharNoToName(ECharNo eCharNo) {
		string ret;
		
		switch(eCharNo) {
		case ECharNo.WARRI:
		default:
			ret = "WARRIOR";
			break;
		case ECharNo.HEALR:
			ret = "HEALER";

			break;
		case ECharNo.MAGIC:
			ret = "MAGIC";
			break;
		case ECharNo.NINJA:
			ret = "NINJA";
			break;
		case ECharNo.HEAVW:
			ret = "HEAVW";
			break;
		}
		return ret;
	}

	public bool isDungeonJoin(EStageNo eStageNo){
        return false;
	}

	public int GetDungeonStatus(EStageNo eStageNo){
        return 0;
	}

	public int GetDungeonDifficulty(EStageNo eStageNo){
        return 0;
	}

	public int GetDungeonNeedLevel(EStageNo eStageNo){
        return 0;
    }

    public int GetDungeonTowerLevel(EStageNo eStageNo){
        return 0;
    }
    public int GetDungeonTicket(EStageNo eStageNo){
        return 0;
}

    public bool isDungeonIcon(EIconNo eIcon) {
        return false;
    }

    /// <summary>
    /// Returns true and replaces ActUIGlobal's list when the freshly built list differs from it;
    /// returns false and leaves the global list unchanged when the two match.
    /// </summary>
    public bool CheckDungeonIconList(){
        List<EIconNo>  iconList = new List<EIconNo>();
        foreach(EIconNo icon in m_DungeonIconidx){
            // DIconAll is added without asking isDungeonIcon, so the built list is never empty;
            // while isDungeonIcon returns false it is exactly [DIconAll].
            if(icon == EIconNo.DIconAll){
                iconList.Add(icon);
                continue;
            }
            if(isDungeonIcon(icon) == false){
                continue;
            }
            iconList.Add(icon);
        }
        bool retFlag = false;
        // A different count already means a change; the element loop runs only when counts match,
        // so order differences count as changes too.
        if(iconList.Count != ActUIGlobal.GetInstance().m_eDungeonIconList.Count){
            retFlag = true;
        } else {
            for(int i = 0 ; i < iconList.Count; i++){
                if(iconList[i] != ActUIGlobal.GetInstance().m_eDungeonIconList[i]){
                    retFlag = true;
                    break;
                }
            }
        }
        // The new list object itself is assigned to the global field.
        if(retFlag == true){
            ActUIGlobal.GetInstance().m_eDungeonIconList = iconList;
        }
        return retFlag;
    }
}
