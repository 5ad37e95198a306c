/*
 * Base class for the facility window. Awake pushes PushClose onto the QuitManager back-key stack,
 * and OnDestroy removes it again. Start finds City or FieldMapDetail on the parent and the SimUI
 * in the scene. SetData works out the upgrade target id and level, the costs, and the text, target
 * method and enabled state of each button. It destroys unused buttons and sets their array slots
 * to null so a derived layout can count the rest. The Push methods are button targets reached by
 * name through methodToInvoke. Most of them drop the back-key handler, then open a prefab or start
 * a CityFacility action.
 */
using UnityEngine;

//--------------------------------
// @breaf 拠点設置基底クラス.
public class CityFacilityWindowBase : MonoBehaviour
{
  //-----------------------------------------------
  // @breaf ENUM.
  //-----------------------------------------------
  // @breaf ボタンId定義.
  public enum BUTTON_TYPE : byte
  {
    LEVEL_UP = 0,	// 強化.
    DETAIL,		  // 詳細.
    OTHER,				// その他.
    OTHER2,				// その他２.
    /// <summary>
    /// Used as the button count in loops; m_Button is indexed by these values.
    /// </summary>
    MAX,				  // ボタン最大数.

    /// <summary>
    /// BREAK is another name for index 1 and shares it with DETAIL.
    /// </summary>
    BREAK = DETAIL,
  };

  //  画面種類.
  public enum SCREEN_KIND : byte
  {
    FACILITY_WINDOW=0,		  // 施設ウィンドウ.
    FACILITY_DETAIL,		    // 施設詳細画面.
  };


  //-----------------------------------------------
  // @brief プロパティ.
  public　UIButton[]            m_Button;			// ボタン.
  /// <summary>
  /// SetData greys it out when level-up is disabled; DisplayCpIcon shows or hides it by scale.
  /// </summary>
  public PackedSprite           m_CP;           // コマンドポイント表示


  //-----------------------------------------------
  // @brief Private/Protected.
  // 建物情報.
  protected CityFacility.Data m_Data;
  // 拠点.
  protected City m_City;
  // マップ.
  protected FieldMapDetail m_FieldMapDetail;
  // 建物関連.
  protected CityFacility m_CityFacility;
  // シミュレータUI.
  protected SimUI m_SimUI;
  // 強化レベル.
  protected int m_LevelUpLevel;
  // 強化資源[木材].
  protected int m_LevelUpWood;
  // 強化資源[石材].
  protected int m_LevelUpStone;
  // 強化資源[鉄材].
  protected int m_LevelUpIron;
  // 強化時間.
  protected int m_LevelUpTime;
  // タイプ.
  protected CityTileDataBase.Type m_TileType;
  // 画面の種類.
  protected SCREEN_KIND m_ScreenKind;
  // 戻るボタンDelegate登録済.
  protected bool m_RegisterdBackKey;
  // Level up TileId
  protected int m_LevelUpId = -1;

  //-----------------------------------------------
  // 建設施設情報.
  public CityFacility.Data DisplayData { get { return m_Data; } }

  //-----------------------------------------------
  // 戻るボタンDelegate登録.
  private void RegisterBackKeyDlgt()
  {
    // The flag makes registering and unregistering idempotent, so the Push methods and OnDestroy
    // can all unregister without popping the stack twice.
    if(m_RegisterdBackKey)
    {
      // Already registered.
      return;
    }
    m_RegisterdBackKey = true;

    // A new back-key level is pushed before the handler is registered; unregistering undoes this
    // in reverse order.
    QuitManager.PushBackDelegate();
    QuitManager.RegisterBackDelegate(PushClose);
  }

  //-----------------------------------------------
  // 戻るボタンDelegate解除.
  protected void UnregisterBackKeyDlgt()
  {
    if(!m_RegisterdBackKey)
    {
      // Already unregistered.
      return;
    }
    m_RegisterdBackKey = false;

    QuitManager.UnregisterBackDelegate(PushClose);
    QuitManager.PopBackDelegate();
  }

	//----------------------------------------------
  // 有効化.
  private void Awake()
  {
    RegisterBackKeyDlgt();
  }

	//----------------------------------------------
  // 無効.
  private void OnDestroy()
  {
    UnregisterBackKeyDlgt();
  }

