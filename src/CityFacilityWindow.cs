/*
 * Builds the facility window for a selected tile on top of the base class. The base class sets the
 * upgrade target, costs and button states first; SetData then draws the text rows from the top
 * down while keeping a running height. That height places the resource icons and the button block
 * and sizes the window, and the whole layout is then shifted so the window hangs below the close
 * button. Update refreshes the countdown text every frame until SetData drops the timer reference.
 * PushDetail opens a detail prefab for the same tile data.
 */
using UnityEngine;

// 拠点設置画面.
public class CityFacilityWindow : CityFacilityWindowBase
{
  //-----------------------------------------------
  // @breaf 画面配置パラメータ.
  private const float SYSTEM_FONT_START_Y = 20f; // 建物名の要素配置Ｙ座標.
  private const float NEXT_TO_CONTENTS_HEIGHT = 30f; // コンテンツ間の高さ.
  private const float NEXT_TO_BUTTONS_HEIGHT = 50f; // コンテンフとボタン間の高さ.
  private const float BETWEEN_CONTENTS_HEIGHT = 25f; // コンテンツ行間.
  private const float BETWEEN_RESOURCES_HEIGHT = 30f;	// 資源行間.
  /// <summary>
  /// Added once for each button still present after SetData has removed the unused ones, so the
  /// window grows by one row per button.
  /// </summary>
  private const float BETWEEN_BUTTONS_HEIGHT = 60f; // ボタン最終位置Ｙ座標.
  private const float WINDOW_LAST_BLANK  = 32f;  // ウィンドウ下余白.

  //-----------------------------------------------
	public SimpleSpriteSystemFont	m_TextArea;
	public NinePartsWindow			m_Window;
	public SpriteText				m_CountDownTimer;
	public GameObject				m_Icons;
	public GameObject				m_Buttons;
	public GameObject				m_CloseButton;


  //-----------------------------------------------
  // カウントダウンタイマー更新.
  protected override void Update()
  {
    UpdateTimer();
  }

  //-----------------------------------------------
  // カウントダウンタイマー更新.
  private void UpdateTimer()
  {
    // SetData sets this reference to null when no timer is shown, so from then on Update does
    // nothing here.
    if(m_CountDownTimer == null)
    {
      return;
    }
    
    // タッチ不可能.
    if(m_Data.m_TouchEnableTime == -1)
    {
      m_CountDownTimer.Text = "-";
    }
    else
    {
      // Converts the seconds left until the touch-enable time into display text again on every
      // frame.
      m_CountDownTimer.Text = ServerWebAccessMain.GetStringFromSecond(ServerWebAccessMain.GetSecondsRemaining(m_Data.m_TouchEnableTime));
    }
  }

