/*
 * Shows a detail window for a city facility or a field-map fortress tile. A setup method must run
 * first: SetBuildTIle, SetNewBuildTile or SetDisplayTile sets the display mode, buttons and
 * m_FacilitySet, and re-enables the component. Update then runs a step machine. It sends a
 * tile-detail request, waits for TileDetail_dlgt to clear m_NetAccess, fills the text sprites once
 * the window exists, and then keeps refreshing any demolition countdown. All text is queued
 * through SetText into the shared render manager and drawn in one RenderString call. Sections are
 * hidden by scaling their children to zero rather than deactivating them.
 */
using System;
using UnityEngine;
using System.Text;

//城施設の詳細ウインドウクラス
public class CityFacilityDetail : CityFacilityWindowBase
{
    /// <summary>
    /// Each of the three integer fields is padded to at least one, two and two digits, so 1, 5 and
    /// 9 become "1:05:09".
    /// </summary>
    private const string TIME_STRING_FORMAT = "{0:d1}:{1:d2}:{2:d2}";

    private const float EX_BUILD_DETAIL2_Y = -216;
    /// <summary>
    /// Height of one text row; GetRenderingV multiplies a row index by this value.
    /// </summary>
    private const float LINE_HEGIHT = 25f;

    /// <summary>
    /// SetBuildTIle chooses DETAIL or DETAIL_EX, SetNewBuildTile chooses NEW_BUILD, and
    /// SetDisplayTile chooses DETAIL_LEVEL.
    /// </summary>
    public enum DISPLAY_MODE : int
    {
        NEW_BUILD,
        DETAIL,                 //デフォルト状態
        DETAIL_EX,               //クリックしたアイコンと、アップグレードする建物を見せる状態
        DETAIL_LEVEL,                //他の町に表示する場合
        BREAK,                  //撤去
    }

    /// <summary>
    /// Update moves through these in order: SERVER_ACCESS, then SERVER_ACCESS_WAIT, then SET_DATA
    /// or ERROR, then DISPLAY. m_Step is never assigned before Update, so it starts at
    /// SERVER_ACCESS, the zero value.
    /// </summary>
    private enum STEP : int
    {
        SERVER_ACCESS,
        SERVER_ACCESS_WAIT,
        SET_DATA,
        DISPLAY,
        ERROR,
    }

    public GameObject m_Detail1Object;  //クリックしたアイコンのオブジェクト
    public GameObject m_Detail2Object;  //変更が必要なオブジェクト
    public GameObject m_ResourceObject; //リソースの情報
    public GameObject m_ConditionObject;    //主城Lvなどの条件
    public GameObject m_DestroyTimeObject;  //撤去時間
    public GameObject m_ButtonsObject;    //ボタンのオブジェクト

    public GenericWindow m_WindowObject;  //ウインドウオブジェクト
    public UIScrollList m_ScrollList;               // スクロールリストのコントローラ
    public UIListItemContainer m_ItemContainer;

    public ArrowSliderScript m_ArrowSlider;         // アローのスライダー
    public UIButton m_PictureButtonObjectD1;        //施設Lv1の写真ボタン
    public PackedSprite m_SizeSpriteObjectD1;   //施設Lv1の占有サイズの表示
    public UIButton m_PictureButtonObjectD2;        //施設Lv2の写真ボタン
    public PackedSprite m_SizeSpriteObjectD2;   //施設Lv2の占有サイズの表示

    public SystemFontRenderManager m_SystemFontRenderManager;

    public SimpleSpriteSystemFontUV m_TextTitleD1;  //施設Lv1の名前の文字表示
    public SimpleSpriteSystemFontUV m_TextExplainD1;    //施設Lv1の説明の文字表示
    public SimpleSpriteSystemFontUV m_TextLvD1; //施設Lv1のLVの文字表示
    public SimpleSpriteSystemFontUV m_TextTitleD2;      //施設Lv2の名前の文字表示
    public SimpleSpriteSystemFontUV m_TextExplainD2;    //施設Lv2の説明の文字表示
    public SimpleSpriteSystemFontUV m_TextLvD2;     //施設Lv2のLVの文字表示
    public SimpleSpriteSystemFontUV m_TextAvailablity1; //数値1
    public SimpleSpriteSystemFontUV m_TextAvailablity2; //数値2
    public SimpleSpriteSystemFontUV m_TextTime;     //時間
    public SimpleSpriteSystemFontUV m_TextBuildNum; //施設の建設数（システム画像毎）
    public SimpleSpriteSystemFontUV m_TextResourceWood; //木材
    public SimpleSpriteSystemFontUV m_TextResourceStone;    //石材
    public SimpleSpriteSystemFontUV m_TextResourceIron; //鉄
    public SimpleSpriteSystemFontUV m_TextConditionTItle;   //条件
    public SimpleSpriteSystemFontUV m_TextCondition;    //条件
    public SimpleSpriteSystemFontUV m_TextDestroyTimeTitle;     //撤去時間
    public SpriteText m_TextDestroyTime;    //撤去時間