  //-----------------------------------------------
  // シミュレータ種類に依存するオブジェクト取得.
  protected virtual void Start()
  {
		//-----------------------------------------------
		// 各クラスのポインタを入手.
		//-----------------------------------------------
		m_City = transform.parent.gameObject.GetComponent<City>();
    // m_CityFacility is set only when the parent is a City; both lookups may leave their fields
    // null.
    if(m_City != null)
    {
	    m_CityFacility = m_City.gameObject.GetComponent<CityFacility>();
    }
		m_FieldMapDetail = transform.parent.gameObject.GetComponent<FieldMapDetail>();

    // シミュレータUI.
    m_SimUI = FindObjectOfType(typeof(SimUI)) as SimUI;
  }

  //-----------------------------------------------
  // カウントダウンタイマー更新.
  protected virtual void Update() {}

  //-----------------------------------------------
  // 設置画面パラメータ設定.
  public virtual void SetData( CityFacility.Data item )
  {
    // SetData can run right after instantiation, before Unity has called Start, so Start is called
    // here to fill in the references.
    if(m_City == null && m_FieldMapDetail == null)
    {
      // Awakeが呼ばれず、Startも必要(テストシーン).
      Start();
    }

    m_Data = item;
    m_TileType = AppGlobal.GetCityTileType((int)item.m_Id);

    // 強化允許可.
    bool is_levelup = true;

    // 拠点操作中判定.
    bool is_control_city = CityAreaEx.IsOpen(item.m_Position[0], item.m_Position[1]);

    // 作成中判定.
    bool is_make = (UIInfoTimeFacility.GetDestroyTask(item.m_Position[0], item.m_Position[1]) != null) ? true : false;

    // 作成中で未完成の施設はアクションが取れないように制限する.
    bool is_uncompleted_make_facility = ( item.m_Level == 0 && UIInfoTimeFacility.GetTaskBuildNumber(item.m_Position[0], item.m_Position[1]) == 0);

    // レベルアップ先ID.
    m_LevelUpId = item.m_Id;

    // レベルアップ先レベル.
    m_LevelUpLevel = item.m_Level + 1;

    // 工事数.
    int build_ct = UIInfoTimeFacility.GetTaskBuildNumber(item.m_Position[0],item.m_Position[1]);

    // 工期数分強化レベル足しこみ.
    m_LevelUpLevel += build_ct;


    // ボタンの設定.
    UIButton button;
    // Queued builds count toward the maximum. Example: lev_max 5 and level 4 with one queued build
    // gives 4 + 1 = 5, so this branch is taken.
    if(m_TileType.lev_max != 0 && (item.m_Level + build_ct == m_TileType.lev_max))
    {
      // 工期も含めた最大レベル.

      if( m_TileType.rebuild_after_tile != 0 )
      {
        // 強化先.
        button = m_Button[(int)BUTTON_TYPE.LEVEL_UP];
        button.Text = "BUTTON_REBUILD";
        button.methodToInvoke = "PushExBuild";

        // The rebuild target becomes the level-up target at level 1, and the button invokes
        // PushExBuild.
        m_LevelUpId = m_TileType.rebuild_after_tile;
        m_LevelUpLevel = 1;

        // 強化先判定.
        if(City.IsBuild(m_LevelUpId) == false)
        {
          // 強化先の必要施設レベルを満たしていないため、強化不可能.
          is_levelup = false;
          button.Text = "BUTTON_ACADEMY_LV_SHORTAGE";
        }

        // The maximum is reached only through queued builds, so the rebuild cannot start yet.
        if(item.m_Level != m_TileType.lev_max)
        {
          // 実は未工事.
          is_levelup = false;
          button.Text = "BUTTON_LEVELUP";
        }
      }
      else
      {
        // 強化先なし.
        m_LevelUpLevel = -1;
        // 強化先につなっがる情報の作成不可.
        button = m_Button[(int)BUTTON_TYPE.LEVEL_UP];
        button.Text = "BUTTON_LEVELUP";
        is_levelup = false;
      }
    }
    else if(m_LevelUpLevel <= m_TileType.lev_max)
    {
      // 強化可能.

      button = m_Button[(int)BUTTON_TYPE.LEVEL_UP];
      button.Text = "BUTTON_LEVELUP";
      if(!is_control_city)
      {
        // 拠点が占拠されている場合.
        is_levelup = false;
      }
    }
    else
    {
      // 最大.

      // 強化先なし.
      m_LevelUpLevel = -1;

      // 強化先につなっがる情報の作成不可.
      button = m_Button[(int)BUTTON_TYPE.LEVEL_UP];
      button.Text = "BUTTON_LEVELUP";
      is_levelup = false;
    }

    // 制作中はレベルアップできない
    if( is_make || is_uncompleted_make_facility )
    {
      is_levelup = false;
    }

    // 強化必要資材.
    if(m_LevelUpLevel != -1)
    {
      CityTileDataBase.Level level = AppGlobal.GetCityTileLevel(m_LevelUpId,m_LevelUpLevel);
      if(level != null)
      {
        m_LevelUpWood = level.wood;
        m_LevelUpStone = level.stone;
        m_LevelUpIron = level.iron;
        m_LevelUpTime = level.time;

        if(!(AppGlobal.IsBuildEnoughResources(m_LevelUpId,m_LevelUpLevel)))
        {
          // 資材不足.
          is_levelup = false;
        }
      }

    }
    // 建設可判定.
    City.BUILD_STATUS build_status = (m_City != null) ? m_City.GetBuildStatus(true,item) : City.BUILD_STATUS.OK;
    if(build_status == City.BUILD_STATUS.OK)
    {
      DisplayCpIcon(false,item.m_Id);
    }
    else
    {
      DisplayCpIcon(true,item.m_Id);

      // 資材不足.
      if(build_status == 0)
      {
        is_levelup = false;
      }
    }


    // 強化不能時.
    if(!is_levelup)
    {
      // Greys the CP icon along with the disabled level-up button.
      button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
      m_CP.SetColor(AppDef.COLOR_GRAY);
    }

    // 各施設によって変化.
    UIButton button2 = m_Button[(int)BUTTON_TYPE.OTHER];
    UIButton button3 = m_Button[(int)BUTTON_TYPE.OTHER2];
    // In every case OTHER2 is destroyed and its slot set to null; the default case also removes
    // OTHER. After this switch only LEVEL_UP, DETAIL and possibly OTHER remain.
    switch((AppDef.TILE_ID)item.m_Id)
    {
      // 兵舎.
      case AppDef.TILE_ID.BARRACKS:
      case AppDef.TILE_ID.BARRACKS_2:
        button2.Text = "BUTTON_EMPLOYMENT";
        button2.methodToInvoke = "PushEmployCommander";
        Destroy(button3.gameObject);
        m_Button[(int)BUTTON_TYPE.OTHER2] = null;
        break;

      case AppDef.TILE_ID.HEADQUARTERS:
      case AppDef.TILE_ID.FORT:
      case AppDef.TILE_ID.FORTRESS:
        button2.Text = "BUTTON_CONFINEMENT";
        button2.methodToInvoke = "PushCastleBesieged";
        Destroy(button3.gameObject);
        m_Button[(int)BUTTON_TYPE.OTHER2] = null;
        break;

      case AppDef.TILE_ID.TRADE:
        button2.Text = "BUTTON_TRADE";
        button2.methodToInvoke = "PushTrade";
        Destroy(button3.gameObject);
        m_Button[(int)BUTTON_TYPE.OTHER2] = null;
        break;

      // 総大将の荷物
      case AppDef.TILE_ID.RUINED_CASTLE:
        button2.Text = "BUTTON_RUINLIST";
        button2.methodToInvoke = "PushRuinList";
        Destroy(button3.gameObject);
        m_Button[(int)BUTTON_TYPE.OTHER2] = null;
        break;

      // 弩門
      case AppDef.TILE_ID.CATAPULT:
        button2.Text = "BUTTON_INTERCEPTION";
        button2.methodToInvoke = "PushBallista";
        Destroy(button3.gameObject);
        m_Button[(int)BUTTON_TYPE.OTHER2] = null;
        break;

      // 宿舎.
      case AppDef.TILE_ID.DORMITORY:
        button2.Text = "BUTTON_MANAGEMENT";
        button2.methodToInvoke = "PushVitalityHouse";
        Destroy(button3.gameObject);
        m_Button[(int)BUTTON_TYPE.OTHER2] = null;
        break;

      // 集会所.
      case AppDef.TILE_ID.PARTIE:
        button2.Text = "BUTTON_SUPPORT_RANK";
        button2.methodToInvoke = "PushGuildhall";
        Destroy(button3.gameObject);
        m_Button[(int)BUTTON_TYPE.OTHER2] = null;
        break;

      // ここまで.
      default:
        Destroy(button2.gameObject);
        m_Button[(int)BUTTON_TYPE.OTHER] = null;
        Destroy(button3.gameObject);
        m_Button[(int)BUTTON_TYPE.OTHER2] = null;
        break;
    }


    // 開拓地の場合は、拠点地以外のボタンを無効化する
    if( ! is_control_city 
        || ( AppGlobal.GetCityRebuildBeforeTileType(m_LevelUpId) == null && item.m_Level == 0 ) )
    {
      if(button2 != null)
      {
        button2.SetControlState(UIButton.CONTROL_STATE.DISABLED);
      }
      if(button3 != null)
      {
        button3.SetControlState(UIButton.CONTROL_STATE.DISABLED);
      }
    }


    // 削除ボタン.
    if(m_TileType.is_leave != 0)
    {
      button.Text = "BUTTON_REMOVE";
      // The remove button stays enabled only when level-up was allowed and the target level is 2,
      // that is level 1 with no queued builds. Otherwise it is already disabled above or is
      // disabled here.
      if(is_levelup == true && m_LevelUpLevel != 2 )
      {
        // 必要施設なしで破壊不可.
        button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
      }
      button.methodToInvoke = "PushDestroy";

      // チュートリアル判定.
      if(m_City != null && m_City.TutorialMode == 1
         && m_City.TutorialValue == item.m_Id)
      {
        // The tutorial arrow is parented to the remove button, so it is destroyed along with the
        // window.
        GameObject Obj = Instantiate(ResourceManager.Load("SIM/UI/TutorialArrow")) as GameObject;
        Obj.transform.parent = button.transform;
        Obj.transform.localPosition = new Vector3(0,14,-0.1f);
      }
    }


    //--------------------------------------
    // 施設の状態毎に
    //
    switch( item.m_Status )
    {
      // Any status other than the three listed below disables every remaining button that is still
      // in the normal state.
      default:
        // 材料不足などで建設が止まっている施設.
        if( button  != null && button.controlState == UIButton.CONTROL_STATE.NORMAL )
        {
          button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }
        if( button2 != null && button2.controlState == UIButton.CONTROL_STATE.NORMAL )
        {
          button2.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }
        if( button3 != null && button3.controlState == UIButton.CONTROL_STATE.NORMAL )
        {
          button3.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }
        break;

      // 通常ステータスの場合は何もしない.
      case CityFacility.STATUS.STATUS_NORMAL:
      case CityFacility.STATUS.STATUS_LEVEL_UP:
      case CityFacility.STATUS.STATUS_EX_BUILD:
        break;
    }
	}