  //-----------------------------------------------
  // 設置画面パラメータ設定.
	public override void SetData( CityFacility.Data item )
	{
    // 画面.
    m_ScreenKind = SCREEN_KIND.FACILITY_WINDOW;

    // 基本データ保存.
    base.SetData(item);

    // 破壊権限判定.
    bool is_breakable_disable = false;
    bool is_base_tile_disable = false;
    // Base-category tiles and tiles outside the open city area get neither upgrade info nor a
    // level-up button. Digging tiles only lose the resource rows and still show the build time and
    // the button.
    if(item.m_TileType.category == (int)AppDef.TILE_CATEGORY.BASE
        || !CityAreaEx.IsOpen(item.m_Position[0], item.m_Position[1]))
    {
      // 土地/拠点.
      // 砦の主塔.
      is_breakable_disable = true;
      is_base_tile_disable = true;
    }
    else if(item.m_TileType.category == (int)AppDef.TILE_CATEGORY.DIGGING)
    {
      // 採掘施設、
      is_base_tile_disable = true;
    }


    // テキストの描画.
	  m_TextArea.InitializeTextSettings();

    // 表示開始.
	  m_TextArea.BeginDraw();

	  // Downward offset from the top of the text area; each row adds its gap before it is drawn,
	  // and the final value sets the window height.
	  float now_height = SYSTEM_FONT_START_Y;
    // 建物名.
    m_TextArea.AddText(
      new Vector2(m_TextArea.m_TextAreaSize.x * 0.5f, now_height),
      m_TileType.name,
      AppDef.COLOR_WHITE,
      FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE
    );

    // 建物データ.
    string t_level;
    if(AppGlobal.IsDisplayLevel(m_TileType))
    {
      // Lv表示施設.
      t_level = MLTable.GetString(1239).Replace("[Lv_01]",item.m_Level.ToString() );
      // The next-level suffix appears only for upgradable tiles whose target differs from the
      // current level. A target of -1 means there is no further level, so lev_max is shown
      // instead. Example: level 3 with one queued build gives a target of 5, and 5 is appended.
      if(!is_breakable_disable && item.m_Level != m_LevelUpLevel)
      {
        if(item.m_TileType.rebuild_after_tile != 0 || item.m_Level != item.m_TileType.lev_max)
        {
          // 強化可.
          int lev = (m_LevelUpLevel == -1) ? item.m_TileType.lev_max : m_LevelUpLevel;
          t_level += MLTable.GetString(1254) + lev.ToString();
        }
      }
    }
    else
    {
      t_level = "-";
    }
    now_height += BETWEEN_CONTENTS_HEIGHT;
    m_TextArea.AddText( 
      new Vector2(m_TextArea.m_TextAreaSize.x * 0.5f, now_height),
      t_level,
      AppDef.COLOR_WHITE,
      FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE
    );

    bool is_display_timer = false;
    // The timer row is drawn only for touchable tiles whose id is in the list below.
    if(item.m_TileType.is_touch != 0)
    {
      // カウントダウンタイマー表示.
      switch((AppDef.TILE_ID)item.m_Id)
      {
        case AppDef.TILE_ID.CAMP:
        case AppDef.TILE_ID.BOWGUN:
        case AppDef.TILE_ID.BOWGUN_2:
        case AppDef.TILE_ID.SWORD:
        case AppDef.TILE_ID.SWORD_2:
        case AppDef.TILE_ID.WOOD_DIGGING:
        case AppDef.TILE_ID.STORN_DIGGING:
        case AppDef.TILE_ID.IRON_DIGGING:
          // A tile that can never be used again falls out of the switch without a timer row, so it
          // is hidden below.
          if(m_Data.m_TouchEnableTime == long.MaxValue)
          {
            // 一生使用不可.
            break; 
          }

          now_height += BETWEEN_RESOURCES_HEIGHT;
          // The label is right-aligned on the centre line. The timer object is then moved to the
          // same row by converting the running height into local y.
          m_TextArea.AddText( 
            new Vector2(m_TextArea.m_TextAreaSize.x * 0.5f, now_height),
            MLTable.GetString(1251),
            AppDef.COLOR_WHITE,
            FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE
          );

          // 位置.
          m_CountDownTimer.transform.localPosition = new Vector3(
            36f-24.0f,									  // 左端+36px.
            m_TextArea.gameObject.transform.localPosition.y + m_TextArea.m_TextAreaSize.y * 0.5f - now_height,	// 拡張データ最上部位置.
            -0.1f										              // 前面.
          );

          // 値更新.
          UpdateTimer();

          // 編集中状態.
          is_display_timer = true;
          break;

      }
    }

    if(!is_display_timer)
    {
      // 不要.
      m_CountDownTimer.Hide(true);
      // Hidden and set to null so UpdateTimer stops writing to it.
      m_CountDownTimer = null;
    }




    if(!is_base_tile_disable)
    {
      // アイコン移動.
      now_height += BETWEEN_RESOURCES_HEIGHT;
      Vector3 pos = m_Icons.transform.localPosition;
      // Local y is the top edge of the text area (centre y plus half its height) minus the running
      // height. Example: area y 0, height 200, offset 105 gives a y of -5.
      pos.y = m_TextArea.gameObject.transform.localPosition.y + m_TextArea.m_TextAreaSize.y * 0.5f - now_height;
      m_Icons.transform.localPosition = pos;

	    m_TextArea.AddText( 
		      new Vector2(192, now_height),
		      (m_LevelUpWood).ToString(),
		      (AppGlobal.wood.ValueNow < m_LevelUpWood) ? AppDef.COLOR_RED : AppDef.COLOR_WHITE,
		      FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE
	    );

      now_height += BETWEEN_RESOURCES_HEIGHT;
	    m_TextArea.AddText( 
		      new Vector2(192, now_height),
		      (m_LevelUpStone).ToString(),
		      (AppGlobal.stone.ValueNow < m_LevelUpStone) ? AppDef.COLOR_RED : AppDef.COLOR_WHITE,
		      FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE
	    );

      now_height += BETWEEN_RESOURCES_HEIGHT;
	    m_TextArea.AddText( 
		      new Vector2(192, now_height),
		      (m_LevelUpIron).ToString(),
		      (AppGlobal.iron.ValueNow < m_LevelUpIron) ? AppDef.COLOR_RED : AppDef.COLOR_WHITE,
		      FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE
	    );
    }
    else
    {
      // 不要.
      Destroy(m_Icons);
    }

    if(!is_breakable_disable)
    {
      // 建設時間.
      now_height += BETWEEN_RESOURCES_HEIGHT;
      // Label 1252 is used for removable tiles and 1250 otherwise, followed by the formatted
      // level-up time.
      m_TextArea.AddText( 
          new Vector2(m_TextArea.m_TextAreaSize.x * 0.5f, now_height),
          MLTable.GetString((ushort)(m_TileType.is_leave != 0 ? 1252 : 1250)) + "   " + ServerWebAccessMain.GetStringFromSecond(m_LevelUpTime),
		      AppDef.COLOR_WHITE,
          FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE
      );
    }

    m_TextArea.EndDraw();


    //-------------------------------------------
    // ボタン.
    //-------------------------------------------
    now_height += NEXT_TO_BUTTONS_HEIGHT;
    Vector3 buttons_pos = m_Buttons.transform.localPosition;
    // Places the button block NEXT_TO_BUTTONS_HEIGHT below the last text row.
    buttons_pos.y = m_TextArea.gameObject.transform.localPosition.y + m_TextArea.m_TextAreaSize.y * 0.5f - now_height;
    m_Buttons.transform.localPosition = buttons_pos;

    // Without a level-up button, every later button moves into the slot of the one before it. The
    // loop runs from the highest index down, so each position is read before it is overwritten.
    if(is_breakable_disable)
    {
      // 強化ボタンは不要.
      for(int loop = (int)BUTTON_TYPE.OTHER2;loop > 0;loop--)
      {
        if(m_Button[loop] == null || m_Button[loop].gameObject == null)
        {
          continue;
        }

        // 位置移動.
        m_Button[loop].gameObject.transform.localPosition = m_Button[loop - 1].gameObject.transform.localPosition;
      }

      // ここはボタンがなくなったのでボタンUIは削除.
      Destroy(m_Button[(int)BUTTON_TYPE.LEVEL_UP].gameObject);
      // The slot is set to null so the counting loop below skips it.
      m_Button[(int)BUTTON_TYPE.LEVEL_UP] = null;
    }

    // ボタン数分検索.
    for(int loop = 0;loop < (int)BUTTON_TYPE.MAX;loop++)
    {
      // Counts the surviving buttons. Example: with only level-up and detail left, 120 is added to
      // the height.
      if(m_Button[loop] == null || m_Button[loop].gameObject == null)
      {
        continue;
      }

      // 行を進める.
      now_height += BETWEEN_BUTTONS_HEIGHT;
    }

    // ウィンドウの高さ.
    m_Window.m_WindowSize.y = now_height + WINDOW_LAST_BLANK;
    // ウィンドウ更新.
    m_Window.CreateWindow();

    //-------------------------------------------
    // 各UIの位置補正.
    //-------------------------------------------
    // 閉じるボタンを起点に.
    //  下端(Y座標のマイナス方向の値)
    //  + ウィンドウサイズ(下方向のサイズ).
    float new_pos_y = m_CloseButton.transform.localPosition.y - m_Window.Size.y * 0.5f;
    // Moves the window so its top edge lines up with the close button: y is the close button's y
    // minus half the window height.
    Vector3 pos_size = m_Window.transform.localPosition;
    pos_size.y = new_pos_y;
    m_Window.transform.localPosition = pos_size;

    // Shifts every direct child by -new_pos_y. Example: close button at 100 and window height 400
    // give -100, so a window that is a direct child ends at 0 and the close button moves to 200.
    foreach(Transform val in transform)
    {
      val.localPosition = new Vector3(
                          val.localPosition.x,
                          val.localPosition.y - new_pos_y,
                          val.localPosition.z);
    }
	}
	
  //--------------------------------
  // 詳細画面Open.
  public void PushDetail()
  {
    // 親からはずれているときは遷移しない(押せないようにしている).
    if( transform.parent != null )
    {
      // The back key stops closing this window while the detail screen is open.
      UnregisterBackKeyDlgt();

      if(m_SimUI)
      {
        // 閉じる操作不可.
        m_SimUI.SetInvalidInputSecondAll(-1f,false);
      }

      GameObject Obj = Instantiate(ResourceManager.Load("SIM/City/Prefabs/FacilityDetail")) as GameObject;
      // Inside a city, the detail screen is registered as the city's sub-mode and parented to it.
      // Otherwise it is appended to the scene root.
      if(m_City != null)
      {
        // 拠点.
        m_City.SetSubMode(City.EXEC_SUB_MODE.ESM_FACILITY_DETAIL_WINDOW, Obj);
        Obj.transform.parent = m_City.transform;
      }
      else
      {
        // 探索拠点/フィールドマップ.
        SceneManager.AppendSceneRoot(Obj);
      }
      Obj.GetComponent<CityFacilityDetail>().SetBuildTIle(m_Data);
    }
  }
}