    //コンポジット変数
    STEP m_Step;
    DISPLAY_MODE m_DisplayMode;
    /// <summary>
    /// Filled by TileDetail_dlgt; SET_DATA reads the server message lines from it.
    /// </summary>
    SimCityTileDetail.Response m_TileDetailResponse;
    /// <summary>
    /// Each request sets this to true and its callback clears it; SERVER_ACCESS_WAIT polls it every
    /// frame.
    /// </summary>
    bool m_NetAccess    = true;
    bool m_NetAccessError;
    /// <summary>
    /// Set only by the setup methods; Start disables the component while this is false.
    /// </summary>
    bool m_FacilitySet;

    /// <summary>
    /// Makes CancelInvalidInput act once, even though SET_DATA, ERROR and OnDestroy all call it.
    /// </summary>
    bool m_CancelInvalidInput;	//無効化解除処理が行われたかどうか

    /// <summary>
    /// World position applied to the window after the content is built in SET_DATA.
    /// </summary>
    private static Vector3 WINDOW_POSITION = new Vector3(0f, -24f, -3f);

    /// <summary>
    /// Disabling here stops Update from firing a server request before any tile is known. The setup
    /// methods set enabled back to true when they finish.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        if( !m_FacilitySet )
        {
            //セットアップされていなければ、CONTROLLを抜ける
            enabled = false;
            return;
        }
    }

    /// <summary>
    /// Turns a row index into a vertical UV offset, for example row 5 gives 125 and row 16 gives
    /// 400.
    /// </summary>
    private float GetRenderingV(float line)
    {
        return line*LINE_HEGIHT;
    }

    protected override void Update()
    {
        base.Update();
        //ステートによって処理を変更
        switch( m_Step )
        {
        // A facility that is not placed has no m_Data, so the coordinates stay at 0,0; only the
        // last request branch uses them.
        case STEP.SERVER_ACCESS:
            {
                //データが詳しくないと、ここでサーバーアクセスする
                int pos_x = 0;
                int pos_y = 0;
                if(m_Data != null)
                {
                    pos_x = m_Data.m_Position[0];
                    pos_y = m_Data.m_Position[1];
                }

                // The response arrives in TileDetail_dlgt, which the request is built with.
                SimIndicator.Start(true);

                ServerWebAccessMain.Wakeup();
                ServerWebRequest request;
                // The request kind depends on the mode. DETAIL_LEVEL asks by type and the
                // requested level, NEW_BUILD asks by type at level 0, and tile id 10000 asks at
                // level 1. Every other case asks by field and the tile coordinates of the placed
                // facility.
                if( m_DisplayMode == DISPLAY_MODE.DETAIL_LEVEL )
                {
                    //レベル指定
                    request    = SimCityTileDetail.callDelegate( isTerminator : true, dlgt : TileDetail_dlgt, tile_id : m_TileType.id, tile_level : m_LevelUpLevel );
                }
                else if( m_DisplayMode == DISPLAY_MODE.NEW_BUILD )
                {
                    request    = SimCityTileDetail.callDelegate( isTerminator : true, dlgt : TileDetail_dlgt, tile_id : m_TileType.id, tile_level : 0 );
                }
                else if (m_TileType.id == 10000)
                {
                    request    = SimCityTileDetail.callDelegate(isTerminator: true, dlgt: TileDetail_dlgt, tile_id : m_TileType.id, tile_level: 1);
                }
                else
                {
                    request    = SimCityTileDetail.callDelegate( isTerminator : true, dlgt : TileDetail_dlgt, field_id : AppGlobal.fieldID, tx : pos_x, ty : pos_y);
                }
                ServerWebAccessMain.Request( request );
                // Both flags are reset before waiting, so an error left over from an earlier
                // request does not send this one to ERROR.
                m_NetAccess = true;
                m_NetAccessError = false;
                
                m_Step = STEP.SERVER_ACCESS_WAIT;
            }
            break;
        case STEP.SERVER_ACCESS_WAIT:
            {
                // Stays in this step until the callback has run.
                if( m_NetAccess )
                {
                    break;
                }
                
                if(m_NetAccessError)
                {
                    m_Step = STEP.ERROR;
                }
                else
                {
                    m_Step = STEP.SET_DATA;
                }
            }
            break;
        case STEP.SET_DATA:
            {
                // The step is retried each frame until the window reports that it has been
                // created.
                if( !m_WindowObject.IsCreated )
                {
                    break;
                }
                
                CityTileDataBase.Type cur_type = m_TileType;
                // In DETAIL mode m_LevelUpId equals the current type id, so next_type is the same
                // type as cur_type.
                CityTileDataBase.Type next_type = AppGlobal.GetCityTileType(m_LevelUpId);

                
                CityTileDataBase.Level next_level = null;
                // Costs come only inside a city, only when an upgrade level has been set, and only
                // when the target type's is_leave is zero. Otherwise next_level stays null, and
                // the time and resource rows are left empty.
                if ( m_City != null && m_LevelUpLevel!=-1 && next_type.is_leave == 0 )
                {
                    next_level = AppGlobal.GetCityTileLevel(m_LevelUpId, m_LevelUpLevel);
                }
                
                if( cur_type != null )
                {
                    // Removes the previous content. Every SetText below only queues text, which is
                    // drawn at the RenderString call near the end.
                    m_SystemFontRenderManager.ClearStringList();
                    int level = -1;
                    string lv_text = string.Empty;

                    // In this mode the upper block shows the clicked facility at its placed level,
                    // and the lower block shows the upgrade target at m_LevelUpLevel.
                    if(m_DisplayMode == DISPLAY_MODE.DETAIL_EX )
                    {
                        lv_text = MLTable.GetString( ML.City.DETAIL001 ).Replace( "[Lv_01]", m_Data.m_Level.ToString() );
                        //直接情報はd1の方で出し、上書き情報はd2の方に出す
					    SetText( m_TextTitleD1,     cur_type.name,                              new Vector2( 0f, GetRenderingV( 0f ) ) );
					    SetText( m_TextLvD1,        lv_text,                                    new Vector2( 256f, GetRenderingV( 0f ) ) );
					    SetText( m_TextExplainD1,   cur_type.message.Replace( "<BR>", "\n" ),   new Vector2( 0f, GetRenderingV( 1f ) ) );
                        level = m_LevelUpLevel;                        
                    }
                    else if( m_DisplayMode == DISPLAY_MODE.DETAIL_LEVEL )
                    {
                        level = m_LevelUpLevel;                        
                    }
                    else if( m_DisplayMode != DISPLAY_MODE.NEW_BUILD )
                    {
					    // DETAIL shows the placed level. NEW_BUILD leaves level at -1, so its
					    // level text stays empty.
					    level = m_Data.m_Level;
                    }

                    // レベルを表示しないオブジェクトの判定
                    if ( AppGlobal.IsDisplayLevel( m_TileType ) == false)
                    {
                        level = -1;
                    }

                    // For level 3, the "[Lv_01]" token in the localized template becomes "3".
                    lv_text = ( level == -1 ) ? string.Empty : MLTable.GetString( ML.City.DETAIL001 ).Replace( "[Lv_01]", level.ToString() );
                    //大きい方で名称やLV、簡潔メッセージ、実績表示を行う
					SetText( m_TextTitleD2,     next_type.name,                             new Vector2( 0f, GetRenderingV( 5f ) ) );
					SetText( m_TextLvD2,        lv_text,                                    new Vector2( 256f, GetRenderingV( 5f ) ) );
					SetText( m_TextExplainD2,   next_type.message.Replace( "<BR>", "\n" ),  new Vector2( 0f, GetRenderingV( 6f ) ) );
					// Joins the two parts of each server message with three spaces.
					string msg = m_TileDetailResponse.m_TileDetail.msg1a + "   " + m_TileDetailResponse.m_TileDetail.msg1b;
					SetText( m_TextAvailablity1,msg,                                        new Vector2( 0f, GetRenderingV( 10f ) ) );
					msg = m_TileDetailResponse.m_TileDetail.msg2a + "   " + m_TileDetailResponse.m_TileDetail.msg2b;
					SetText( m_TextAvailablity2,msg,                                        new Vector2( 0f, GetRenderingV( 12f ) ) );

                    //コストは中心位置から変更内容を設定（最大レベル到達なら、Nullのため、次のelse）
                    if(next_level != null)
                    {
                        //動物園撤去工事時に補強工事とも表記されるようになったため、場合分けする
                        msg = MLTable.GetString( (m_TileType.is_leave != 0) ?  ML.City.DETAIL016 : ML.City.DETAIL015 );
				        // next_level.time is a number of seconds, formatted with
				        // TIME_STRING_FORMAT.
				        msg += "   " + ServerWebAccessMain.GetStringFromSecond( next_level.time, TIME_STRING_FORMAT );

                    }
                    else
                    {
                        //最大レベルならなし
                        msg = string.Empty;
                    }
                    // The demolition section is hidden first, and only the demolition branch below
                    // makes it visible again.
                    SetText( m_TextTime,        msg,                                        new Vector2( 0f, GetRenderingV( 14f ) ) );

					// 撤去時間表示
					SetScaleZero(m_DestroyTimeObject);
				
					// These branches exclude each other, and their order sets priority: a running
					// demolition comes first, then an unmet condition for an upgrade or a new
					// build, then the costs, then an empty cost block.
					if (m_City != null)
					{		
						if (m_DisplayMode != DISPLAY_MODE.NEW_BUILD && UIInfoTimeFacility.GetDestroyTask(m_Data.m_Position[0], m_Data.m_Position[1]) != null)
						{
							// The title keeps its existing text but has to be queued again,
							// because ClearStringList dropped it.
							SetText(m_TextDestroyTimeTitle,		m_TextDestroyTimeTitle.m_Text,	new Vector2(0f, GetRenderingV(15)));
					
							// 撤去時間のオブジェクトをアクティブに
							SetScale(m_DestroyTimeObject, Vector3.one);
                                            
							// それ以外の項目を非アクティブに
							SetScaleZero(m_ResourceObject);
							SetScaleZero(m_ConditionObject);
						}
						else if (m_DisplayMode == DISPLAY_MODE.DETAIL_EX && !City.IsBuild(m_LevelUpId))
						{
                            // The condition line is a localized prefix followed by
                            // next_type.university_lev.
                            SetText(m_TextConditionTItle, MLTable.GetString(ML.City.STATION001), new Vector2(0f, GetRenderingV(15)));
                            SetText(m_TextCondition, MLTable.GetString(1261) + next_type.university_lev.ToString(),	new Vector2(0f, GetRenderingV(16)));

							// リソースのオブジェクトを非アクティブに
							SetScaleZero(m_ResourceObject);
						}
						else if (m_DisplayMode == DISPLAY_MODE.NEW_BUILD && !City.IsBuild(m_LevelUpId))
						{
                            SetText(m_TextConditionTItle, MLTable.GetString(ML.City.STATION001), new Vector2(0f, GetRenderingV(15)));
							
							// castle_lev is split into bands of ten, and each band picks its own
							// message. For example 8 shows message one with 8, 15 shows message
							// two with 5, and 23 shows message three with 3; 10 and 20 fall into
							// the lower band.
							int cast_lv = next_type.castle_lev;
							ushort ml_id;
							if (next_type.castle_lev <= 10)
							{
								ml_id = ML.City.CONDITION_SHORTAGE_CASTLE;
							}
							else if (next_type.castle_lev <= 20)
							{
								ml_id = ML.City.CONDITION_SHORTAGE_CASTLE_APPEAR;
								cast_lv = cast_lv - 10;
							}
							else
							{
								ml_id = ML.City.CONDITION_SHORTAGE_CASTLE_APPEAR_OPTION;
								cast_lv = cast_lv - 20;
							}
					
							SetText(m_TextCondition, MLTable.GetString(ml_id) + cast_lv.ToString(),	new Vector2(0f, GetRenderingV(16)));

							// リソースのオブジェクトを非アクティブに
							SetScaleZero(m_ResourceObject);
						}
						else if (next_level != null)
                        {
                            // Each cost is drawn red when the current stock is below it, for
                            // example 300 wood needed against 250 held. Otherwise it is drawn
                            // white.
                            SetText(m_TextResourceWood, next_level.wood.ToString(), new Vector2(0f, GetRenderingV( 15 ) ) );
                            ((SimpleSprite)m_TextResourceWood.gameObject.GetComponent<SimpleSprite>()).SetColor( ( (AppGlobal.wood.ValueNow < next_level.wood) ? AppDef.COLOR_RED : AppDef.COLOR_WHITE));
                            SetText(m_TextResourceStone, next_level.stone.ToString(),       new Vector2(0f, GetRenderingV( 16.0f ) ) );
                            ((SimpleSprite)m_TextResourceStone.gameObject.GetComponent<SimpleSprite>()).SetColor((AppGlobal.stone.ValueNow < next_level.stone) ? AppDef.COLOR_RED : AppDef.COLOR_WHITE);
                            SetText(m_TextResourceIron, next_level.iron.ToString(),         new Vector2(0f, GetRenderingV( 17.0f ) ) );
                            ((SimpleSprite)m_TextResourceIron.gameObject.GetComponent<SimpleSprite>()).SetColor((AppGlobal.iron.ValueNow < next_level.iron) ? AppDef.COLOR_RED : AppDef.COLOR_WHITE);

							// コンディションのオブジェクトを非アクティブに
							SetScaleZero(m_ConditionObject);
                        }
                        else
                        {
                            //最大レベルならリソースなし
                            SetText(m_TextResourceWood, string.Empty, new Vector2(0f, GetRenderingV( 15 ) ) );
                            SetText(m_TextResourceStone, string.Empty, new Vector2(0f, GetRenderingV( 16.0f ) ) );
                            SetText(m_TextResourceIron, string.Empty, new Vector2(0f, GetRenderingV( 17.0f ) ) );

							// コンディションのオブジェクトを非アクティブに
							SetScaleZero(m_ConditionObject);
                        }
                    }
                    else if( m_FieldMapDetail != null )
                    {
						// On the field map the condition row is shown only when this fortress
						// type's count_max is 0. The resource block is always hidden there.
						int build_type = AppGlobal.GetFortressTypeFromTileId(m_LevelUpId);
						TileTypeCount build_tile = m_FieldMapDetail.FieldMapDetailResponse.m_Detail.fortress_build[build_type];
						
						if( build_tile.count_max == 0 )
						{
                            SetText(m_TextConditionTItle, MLTable.GetString(ML.City.STATION001), new Vector2(0f, GetRenderingV(15f)));
                            SetText(m_TextCondition, MLTable.GetString(ML.City.FORTRESS_LV1), new Vector2(0f, GetRenderingV(16f)));

						}
						else
						{
							// コンディションのオブジェクトを非アクティブに
							SetScaleZero(m_ConditionObject);
						}
						
						// リソースのオブジェクトを非アクティブに
						SetScaleZero(m_ResourceObject);						
					}
					
					// Stays false unless the build count row is filled below; it is then cleared
					// at row 18.
					bool display_building = false;
					if( m_City != null && m_DisplayMode == DISPLAY_MODE.NEW_BUILD ) 
                    {
					            // Shown as used/maximum, for example "2/5".
					            TileTypeCount build_tile = CityFacility.GetTileTypeCount(m_LevelUpId);
				                if( City.IsBuild( m_LevelUpId ) )
						        {
    							    display_building = true;
						            //建設数を表示
						            SetText(m_TextBuildNum, MLTable.GetString(ML.City.DETAIL018) + "   " + build_tile.count + "/" + build_tile.count_max, new Vector2(0f, GetRenderingV(18f)));
					            }
					            
					            // 建設数制限で一番上にある建設ボタンを押せなくする
					            if(build_tile.count >= build_tile.count_max)
					            {
						            // This check runs whether or not the type is buildable, so the
						            // build button is disabled as soon as the count reaches the
						            // maximum.
						            m_Button[0].SetControlState( UIButton.CONTROL_STATE.DISABLED );
					            }
						        
						        // The arrow is added only during the foundation tutorial, only for
						        // the tile the tutorial targets, and only while no such facility
						        // exists yet. It is parented to the build button so that it moves
						        // with it.
						        if(m_City.TutorialMode == SimUITutorial.TUTORIAL_FUNDATION && m_City.TutorialValue == m_LevelUpId && m_City.GetComponent<CityFacility>().GetData(m_LevelUpId) == null)
						        {
							        GameObject tutorial_Arrow = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/UI/TutorialArrow")) as GameObject;
							        tutorial_Arrow.transform.parent = m_Button[0].transform;
							        tutorial_Arrow.transform.localPosition = new Vector3(0f, 14f, -0.1f);
							        
						        }
					        }
						
						if(!display_building)
						{
						    SetText( m_TextBuildNum, string.Empty,	new Vector2(0f, GetRenderingV(18f)));
						}
							

                        // Draws every text queued since ClearStringList. It runs only when the
                        // current type was found.
                        m_SystemFontRenderManager.RenderString();
                }
                // Children are rescanned before the container is added, so the list sees the text
                // sprites that were just set.
                m_ItemContainer.ScanChildren();

                m_ScrollList.AddItem(m_ItemContainer);

                //施設詳細ウィンドウ位置を変更する
                transform.position = WINDOW_POSITION;
      
                // The slider is adjusted after the item is in the list.
                m_ArrowSlider.AdjustSlider();
				CancelInvalidInput();
                
                // The step becomes DISPLAY even when cur_type was null.
                m_Step = STEP.DISPLAY;
            }
            break;
        case STEP.DISPLAY:
            {
				// A non-zero x scale means SET_DATA revealed the demolition section. The remaining
				// time is then looked up and formatted again every frame.
				if (m_TextDestroyTime.gameObject.transform.localScale.x != 0) {
					// 撤去時間表示中なら、テキストに残り時間を表示する
					SIM_CityTaskDestroy task = UIInfoTimeFacility.GetDestroyTask(m_Data.m_Position[0], m_Data.m_Position[1]);
					if (task != null) {
						m_TextDestroyTime.Text = ServerWebAccessMain.GetStringFromSecond( ServerWebAccessMain.GetSecondsRemaining(task.tm) );
					}			
				}
            }
            break;
		// The window stays in this step; this only releases the input lock once.
		case STEP.ERROR:
			{
				// エラーダイアログが出たら無効化リセット
				CancelInvalidInput();
			}
			break;
        }
    }
    /// <summary>
    /// Counts buttons that are still present; Unity's == treats destroyed objects as null. With
    /// four, the buttons sit at x -270, 270, -90 and 90 in index order. With any other count, only
    /// the first two are placed, at -180 and 180.
    /// </summary>
    private void LayoutButtons()
    {
        int num = 0;
        for( int i = 0; i < m_Button.Length; i++ )
        {
            if( m_Button[i] == null ) { continue; }
            if( m_Button[i].gameObject == null ) { continue; }
            num++;
        }
        
        switch( num )
        {
        case 4:
            m_Button[0].transform.localPosition = new Vector3( -270, 0, 0 );
            m_Button[1].transform.localPosition = new Vector3( 270, 0, 0 );
            m_Button[2].transform.localPosition = new Vector3( -90, 0, 0 );
            m_Button[3].transform.localPosition = new Vector3( 90, 0, 0 );
            break;
        default:
            m_Button[0].transform.localPosition = new Vector3( -180, 0, 0 );
            m_Button[1].transform.localPosition = new Vector3( 180, 0, 0 );
            break;
        }
    }

    /// <summary>
    /// Uses m_SimUI, or else searches the scene for a SimUI, and calls SetInvalidInputSecond on it.
    /// The flag keeps any later call from doing it again.
    /// </summary>
    private void CancelInvalidInput()
    {
        if (m_CancelInvalidInput)
            return;

        SimUI ui = m_SimUI;
        if (null == ui)
            ui = FindObjectOfType(typeof(SimUI)) as SimUI;

        ui.SetInvalidInputSecond(0, false, -1.5f);
        m_CancelInvalidInput = true;
    }

	/// <summary>
	/// Releases the input lock if it is still held. If the break-window flow is pending, it also
	/// closes the city's sim window and unregisters the back key.
	/// </summary>
	private void OnDestroy()
	{
		CancelInvalidInput();
        if (breakWindowWait)
        {
            if (m_City != null)
            {
                m_City.FrameUI.m_SimWindow.Close();
            }
            UnregisterBackKeyDlgt();
        }
	}

	#region テキスト処理関数
    /// <summary>
    /// Stores the text and its UV offset on the sprite and queues it; nothing changes on screen
    /// until RenderString runs.
    /// </summary>
    private void SetText( SimpleSpriteSystemFontUV sprite, string str, Vector2 uv_pos )
    {
        sprite.m_Text = str;
        sprite.m_UV = uv_pos;
        m_SystemFontRenderManager.AddText( sprite );
    }
	
	#region スプライト処理関数
    /// <summary>
    /// GetComponentInChildren&lt;Transform&gt; returns go's own transform, and enumerating a
    /// Transform yields only its direct children. So only the immediate children are scaled, and go
    /// itself is not.
    /// </summary>
    private void SetScale(GameObject go, Vector3 scale)
    {
        
		Transform transforms	= go.GetComponentInChildren<Transform>();

		foreach(Transform child_trans in transforms)
        {       
            child_trans.localScale = scale;
        }
    }

    private void SetScaleZero(GameObject go)
    {
        SetScale(go, Vector3.zero);
    }
	#endregion	
	#endregion

    /// <summary>
    /// Runs every frame and picks sprite frames from the tile data. The size frame is size_w - 1,
    /// so a width of 2 shows frame 1. The upper block is set only in DETAIL_EX, because the other
    /// modes destroy m_Detail1Object.
    /// </summary>
    void LateUpdate()
    {
        if( m_DisplayMode == DISPLAY_MODE.DETAIL_EX )
        {
		    m_PictureButtonObjectD1.SetCurFrame( m_TileType.icon );
		    m_SizeSpriteObjectD1.SetCurFrame( m_TileType.size_w - 1);
        }
        
        CityTileDataBase.Type next_type = AppGlobal.GetCityTileType(m_LevelUpId);

	    m_PictureButtonObjectD2.SetCurFrame( next_type.icon );
	    m_SizeSpriteObjectD2.SetCurFrame( next_type.size_w - 1);
    }

    //配置された建物の間借りの詳細ウィンドウ
    /// <summary>
    /// Sets the build tile.
    /// </summary>
    /// <param name='item'>
	/// 建設されている施設
    /// </param>    
    public void SetBuildTIle( CityFacility.Data item )
    {
        // Button 1 is kept here because the demolition branch below relabels and reroutes it.
        m_ScreenKind = SCREEN_KIND.FACILITY_DETAIL;
        UIButton destroy_button = m_Button[ 1 ];
        
        //建物の情報などをボタンや画像に設定   
        SetData( item );
        
        // When the upgrade target differs from the placed type, both blocks are shown. Otherwise
        // the upper block is destroyed and only the lower one remains.
        if( m_TileType.id != m_LevelUpId )
        {
            m_DisplayMode = DISPLAY_MODE.DETAIL_EX;
            // Extra end spacing of 32 for the taller two-block list.
            m_ScrollList.extraEndSpacing = 32;  // リストのスクロールを調整
            LayoutButtons();
        }
        else
        {
            m_DisplayMode = DISPLAY_MODE.DETAIL;
            GameObject.Destroy( m_Detail1Object );
            LayoutButtons();
        }
       
		// During a demolition, buttons 0, 2 and 3 are destroyed. Button 1 is centred, relabeled
		// and routed to PushBreakCancel.
		if (UIInfoTimeFacility.GetDestroyTask(item.m_Position[0], item.m_Position[1]) != null)
		{
			// 撤去工事中は閉じるボタン以外を非表示に
			UIButton buildbutton = m_Button[0];
			if (buildbutton != null)
			{
				GameObject.Destroy(buildbutton.gameObject);
			}
            UIButton smbutton = m_Button[2];
            if ( smbutton != null)
            {
                GameObject.Destroy( smbutton.gameObject);
            }
            UIButton lvbutton = m_Button[3];
            if ( lvbutton != null)
            {
                GameObject.Destroy( lvbutton.gameObject);
            }			
			destroy_button.transform.localPosition = Vector3.zero;
			destroy_button.Text = MLTable.GetString( ML.City.HEADER_DEMOLITION );
			// UIButton invokes the method by name on this script.
			destroy_button.scriptWithMethodToInvoke = this;
			destroy_button.methodToInvoke = "PushBreakCancel";
		}
		else if (m_TileType.is_destroy == 0
			|| !CityAreaEx.IsOpen(item.m_Position[0], item.m_Position[1]))
		{
			// 撤去不可なら無効
			destroy_button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
		
        // Re-enabling lets Update start its step machine at SERVER_ACCESS.
        m_FacilitySet = true;
        enabled = true;
    }

    /// <summary>
    /// Sets the new build tile.
    /// </summary>
    public void SetNewBuildTile( string tile_name )
    {
        // Looks the type up by name, and the overload below looks it up by id; both then share the
        // same setup.
        m_TileType = AppGlobal.GetCityTileType(tile_name);
        SetNewBuildTile();
    }
    
    public void SetNewBuildTile( int tile_id)
    {
        m_TileType = AppGlobal.GetCityTileType(tile_id);
        SetNewBuildTile();
    }
    
    /// <summary>
	/// 新規建物のボタンなどを設定
    /// </summary>
    private void SetNewBuildTile()
    {
        // m_FacilitySet is still false at this point, so this manual Start disables the component.
        // It is enabled again at the end of this method.
        if( m_City == null && m_FieldMapDetail == null )
        {
            Start();   //フィールドマップなどでも使用するため、その場合に手動で実行する
        }
        
        m_ScreenKind = SCREEN_KIND.FACILITY_DETAIL;
        //建物の情報などをボタンや画像に設定
        m_LevelUpId     = m_TileType.id;
        // A new building is previewed at level 1, and its costs are fetched for that level.
        m_LevelUpLevel  = 1;
        m_DisplayMode   = DISPLAY_MODE.NEW_BUILD;
        
        GameObject.Destroy( m_Detail1Object );
        
        UIButton build_button    = m_Button[0];
        // The text is assigned as a key string; the later branch may replace it with the
        // castle-level shortage key.
        build_button.Text = "BUTTON_BUILD";
        build_button.methodToInvoke   = "PushBuild";
        build_button.transform.localPosition = new Vector3( 0, 0, 0 );
        bool not_enough_cp  = false;
        bool does_not_open  = false;
        if( m_City != null )
        {
            // not_enough_cp is set for any status other than OK and only affects the CP icon.
            // Disabling the button depends on does_not_open.
            City.BUILD_STATUS build_status = m_City.GetBuildStatus( false );
            not_enough_cp = (build_status != City.BUILD_STATUS.OK);
            // The button is disabled when the city cannot build this type yet, when the status is
            // a CP shortage, or when resources are short for level 1.
            if( !City.IsBuild( m_LevelUpId ) )
            {
                does_not_open = true;
                build_button.Text = "BUTTON_CASTLE_LV_SHORTAGE";
            }
            else if( build_status == City.BUILD_STATUS.CP_SHORTAGE || !AppGlobal.IsBuildEnoughResources(m_LevelUpId, m_LevelUpLevel) )
            {
                does_not_open = true;
            }
        }
        else if( m_FieldMapDetail != null )
        {
            // On the field map, the button is disabled once this fortress type's count has reached
            // its maximum.
            int type    = AppGlobal.GetFortressTypeFromTileId( m_LevelUpId );
            TileTypeCount count    = m_FieldMapDetail.FieldMapDetailResponse.m_Detail.fortress_build[type];
            if( count.count >= count.count_max )
            {
                does_not_open = true;
            }
        }
        
        // 建設数のタイプの施設は都市施設ウインドウから建設するので
        // ネット通信は発生しない。よってデータが無く、都市LVも取得できないので
        // いったん10000かどうかで判定
		DisplayCpIcon( not_enough_cp, m_LevelUpId );
        if( does_not_open && m_LevelUpId != 10000 )
        {
            build_button.SetControlState( UIButton.CONTROL_STATE.DISABLED );
            // The CP display is greyed out together with the disabled button.
            m_CP.SetColor( AppDef.COLOR_GRAY );
        }
        
        // Only the build button remains, centred earlier in this method.
        GameObject.Destroy( m_Button[2].gameObject);
        GameObject.Destroy( m_Button[3].gameObject);
        GameObject.Destroy( m_Button[1].gameObject);
                
        m_FacilitySet = true;
        enabled = true;
    }
    
    /// <summary>
    /// Removes every button, so the window only displays information.
    /// </summary>
    public void SetLookOnly()
    {
        foreach( UIButton button in m_Button ) 
        {
            if( button.gameObject == null ) { continue; }
            GameObject.Destroy( button.gameObject );
        }
    }

    /// <summary>
    /// Sets the display tile.
    /// </summary>
    /// <param name='tile_id'>
    /// Tile_id.
    /// </param>
    /// <param name='tile_level'>
    /// Tile_level.
    /// </param>
    public void SetDisplayTile( int tile_id, int tile_level )
    {
        // Reuses the new-build setup, then overrides the mode and level, so the request asks for
        // that exact tile_level and no button remains.
        SetNewBuildTile( tile_id );
        m_DisplayMode = DISPLAY_MODE.DETAIL_LEVEL;
        m_LevelUpLevel = tile_level;
        SetLookOnly();
    }

	/// <summary>
	/// Set by OnStartBreakWindow and cleared by OnEndBreakWindow; OnDestroy reads it to decide
	/// whether to close the sim window.
	/// </summary>
	private bool breakWindowWait;

    //都市施設タイル詳細
    private CIResponse TileDetail_dlgt( ServerWebRequest req )
    {
        // The previous response is replaced by a freshly parsed one.
        if(m_TileDetailResponse != null)
        {
            m_TileDetailResponse = null;
        }

        m_TileDetailResponse = new SimCityTileDetail.Response();
        m_TileDetailResponse.Parse(req.stReturn);

        // res_code 0 means success. Any other value shows an error dialog through the City
        // component on the parent and flags the error, so the wait step moves to ERROR.
        if(m_TileDetailResponse.res_code == 0)
        {
        }
        else
        {
            transform.parent.gameObject.GetComponent<City>().DisplayErrorDialog( m_TileDetailResponse,false );
            m_NetAccessError = true;            
        }
        // Cleared in both cases, and after the error flag is set, so the wait step sees the final
        // result.
        m_NetAccess = false;
        return m_TileDetailResponse;
    }

    //撤去ボタンと撤去中止ボタンのメソッド
    private void PushBreakCancel()
    {
		// 撤去している任務を持ってきて、そのIdを使って撤去中止を要求する
		SIM_CityTaskDestroy destroy_task = UIInfoTimeFacility.GetDestroyTask(m_Data.m_Position[0], m_Data.m_Position[1]);
		
		// Nothing is sent when no demolition task exists at this position.
		if (destroy_task != null)
		{
	        SimIndicator.Start(true);
	
	        ServerWebAccessMain.Wakeup();
	        ServerWebRequest request;
	        request = SimCityTileDestroyCancel.callDelegate(true, TileDestroyCancel_dlgt, destroy_task.id);
	        ServerWebAccessMain.Request( request );
	        // The step is not changed here; the result is handled in TileDestroyCancel_dlgt.
	        m_NetAccess = true;
	        m_NetAccessError = false;
		}
    }
	
    /// <summary>
    /// On success, the facility goes back to normal status, its smoke is removed and its level icon
    /// is restored, and the city returns to its normal sub-mode. On failure, an error dialog is
    /// shown and the error is flagged.
    /// </summary>
    private CIResponse TileDestroyCancel_dlgt(ServerWebRequest req)
    {
	    SimCityTileDestroyCancel.Response response = new SimCityTileDestroyCancel.Response();
	    response.Parse(req.stReturn);
		
        if(response.res_code == 0)
        {
			// 何もしてなかった状態に戻す
			m_Data.m_Status = CityFacility.STATUS.STATUS_NORMAL;
			m_CityFacility.DestroySmoke(m_Data);
			m_CityFacility.SetLevelIcon(m_Data);
            m_City.SetSubMode( City.EXEC_SUB_MODE.ESM_NORMAL);
        }
        else
        {
	        transform.parent.gameObject.GetComponent<City>().DisplayErrorDialog( response,false );
	        m_NetAccessError = true;
        }
        
        m_NetAccess = false;
		
	    return response;
    }

    protected override void OnStartBreakWindow()
    {
        // OnDestroy checks this flag to close the sim window and unregister the back key.
        breakWindowWait = true;
    }

    protected override void OnEndBreakWindow()
    {
        breakWindowWait = false;
    }
}