  public void DisplayCpIcon(bool disp=true, int tile_id = 0)
	{
    // Hidden by scaling to zero rather than deactivating; the BASE tile never shows the icon.
    m_CP.transform.localScale = (disp && tile_id!=(int)AppDef.TILE_ID.BASE) ? Vector3.one : Vector3.zero;
	}

  //-----------------------------------------------
  // ボタンコマンド
  //-----------------------------------------------

  // 建設確認.
  public void PushBuild()
  {
    UnregisterBackKeyDlgt();
    // Found by object name; nothing happens when no such object exists.
    GameObject Obj = GameObject.Find("CityBuild");
    if(Obj)
    {
      Obj.GetComponent<CityBuild>().Build(m_TileType.name);
    }
  }

  // 強化.
  public void PushLevelUp()
  {
    LevelUpFacility( 0 );
  }

  public void PushExBuild()
  {
    LevelUpFacility( 1 );
  }

  private void LevelUpFacility( int ex_build = 0 )
  {
    if(m_CityFacility != null)
		{
			// m_CityFacility is only ever set from m_City, so this check also guarantees m_City.
			// The CP flag is 1 only when the status is OK_USE_CP.
			int cp = m_City.GetBuildStatus(true,m_Data) == City.BUILD_STATUS.OK_USE_CP ? 1 : 0;
      m_CityFacility.StartLevelUp(m_Data,cp,ex_build);
		}
  }

  // 削除.
  public void PushDestroy()
  {
    if(m_CityFacility != null)
		{
      UnregisterBackKeyDlgt();

			int cp = m_City.GetBuildStatus(true,m_Data) == City.BUILD_STATUS.OK_USE_CP ? 1 : 0;
      m_CityFacility.StartRemove(m_Data,cp);
		}
  }

  // 将達雇用.
  public void PushEmployCommander()
  {
    UnregisterBackKeyDlgt();
    m_City.FrameUI.Common.PushCommanderEmployButton();
  }

  // 文官雇用.
  public void PushEmployExecutive()
  {
    UnregisterBackKeyDlgt();
    m_City.FrameUI.Common.PushExecutiveEmployButton();
  }

  // 城兵囲い.
  public void PushCastleBesieged()
  {
    if(m_CityFacility != null)
		{
      UnregisterBackKeyDlgt();

      GameObject Obj = Instantiate(ResourceManager.Load("SIM/City/Prefabs/CastleBesiegedWindow")) as GameObject;
      SceneManager.AppendSceneRoot(Obj);
    }
  }

  // 交易.
  public void PushTrade()
  {
    if(m_CityFacility != null)
		{
      UnregisterBackKeyDlgt();

      GameObject Obj = Instantiate(ResourceManager.Load("SIM/City/Prefabs/TradeWindow")) as GameObject;
      SceneManager.AppendSceneRoot(Obj);
    }
  }

  // 弩兵.
  public void PushBallista()
  {
    if(m_CityFacility != null)
    {
      UnregisterBackKeyDlgt();

      GameObject Obj = Instantiate(ResourceManager.Load("SIM/City/Prefabs/BallistaWindow")) as GameObject;
      SceneManager.AppendSceneRoot(Obj);
      // The window is appended first and then given the tile data.
      Obj.GetComponent<BallistaApplicationScript>().OpenWindow(m_Data);
    }
  }
  
  // 体力宿舎.
  public void PushVitalityHouse()
  {
    if(m_CityFacility != null)
    {
      UnregisterBackKeyDlgt();

      GameObject Obj = Instantiate(ResourceManager.Load("SIM/City/Prefabs/CityVitalityHouseWindow")) as GameObject;
      SceneManager.AppendSceneRoot(Obj);
      Obj.GetComponent<CityVitalityHouse>().Facility = m_Data;
    }
  }

  // 集会所.
  public void PushGuildhall()
  {
    if(m_CityFacility != null)
    {
      UnregisterBackKeyDlgt();

      GameObject Obj = Instantiate(ResourceManager.Load("SIM/City/Prefabs/CityGuildhallWindow")) as GameObject;
      SceneManager.AppendSceneRoot(Obj);
    }
  }

  // 遺留品.
  public void PushRuinList()
  {
    if (m_City != null)
    {
      UnregisterBackKeyDlgt();
      m_City.FrameUI.Common.PushRuinButton();
    }
  }

  // 解体.
  protected virtual void OnStartBreakWindow(){}
  protected virtual void OnEndBreakWindow(){}
  public void PushBreak()
  {
    OnStartBreakWindow();

    CityTileDataBase.Type type = AppGlobal.GetCityTileType((int)m_Data.m_Id);
    // 主城判定
    string str = MLTable.GetString((ushort)(m_Data.m_Id == (int)AppDef.TILE_ID.BASE ? 56 : 55));
    str = str.Replace("[SHISETSU_01]",type.name);
    str = str.Replace("[VALUE_01]",(1).ToString());

    m_City.FrameUI.m_SimWindow.Open(str,GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL,false);
    // The OK and Cancel buttons are routed by method name to the private handlers below. Both
    // handlers close the dialog and call OnEndBreakWindow, so the start and end hooks always come
    // in pairs.
    m_City.FrameUI.m_SimWindow.SetOkButtonMethodToInvoke(this,"PushTileDestroyOk");
    m_City.FrameUI.m_SimWindow.SetCancelButtonMethodToInvoke(this,"PushTileDestroyCancel");
  }

  private void PushTileDestroyOk()
  {
	// The destroy starts only inside a city; the dialog closes either way.
	if(m_CityFacility != null)
	{
      m_CityFacility.StartDestroy(m_Data);
	}

    m_City.FrameUI.m_SimWindow.Close();
    OnEndBreakWindow();
  }
  private void PushTileDestroyCancel()
  {
    m_City.FrameUI.m_SimWindow.Close();
    OnEndBreakWindow();
  }

  // 閉じる.
  public void PushClose()
  {
    UnregisterBackKeyDlgt();
    // Inside a city the window is not destroyed here. The sub-mode is reset only while the window
    // still has a parent, and the CityBuild position is reset during facility selection. Only the
    // field-map branch calls Close.
    if(m_City != null)
    {
      // 拠点.
      if(transform.parent != null)
      {
        m_City.SetSubMode(City.EXEC_SUB_MODE.ESM_NORMAL,null);
      }
      if(m_City.Mode == City.EXEC_MODE.EM_SELECT_FACILITY)
      {
        m_City.GetComponentInChildren<CityBuild>().transform.position = Vector3.zero;
        // 施設設置中.
      }
    }
    else if(m_FieldMapDetail != null)
    {
      CityBuild build = m_FieldMapDetail.GetComponentInChildren<CityBuild>();
      if(build)
      {
        build.transform.position = Vector3.zero;
      }
      
      Close();
    }
  }

  // 施設ダイアログを破棄する.
  public void Close()
  {
    // Destroying the object triggers OnDestroy, which releases the back-key handler if it is still
    // registered.
    Destroy(gameObject);
  }
}
