/*
 * Drives the 2D battle HUD: it finds named scene objects, clones skill-button and damage-digit
 * templates and loads dialog window prefabs, then updates them from the global ActMain and ActDef
 * state. Create must run once before Init, Exec and LateExec, because those methods index the
 * arrays it fills without checking for null. Init sets gauge maxima. Exec runs each frame for
 * gauges, paged status icons, the enemy panel, skill-button enabling and timed windows. LateExec
 * projects world positions into UI space for player markers and the target reticle. HUD slots are
 * UI indices: slot 0 is always the local player, and present teammates are packed into slots 1 to
 * 3 by GetPlayerUiIndex.
 */
using System.Collections.Generic;
using UnityEngine;

public class CActMainUI
{
	/// <summary>
	/// Four per-slot HUD records indexed by UI slot, not by player index; pl_no in each record maps
	/// back to the player.
	/// </summary>
	public ActUIPlayer[] m_ui_player = null;
	public ActUIEnemy m_enemy = default(ActUIEnemy);
	/// <summary>
	/// Target reticle; LateExec hides it every frame and shows it again only while the camera is
	/// targeting.
	/// </summary>
	public GameObject m_target = null;
	/// <summary>
	/// Player-number badge per UI slot. Its sprite frame is the player index, plus 4 when
	/// SetReviveFaceIcon darkens it.
	/// </summary>
	public GameObject[] m_player_no = null;
	public Camera m_ui_camera = null;
	/// <summary>
	/// The four buttons on screen now. They are aliases into the stock arrays below, reassigned by
	/// ChangeSkillIcon; Exec enables or disables them through this array.
	/// </summary>
	public GameObject[] m_button_attack_col = null;
	public GameObject[] m_button_attack_type = null;
	/// <summary>
	/// Seven cloned buttons, one per skill stock slot. Slot 0 is shared by both sets, slots 1 to 3
	/// form set TYPE_1 and slots 4 to 6 form the other set. Type entries stay null when a skill has
	/// no type icon.
	/// </summary>
	public GameObject[] m_button_stock_col = null;
	public GameObject[] m_button_stock_type = null;
	/// <summary>
	/// Ones and tens digits of each stock slot's item count, parented to that slot's color button
	/// so they move and hide with it.
	/// </summary>
	public GameObject[] m_skill_item_count_1 = null;
	public GameObject[] m_skill_item_count_10 = null;
	public ACT_CHARA_TYPE[] m_name_chara_type = null;
	public int[] m_name_job = null;
	/// <summary>
	/// Model node the reticle tracks. Init sets HARA; the value (ACT_NODE)(-1) keeps the reticle
	/// hidden.
	/// </summary>
	public ACT_NODE m_target_node;
	public GameObject m_status_change_moji = null;
	/// <summary>
	/// Prefabs stored in the order of s_window_name. OpenWindow indexes them by
	/// (int)ACT_WINDOW_TYPE, so the two orders must agree.
	/// </summary>
	public GameObject[] m_wnd_prefab = null;
	/// <summary>
	/// The single open dialog instance, or null. OpenWindow destroys any previous one, and
	/// CloseDialog destroys it.
	/// </summary>
	public GameObject m_wnd = null;
	/// <summary>
	/// Text managers assigned to dialog texts by SetMultiTableMessageSystemTextTex; texts alternate
	/// between the two.
	/// </summary>
	protected SystemText_ActiveManagerScript m_SystemTextTexture3 = null;
	protected SystemText_ActiveManagerScript m_SystemTextTexture4 = null;
	public SimpleSpriteSystemFont m_TextArea = null;
	/// <summary>
	/// Seconds accumulated by Exec. Divided by STATUS_DRAW_TIME, it selects which page of status
	/// icons is visible.
	/// </summary>
	public float m_status_timer = 0.0f;

	/// <summary>
	/// Digit templates cloned by SetDamage. This one serves positive damage that is not flagged for
	/// a player and is not an armor break.
	/// </summary>
	public GameObject m_damage_prefab = null;
	public GameObject m_damage_p_prefab = null;
	/// <summary>
	/// Used for every negative value, whatever pl_flag is.
	/// </summary>
	public GameObject m_damage_r_prefab = null;
	/// <summary>
	/// Armor-break digits; they are laid out 28 units apart instead of 18.
	/// </summary>
	public GameObject m_damage_l_prefab = null;
	/// <summary>
	/// Countdown digits in the order of s_time_name: four digits, then the colon at index 4.
	/// </summary>
	public GameObject[] m_time_obj = null;
	public GameObject m_window_time = null;
	public GameObject m_window_info = null;
	/// <summary>
	/// Each window timer counts down in Exec, and the window is hidden once the timer reaches zero
	/// or below. A value of zero means no countdown is running.
	/// </summary>
	public float m_window_info_timer = 0.0f;
	public GameObject m_window_nakama = null;
	public float m_window_nakama_timer = 0.0f;
	public GameObject m_window_game_over = null;
	public float m_window_game_over_timer = 0.0f;
	public GameObject[] m_nakama_obj = null;
	/// <summary>
	/// Thirteen tutorial balloons in the order of s_tut_fukidashi_name. The script references are
	/// fetched only in the JOB and KING tutorial modes, so a null entry means the balloon is left
	/// alone.
	/// </summary>
	public TutrialFukidashiAnimationScript[] m_tut_fukidashi = null;
	/// <summary>
	/// Seven per-stock-slot flags, all false after Create. ChangeSkillIcon moves balloon n only
	/// while flag n-1 is false.
	/// </summary>
	public bool[] m_skill_tutorial_end = null;
	public GameObject[] m_tut_fukidashi_obj = null;

	/// <summary>
	/// Status panel per UI slot. Slot 0 stays active; the other panels are turned on only for
	/// teammates who are present.
	/// </summary>
	public GameObject[] m_status_obj = null;

	/// <summary>
	/// When the flag is set and the time is positive, Exec counts the time down and, on expiry,
	/// shifts balloon 9 back by -1000 in x. It does this once, because the time then stays at zero
	/// or below.
	/// </summary>
	public float m_lock_long_draw_time = 0.0f;
	public bool m_lock_long_draw_flag = false;

	public GameObject m_skill_matome = null;
	/// <summary>
	/// Fetched only in KING tutorial mode, where the exit button is also disabled.
	/// </summary>
	public UIButton m_exit_button = null;
	public GameObject[] m_nakama_button_cursor = null;

	/// <summary>
	/// Two digits per treasure type (tens, then ones), plus one icon per level LV_1 to LV_3.
	/// </summary>
	public GameObject[] m_takara_num_obj = null;
	public GameObject[] m_takara_icon_obj = null;
	public GameObject m_EffActTresure = null;

	/// <summary>
	/// Number of status icons shown per page for the local player, teammates and the enemy.
	/// STATUS_DRAW_TIME is how many seconds each page stays before the next.
	/// </summary>
	public static int STATUS_DRAW_COUNT_MY = 8;
	public static int STATUS_DRAW_COUNT_FR = 4;
	public static int STATUS_DRAW_COUNT_EN = 8;
	public static int STATUS_DRAW_TIME = 2;
	/// <summary>
	/// Digits SetDamage renders. Values above 9999 show only their lowest four digits, so 12345
	/// appears as 2345.
	/// </summary>
	public static int DAMAGE_KETA_MAX = 4;
	public static int ENEMY_NAME_ONE_SIZE_W = 512;
	public static int JOB_NAME_MAX = 24;
	/// <summary>
	/// skill_icon_type_idx value meaning the type overlay keeps its default frame.
	/// </summary>
	public static int SK_TYPE_ID_NONE = -1;
	public static int TAKARA_TYPE_MAX = 3;
	/// <summary>
	/// Two digits for each of the three treasure types, giving six objects.
	/// </summary>
	public static int TAKARA_NUM_MAX = ( TAKARA_TYPE_MAX * 2 );

	/// <summary>
	/// Maps a player's m_ai to the frame of the local player's character icon. An m_ai that is not
	/// a key makes the indexer throw KeyNotFoundException.
	/// </summary>
	public static Dictionary<int, int> s_dicCharacterIconAnimeIndex = new Dictionary<int, int>()
	{
		{ 1, 0 },
		{ 4, 1 },
		{ 3, 2 },
		{ 5, 3 },
		{ 2, 4 },
		{ 6, 5 },
	};

	/// <summary>
	/// Maps m_ai to two face frames: [0] is normal and [1] is darkened, selected by the black
	/// argument of SetReviveFaceIcon. It has five keys; any other m_ai throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<int, int[]> s_dicReviveFaceIconAnimeIndex = new Dictionary<int, int[]>()
	{
		{ 1, new int[]{ 0, 5 } },
		{ 4, new int[]{ 1, 6 } },
		{ 3, new int[]{ 2, 7 } },
		{ 5, new int[]{ 3, 8 } },
		{ 2, new int[]{ 4, 9 } },
	};

	public static string[] s_status_name = new string[]
	{
		"Status_1",
		"Status_2",
		"Status_3",
		"Status_4",
	};

	/// <summary>
	/// The per-slot name tables below are indexed by UI slot, so entry 0 always belongs to the
	/// local player.
	/// </summary>
	public static string[] s_player_no_name = new string[]
	{
		"player_number_1",
		"player_number_2",
		"player_number_3",
		"player_number_4",
	};

	public static string[] s_player_no_place_name = new string[]
	{
		"NoPlace_1",
		"NoPlace_2",
		"NoPlace_3",
		"NoPlace_4",
	};

	public static string[] s_player_hp_name = new string[]
	{
		"BarHP_1",
		"BarHP_2",
		"BarHP_3",
		"BarHP_4",
	};

	public static string[] s_damage_no_keta_name = new string[]
	{
		"DamageKeta_1",
		"DamageKeta_10",
		"DamageKeta_100",
		"DamageKeta_1000",
	};

	public static string[] s_damage_name = new string[]
	{
		"Damage_0",
		"Damage_1",
		"Damage_2",
		"Damage_3",
		"Damage_4",
		"Damage_5",
		"Damage_6",
		"Damage_7",
		"Damage_8",
		"Damage_9",
	};

	public static string[] s_damage_pl_name = new string[]
	{
		"DamageP_0",
		"DamageP_1",
		"DamageP_2",
		"DamageP_3",
		"DamageP_4",
		"DamageP_5",
		"DamageP_6",
		"DamageP_7",
		"DamageP_8",
		"DamageP_9",
	};
	
	public static string[] s_recover_name = new string[]
	{
		"Recover_0",
		"Recover_1",
		"Recover_2",
		"Recover_3",
		"Recover_4",
		"Recover_5",
		"Recover_6",
		"Recover_7",
		"Recover_8",
		"Recover_9",
	};

	/// <summary>
	/// Only the positions of these scene buttons are used: the cloned stock buttons are moved onto
	/// them.
	/// </summary>
	public static string[] s_button_attack_name = new string[]
	{
		"ButtonAttack1",
		"ButtonAttack2",
		"ButtonAttack3",
		"ButtonAttack4",
	};

	/// <summary>
	/// Scene anchors whose positions the cloned ones and tens count digits copy.
	/// </summary>
	public static string[] s_button_skill_item_suuji_1_name = new string[]
	{
		"suuji_1_1",
		"suuji_2_1",
		"suuji_3_1",
		"suuji_4_1",
	};
	public static string[] s_button_skill_item_suuji_10_name = new string[]
	{
		"suuji_1_10",
		"suuji_2_10",
		"suuji_3_10",
		"suuji_4_10",
	};

	/// <summary>
	/// Method names on ActUIControllerScript that the buttons invoke, one per button slot.
	/// </summary>
	public static string[] s_invoke_name = new string[]
	{
		"TapAttack1",
		"TapAttack2",
		"TapAttack3",
		"TapAttack4",
	};
	
	/// <summary>
	/// Prefab paths. Each path's position is the ACT_WINDOW_TYPE value that opens it, since
	/// OpenWindow indexes the loaded array by that value.
	/// </summary>
	public static string[] s_window_name = new string[]
	{
		"Action/WindowRevivalA",
		"Action/WindowRevivalB",
		"Action/WindowRevival_friendA",
		"Action/WindowRevival_friendB",
		"Action/WindowRevival_friendC",
		"Action/WindowRevival_friendD",
		"Action/WindowDiscontinuation",
		"Action/WindowChat",
		"Action/WindowError",
	};

	/// <summary>
	/// Eight status icons for the local player. The three four-icon tables that follow belong to UI
	/// slots 1, 2 and 3.
	/// </summary>
	public static string[] s_status_icon_1_name = new string[]
	{
		"status_icon_1_1",
		"status_icon_1_2",
		"status_icon_1_3",
		"status_icon_1_4",
		"status_icon_1_5",
		"status_icon_1_6",
		"status_icon_1_7",
		"status_icon_1_8",
	};

	public static string[] s_status_icon_2_name = new string[]
	{
		"status_icon_2_1",
		"status_icon_2_2",
		"status_icon_2_3",
		"status_icon_2_4",
	};
	public static string[] s_status_icon_3_name = new string[]
	{
		"status_icon_3_1",
		"status_icon_3_2",
		"status_icon_3_3",
		"status_icon_3_4",
	};
	public static string[] s_status_icon_4_name = new string[]
	{
		"status_icon_4_1",
		"status_icon_4_2",
		"status_icon_4_3",
		"status_icon_4_4",
	};

	public static string[] s_status_icon_en_name = new string[]
	{
		"status_icon_en_1",
		"status_icon_en_2",
		"status_icon_en_3",
		"status_icon_en_4",
		"status_icon_en_5",
		"status_icon_en_6",
		"status_icon_en_7",
		"status_icon_en_8",
	};

	/// <summary>
	/// Revival button and its label per UI slot. Create hides the buttons, and SetReviveButton and
	/// CloseReviveButton toggle them.
	/// </summary>
	public static string[] s_hukkatu_button_name = new string[]
	{
		"fukkatsu_Button_1",
		"fukkatsu_Button_2",
		"fukkatsu_Button_3",
		"fukkatsu_Button_4",
	};

	public static string[] s_hukkatu_button_moji_name = new string[]
	{
		"fukkatsu_moji_1",
		"fukkatsu_moji_2",
		"fukkatsu_moji_3",
		"fukkatsu_moji_4",
	};

	/// <summary>
	/// Four countdown digits followed by the colon.
	/// </summary>
	public static string[] s_time_name = new string[]
	{
		"time1",
		"time2",
		"time3",
		"time4",
		"coron",
	};

	/// <summary>
	/// Face icon per UI slot; slot 0 uses a differently named object.
	/// </summary>
	public static string[] s_nakama_button_name = new string[]
	{
		"BarBack_Blu",
		"nakama_button_2",
		"nakama_button_3",
		"nakama_button_4",
	};

	/// <summary>
	/// Tutorial balloon names. Create and ChangeSkillIcon refer to these by position, for example
	/// index 9 is moved by the long-lock timer and 11 is hidden in KING mode.
	/// </summary>
	public static string[] s_tut_fukidashi_name = new string[]
	{
		"tutrial_1",
		"tutrial_2",
		"tutrial_3",
		"tutrial_4",
		"tutrial_5",
		"tutrial_3_2",
		"tutrial_4_2",
		"tutrial_5_2",
		"tutrial_6",
		"tutrial_6_2",
		"tutrial_7",
		"tutrial_8",
		"tutrial_9",
	};

	public static string[] s_tgt_button_name = new string[]
	{
		"tgt_button_1",
		"tgt_button_2",
		"tgt_button_3",
		"tgt_button_4",
	};

	public static string[] s_nakama_button_cursor_name = new string[]
	{
		"",
		"nakama_button_cursor_2",
		"nakama_button_cursor_3",
		"nakama_button_cursor_4",
	};

	/// <summary>
	/// Tens and ones pairs for LV_1, LV_2 and LV_3, matching the layout RecalcDrawTakaraNum writes.
	/// </summary>
	public static string[] s_takara_num_name = new string[]
	{
		"takara_num1_1",
		"takara_num1_2",

		"takara_num2_1",
		"takara_num2_2",

		"takara_num3_1",
		"takara_num3_2",
	};

	/// <summary>
	/// One icon per treasure level; SetTresureEffect parents its effect under the icon for the
	/// given level.
	/// </summary>
	public static string[] s_takara_icon_name = new string[]
	{
		"takarabako_icon1",
		"takarabako_icon2",
		"takarabako_icon3",
	};

	public void Start()
	{
	}
	
	/// <summary>
	/// Builds every HUD reference in a single pass. It reads ActMain.m_player for the local
	/// player's icon, skills and teammates, and ActDef.act_load_param for tutorial mode and player
	/// presence. Many GameObject.Find results are dereferenced without checks, so those named
	/// objects must exist and be active in the scene.
	/// </summary>
	public void Create()
	{
		GameObject wk_obj = null;

		// Arrays are sized to match the name tables they are filled from: four slots, nine
		// windows, five time objects and thirteen balloons.
		m_ui_player = new ActUIPlayer[4];
		m_enemy = new ActUIEnemy();
		m_player_no = new GameObject[4];
		m_name_chara_type = new ACT_CHARA_TYPE[JOB_NAME_MAX];
		m_name_job = new int[JOB_NAME_MAX];

		m_wnd_prefab = new GameObject[9];
		
		m_time_obj = new GameObject[5];
		m_nakama_obj = new GameObject[4];
		
		m_tut_fukidashi = new TutrialFukidashiAnimationScript[13];
		m_tut_fukidashi_obj = new GameObject[13];

		m_skill_tutorial_end = new bool[7];

		m_status_obj = new GameObject[4];

		m_nakama_button_cursor = new GameObject[4];

		m_takara_num_obj = new GameObject[TAKARA_NUM_MAX];
		m_takara_icon_obj = new GameObject[TAKARA_TYPE_MAX];

		// Fills the four UI slots. Slot 0 gets the character icon, SP gauge and eight status
		// icons; slots 1 to 3 get a placement marker and four status icons.
		for( int i = 0 ; i < 4 ; ++i )
		{	
			// Resets the element, then assigns its fields in place through the array element.
			m_ui_player[ i ] = default(ActUIPlayer);

			if( i == 0 )
			{
				m_ui_player[ i ].chara_icon = GameObject.Find( "chara_icon" );

				if( m_ui_player[ i ].chara_icon != null )
				{
					PackedSprite wk_spr = m_ui_player[ i ].chara_icon.GetComponent<PackedSprite>();

					if( wk_spr != null )
					{
						// The icon frame comes from the local player's m_ai through the
						// dictionary. PlayAnim followed by PauseAnim freezes a sprite on one
						// animation, the pattern this class uses for every static icon and digit.
						int ai_type = ActMain.m_player[ ActDef.m_self_id ].m_ai;
						int animationType = s_dicCharacterIconAnimeIndex[ ai_type ];

						wk_spr.PlayAnim( 0, animationType );
						wk_spr.PauseAnim();
					}
				}

				m_ui_player[i].status = new GameObject[STATUS_DRAW_COUNT_MY];

				for( int j = 0 ; j < STATUS_DRAW_COUNT_MY ; ++j )
				{
					m_ui_player[i].status[j] = GameObject.Find( s_status_icon_1_name[j] );
					// Every status icon starts hidden; Exec turns on only the icons of the current
					// page.
					m_ui_player[i].status[j].renderer.enabled = false;
				}
			}
			else
			{
				m_ui_player[i].status = new GameObject[STATUS_DRAW_COUNT_FR];

				for( int j = 0 ; j < STATUS_DRAW_COUNT_FR ; ++j )
				{
					// Slot i reads its own icon table: slot 1 reads table 2, slot 2 reads table 3,
					// and slot 3 reads table 4.
					if( i == 1 ) m_ui_player[i].status[j] = GameObject.Find( s_status_icon_2_name[j] );
					else if( i == 2 ) m_ui_player[i].status[j] = GameObject.Find( s_status_icon_3_name[j] );
					else if( i == 3 ) m_ui_player[i].status[j] = GameObject.Find( s_status_icon_4_name[j] );

					m_ui_player[i].status[j].renderer.enabled = false;
				}
			}

			// HPメーター
			m_ui_player[ i ].hp_gauge = GameObject.Find( s_player_hp_name[ i ] ).GetComponent<GaugeBar>();
			m_ui_player[ i ].hukkatu_btn = GameObject.Find( s_hukkatu_button_name[ i ] );
			m_ui_player[ i ].hukkatu_btn.SetActive( false );
			
			// Only slot 0 has an SP gauge; Init and Exec touch sp_gauge only for the local player.
			if( i == 0 )
			{
				// SPメーター
				m_ui_player[ i ].sp_gauge = GameObject.Find( "BarSP_1" ).GetComponent<GaugeBar>();
			}
			else
			{
				m_ui_player[ i ].no_place = GameObject.Find( s_player_no_place_name[ i ] );
			}

			m_player_no[ i ] = GameObject.Find( s_player_no_name[ i ] );

			m_nakama_obj[ i ] = GameObject.Find( s_nakama_button_name[ i ] );
			m_nakama_button_cursor[ i ] = GameObject.Find( s_nakama_button_cursor_name[ i ] );

			if( m_nakama_button_cursor[ i ] != null )
			{
				m_nakama_button_cursor[ i ].SetActive( false );
			}
		}

		// Loads all nine window prefabs up front, so that OpenWindow only has to instantiate one.
		for( int i = 0 ; i < 9 ; ++i )
		{
			m_wnd_prefab[ i ] = ResourceManager.Load( s_window_name[i] ) as GameObject;
		}

		// Enemy panel lookups, each guarded by the implicit bool of the found object. The name
		// text is then dereferenced directly and starts hidden.
		wk_obj = GameObject.Find( "BarMonsterHP" );
		if( wk_obj ) m_enemy.hp_gauge = wk_obj.GetComponent<GaugeBar>();
		
		wk_obj = GameObject.Find( "EnemyName" );
		if( wk_obj ) m_enemy.sprite = wk_obj.GetComponent<SimpleSprite>();
		
		wk_obj = GameObject.Find( "enemy_name" );
		if( wk_obj ) m_enemy.sprite_name = wk_obj.GetComponent<SystemText_ActiveScript>();
		m_enemy.sprite_name.gameObject.SetActive( false );

		m_enemy.status = new GameObject[STATUS_DRAW_COUNT_EN];

		for( int i = 0 ; i < STATUS_DRAW_COUNT_EN ; ++i )
		{
			m_enemy.status[i] = GameObject.Find( s_status_icon_en_name[i] );
			m_enemy.status[i].renderer.enabled = false;
		}

		// -1 means no enemy name is shown. It also guarantees that the first real job differs,
		// which makes Exec set the name.
		m_enemy.job = -1;

		// Treasure count digits start frozen on frame 0.
		for( int i = 0 ; i < TAKARA_NUM_MAX ; ++i )
		{
			m_takara_num_obj[i] = GameObject.Find( s_takara_num_name[i] );
			if( m_takara_num_obj[i] != null )
			{
				PackedSprite lp_spr = m_takara_num_obj[i].GetComponent<PackedSprite>();
				
				if( lp_spr != null )
				{
					lp_spr.PlayAnim( 0, 0 );
					lp_spr.PauseAnim();
				}
			}
		}

		for( int i = 0 ; i < TAKARA_TYPE_MAX ; ++i )
		{
			m_takara_icon_obj[i] = GameObject.Find( s_takara_icon_name[i] );
			if( m_takara_icon_obj[i] != null )
			{
				// Treasure icons are hidden in the JOB and KING tutorial modes.
				if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB || ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING )
				{
					m_takara_icon_obj[i].SetActive( false );
				}
			}
		}

		m_target = GameObject.Find( "Target" );
		
		// The UI camera is the parent of the cloned buttons and dialogs, and its
		// ActUIControllerScript receives their button calls.
		m_ui_camera = GameObject.Find( "UI Camera" ).GetComponent<Camera>();

		m_button_attack_col = new GameObject[4];
		m_button_attack_type = new GameObject[4];

		m_button_stock_col = new GameObject[7];
		m_button_stock_type = new GameObject[7];

		m_skill_item_count_1 = new GameObject[7];
		m_skill_item_count_10 = new GameObject[7];

		m_status_change_moji = GameObject.Find( "StatusChangeMoji" );

		m_damage_prefab = GameObject.Find( "damage" );
		m_damage_p_prefab = GameObject.Find( "damage_p" );
		m_damage_r_prefab = GameObject.Find( "damage_r" );
		m_damage_l_prefab = GameObject.Find( "damage_L" );

		for( int i = 0 ; i < 5 ; ++i )
		{
			m_time_obj[i] = GameObject.Find( s_time_name[i] );
			m_time_obj[i].SetActive( false );
		}

		for( int i = 0 ; i < 7 ; ++i )
		{
			// One button per skill stock slot, built from that skill's data. A slot whose data
			// lookup returns null gets no button, yet the positioning below and ChangeSkillIcon
			// dereference every stock button, so all seven slots need skill data.
			ActPlayerSkillData sk = ActLoadData.GetActPlayerSkillData( ActMain.m_player[ActDef.m_self_id].m_skill_stock[i] );

			if( sk != null )
			{
				string filename = ActLoadData.GetFilePath( sk.skill_icon_col );
				GameObject wk = ResourceManager.Load( filename ) as GameObject;
				// Clones start hidden under the UI camera; ChangeSkillIcon decides which ones to
				// show.
				m_button_stock_col[i] = Object.Instantiate( wk ) as GameObject;
				m_button_stock_col[i].SetActive( false );
				m_button_stock_col[i].transform.parent = m_ui_camera.transform;

				// A type overlay is cloned only when the skill has a type model, so
				// m_button_stock_type entries may be null and every use checks for that.
				if( sk.skill_icon_type != ACT_MDL_ID.NONE )
				{
					string filename_type = ActLoadData.GetFilePath( sk.skill_icon_type );
					GameObject wk_type = ResourceManager.Load( filename_type ) as GameObject;
					m_button_stock_type[i] = Object.Instantiate( wk_type ) as GameObject;
					m_button_stock_type[i].SetActive( false );
					m_button_stock_type[i].transform.parent = m_ui_camera.transform;
				}

				// The SkillSuuji template is cloned twice per slot, for ones and tens. It is found
				// here, inside the loop, because GameObject.Find returns only active objects and
				// the template is deactivated after the loop.
				GameObject wk_skill = GameObject.Find( "SkillSuuji" );

				m_skill_item_count_1[i] = Object.Instantiate( wk_skill ) as GameObject;
				m_skill_item_count_10[i] = Object.Instantiate( wk_skill ) as GameObject;

				m_skill_item_count_1[i].SetActive( false );
				m_skill_item_count_10[i].SetActive( false );

				// Parenting the digits to the color button makes them hide whenever
				// ChangeSkillIcon hides that button.
				m_skill_item_count_1[i].transform.parent = m_button_stock_col[i].transform;
				m_skill_item_count_10[i].transform.parent = m_button_stock_col[i].transform;
			}

			m_skill_tutorial_end[i] = false;
		}

		// The template is hidden only after every clone has been made.
		wk_obj = GameObject.Find( "SkillSuuji" );
		wk_obj.SetActive( false );
		
		// Stock slot 0 is the button shared by both sets, placed on ButtonAttack1. Its type
		// overlay sits 0.05 lower in z than the anchor.
		wk_obj = GameObject.Find( s_button_attack_name[ 0 ] );
		m_button_stock_col[0].transform.position = wk_obj.transform.position;
		if( m_button_stock_type[0] != null ) m_button_stock_type[0].transform.position = new Vector3( wk_obj.transform.position.x, wk_obj.transform.position.y, wk_obj.transform.position.z - 0.05F );

		// Routes the button's press to TapAttack1 on the UI camera's controller script.
		UIButton uiBtn = m_button_stock_col[0].GetComponent<UIButton>();
		if( uiBtn != null )
		{
			uiBtn.scriptWithMethodToInvoke = m_ui_camera.GetComponent<ActUIControllerScript>() as MonoBehaviour;
			uiBtn.methodToInvoke = s_invoke_name[0];
		}

		// Both sets share the same three anchors. wk_idx = i + j*3 gives stock slots 1 to 3 for j
		// = 0 and 4 to 6 for j = 1; for example i = 2, j = 1 gives slot 5 placed on ButtonAttack3
		// and invoking TapAttack3.
		for( int j = 0 ; j < 2 ; ++j )
		{
			for( int i = 1 ; i < 4 ; ++i )
			{
				int wk_idx = i + j * 3;

				wk_obj = GameObject.Find( s_button_attack_name[ i ] );
				m_button_stock_col[ wk_idx ].transform.position = wk_obj.transform.position;
				if( m_button_stock_type[ wk_idx ] != null ) m_button_stock_type[ wk_idx ].transform.position = wk_obj.transform.position;

				wk_obj = GameObject.Find( s_button_skill_item_suuji_1_name[ i ] );
				m_skill_item_count_1[ wk_idx ].transform.position = wk_obj.transform.position;
				wk_obj = GameObject.Find( s_button_skill_item_suuji_10_name[ i ] );
				m_skill_item_count_10[ wk_idx ].transform.position = wk_obj.transform.position;

				uiBtn = m_button_stock_col[ wk_idx ].GetComponent<UIButton>();
				if( uiBtn != null )
				{
					uiBtn.scriptWithMethodToInvoke = m_ui_camera.GetComponent<ActUIControllerScript>() as MonoBehaviour;
					uiBtn.methodToInvoke = s_invoke_name[ i ];
				}
			}
		}

		// Shows slot 0 plus stock slots 1 to 3 and fills m_button_attack_*. The balloon scripts
		// are not fetched yet at this point, so ChangeSkillIcon's balloon moves do nothing on this
		// call.
		ChangeSkillIcon( ACT_SKILL_SET_TYPE.TYPE_1 );

		// Slot 0's panel stays as found; the teammate panels are hidden until the loop below
		// enables those of present players.
		for( int i = 0 ; i < 4 ; ++i )
		{
			m_status_obj[ i ] = GameObject.Find( s_status_name[ i ] );

			if( i != 0 )
			{
				if( m_status_obj[ i ] != null )
				{
					m_status_obj[ i ].SetActive( false );
				}
			}
		}
		
		// The local player maps to slot 0. Each present teammate gets its panel, its number badge
		// on frame i (its player index) and its face on the normal frame of its m_ai entry.
		for( int i = 0, set = 0 ; i < 4 ; ++i )
		{
			if( i == ActDef.m_self_id )
			{
				m_ui_player[ 0 ].pl_no = i;
			}
			else if( ActDef.act_load_param.player_flag[ i ] == 1 )
			{
				int wk_disp_index = CActMainUI.GetPlayerUiIndex( i );
				
				if( m_status_obj[ wk_disp_index ] != null )
				{
				
					m_status_obj[ wk_disp_index ].SetActive( true );
					
					m_ui_player[ wk_disp_index ].pl_no = i;
					
					m_ui_player[ wk_disp_index ].hukkatu_btn.SetActive( false );
					
					m_player_no[ wk_disp_index ].renderer.enabled = true;
					if( m_player_no[ wk_disp_index ] != null )
					{
						PackedSprite wk_spr = m_player_no[ wk_disp_index ].GetComponent<PackedSprite>();
						
						if( wk_spr != null )
						{
							wk_spr.PlayAnim( 0, i );
							wk_spr.PauseAnim();
						}
					}
					if( m_nakama_obj[ wk_disp_index ] != null )
					{
						m_nakama_obj[ wk_disp_index ].renderer.enabled = true;
						
						PackedSprite wk_spr = m_nakama_obj[ wk_disp_index ].GetComponent<PackedSprite>();
						
						if( wk_spr != null )
						{
							int ai_type = ActMain.m_player[i].m_ai;
							int animationType = s_dicReviveFaceIconAnimeIndex[ai_type][ 0 ];

							wk_spr.PlayAnim( 0, animationType );
							wk_spr.PauseAnim();
						}
					}
				}

				set++;
			}
		}

		// Balloons are active only in the JOB and KING tutorial modes, and only then are their
		// scripts cached. KING mode additionally hides balloon 11.
		for( int i = 0 ; i < 13 ; ++i )
		{
			m_tut_fukidashi_obj[i] = GameObject.Find( s_tut_fukidashi_name[i] );
			
			if( m_tut_fukidashi_obj[i] != null )
			{
				if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB || ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING )
				{
					m_tut_fukidashi_obj[i].SetActive( true );
					m_tut_fukidashi[i] = m_tut_fukidashi_obj[i].GetComponent< TutrialFukidashiAnimationScript >();
				}
				else
				{
					m_tut_fukidashi_obj[i].SetActive( false );
				}
				
				if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING )
				{
					if( i == 11 )
					{
						m_tut_fukidashi_obj[i].SetActive( false );
					}
				}

				if( m_tut_fukidashi[i] != null )
				{
					// Balloons 5, 6, 7 and 9 are moved 1000 units right, beyond the -480 to 480
					// span GetScreenPos maps the screen width to. ChangeSkillIcon and the
					// long-lock timer in Exec move them back by 1000.
					if( i == 5 || i == 6 || i == 7 || i == 9 )
					{
						m_tut_fukidashi[i].gameObject.transform.position = new Vector3(
							1000.0f + m_tut_fukidashi[i].gameObject.transform.position.x,
							m_tut_fukidashi[i].gameObject.transform.position.y,
							m_tut_fukidashi[i].gameObject.transform.position.z );
					}
				}
			}
		}

		// Balloon i+1 carries the tutorial text for stock slot i; for example stock slot 4 fills
		// balloon 5. The text id comes from a table indexed by the skill id in that stock slot.
		for( int i = 1 ; i < 7 ; ++i )
		{
			if( m_tut_fukidashi[ i + 1 ] != null )
			{
				ushort[] data_name_tbl = CActPlayerSkillTutorialData.s_act_skill_tutorial_data_name_tbl;
				ushort tblIndex = data_name_tbl[ (int)ActMain.m_player[ ActDef.m_self_id ].m_skill_stock[ i ] ];
				// string.Format with no arguments only processes brace escapes. The placeholders
				// used elsewhere in this class are full-width braces, so they pass through it
				// unchanged.
				string str = string.Format( MLTable.GetString( tblIndex ) );
				SystemText_ActiveScript systemTextActiveScript = m_tut_fukidashi_obj[ i + 1 ].GetComponentInChildren<SystemText_ActiveScript>();
				if( systemTextActiveScript != null )
				{
					systemTextActiveScript.Text = str;
				}
			}
		}

		// Info, teammate-move, game-over and time windows start hidden, with their countdowns at
		// zero.
		m_window_time = GameObject.Find( "WindowTime" );
		m_window_time.SetActive( false );
		
		m_window_info = GameObject.Find( "WindowInfo" );
		m_window_info.SetActive( false );
		m_window_info_timer = 0.0f;
		
		m_window_nakama = GameObject.Find( "Window_nakamaidouInfo" );
		m_window_nakama.SetActive( false );
		m_window_nakama_timer = 0.0f;

		m_window_game_over = GameObject.Find( "WindowGameOver" );
		m_window_game_over.SetActive( false );
		m_window_game_over_timer = 0.0f;

		wk_obj = GameObject.Find( "SystemText_ActiveTexture3" );
		if( wk_obj ) m_SystemTextTexture3 = wk_obj.GetComponent<SystemText_ActiveManagerScript>();
		
		wk_obj = GameObject.Find( "SystemText_ActiveTexture4" );
		if( wk_obj ) m_SystemTextTexture4 = wk_obj.GetComponent<SystemText_ActiveManagerScript>();

		m_skill_matome = GameObject.Find( "skill_matome" );

		wk_obj = GameObject.Find( "ButtonExit" );
		// Only in KING tutorial mode is the exit button fetched and made unclickable.
		if( ( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING ) && wk_obj != null )
		{
			m_exit_button = wk_obj.GetComponent<UIButton>();
			m_exit_button.controlIsEnabled = false;
		}
		
		m_EffActTresure = GameObject.Find( "eff_act_treasure" );
		m_EffActTresure.SetActive( false );
		
		wk_obj = GameObject.Find( "GuideIcon3" );
		if( wk_obj != null )
		{
			wk_obj.SetActive( false );
		}
		
		// Balloon 12 is hidden in every mode.
		if( m_tut_fukidashi_obj[ 12 ] != null )
		{
			m_tut_fukidashi_obj[ 12 ].SetActive( false );
		}
		
		m_lock_long_draw_time = 0.0f;
		m_lock_long_draw_flag = false;
	}

	/// <summary>
	/// Sets gauge maxima from each computed player's parameters: HP and SP for the local player, HP
	/// alone for present teammates. It uses the same UI slot mapping Create used, and it also hides
	/// the reticle, picks the HARA node and restarts the status paging timer.
	/// </summary>
	public void Init()
	{
		for( int i = 0 ; i < 4 ; ++i )
		{
			CActPlayer pl = ActMain.m_player[i];

			if( pl != null && pl.IsCalc() == true )
			{
				int _disp_index = GetPlayerUiIndex( i );
				
				if( i == ActDef.m_self_id )
				{
					m_ui_player[ _disp_index ].hp_gauge.SetMaximum( pl.m_param.hp );
					m_ui_player[ _disp_index ].sp_gauge.SetMaximum( pl.m_param.sp );
				}
				else if( ActDef.act_load_param.player_flag[ i ] == 1 )
				{
					m_ui_player[ _disp_index ].hp_gauge.SetMaximum( pl.m_param.hp );
				}
			}
		}

		// ターゲットライン作成
		m_target.renderer.enabled = false;
		// ターゲットノード
		m_target_node = ACT_NODE.HARA;

		m_status_timer = 0.0f;
	}
	
	/// <summary>
	/// Per-frame HUD refresh. It sets gauge values, pages status icons for players and the current
	/// enemy, redraws item counts, enables the three switchable skill buttons only when their skill
	/// can be used, and advances the window timers.
	/// </summary>
	public void Exec()
	{
		for( int i = 0; i < 4; ++i )
		{
			CActPlayer pl = ActMain.m_player[i];

			if( pl != null && pl.IsCalc() == true )
			{
				if( i == ActDef.m_self_id )
				{
					// The local player always occupies slot 0, so no index lookup is needed here.
					m_ui_player[ 0 ].hp_gauge.Set( pl.m_hp );
					m_ui_player[ 0 ].sp_gauge.Set( pl.m_sp );

					// ステータス表示
					int status_cnt = pl.GetStatusIconTypeCount();

					// Pages needed is the ceiling of status_cnt / per page, computed as (cnt-1)/N
					// + 1. With 11 icons and N = 8 that is 10/8 + 1 = 2 pages. With 0 icons, -1/8
					// truncates to 0, which gives 1 page, so the modulo below never divides by
					// zero.
					int mado = ( (status_cnt - 1) / STATUS_DRAW_COUNT_MY ) + 1;
					// acnt counts whole STATUS_DRAW_TIME periods elapsed and madoban is the
					// current page. At 5.3 s, acnt = 2 and the page is 0; at 7 s, acnt = 3 and
					// page 1 shows the ninth to eleventh icons.
					int acnt = (int)( m_status_timer / STATUS_DRAW_TIME );
					int madoban = acnt % mado;

					int count = 0;
					int status_draw_no = 0;

					// All icon slots are hidden first, so icons left over from a longer page do
					// not remain visible.
					for( int j = 0; j < STATUS_DRAW_COUNT_MY; ++j )
					{
						m_ui_player[ 0 ].status[j].renderer.enabled = false;
					}

					// Scans the 18 icon types in order. count numbers the icons present, and those
					// on the current page fill slots from 0 upward with frame j, the icon type.
					for( int j = 0; j < 18; ++j )
					{
						int is_exist_icon = pl.GetStatusIconCount( ( ACT_ST_ICON_TYPE )( sbyte )j );
						if( is_exist_icon > 0 )
						{
							if( count >= madoban * STATUS_DRAW_COUNT_MY && count < ( madoban + 1 ) * STATUS_DRAW_COUNT_MY )
							{
								m_ui_player[ 0 ].status[status_draw_no].renderer.enabled = true;
								
								PackedSprite wk_spr = m_ui_player[ 0 ].status[status_draw_no].GetComponent<PackedSprite>();
								
								wk_spr.PlayAnim( 0, j );
								wk_spr.PauseAnim();

								status_draw_no++;
							}
							count++;
						}
					}
				}
				else if( ActDef.act_load_param.player_flag[ i ] == 1 )
				{
					int _disp_index = GetPlayerUiIndex( i );

					m_ui_player[ _disp_index ].hp_gauge.Set( pl.m_hp );

					// ステータス表示
					int status_cnt = pl.GetStatusIconTypeCount();

					// Same paging as for the local player, but with four icons per page in the
					// teammate's slot.
					int mado = ( (status_cnt - 1) / STATUS_DRAW_COUNT_FR ) + 1;
					int acnt = (int)( m_status_timer / STATUS_DRAW_TIME );
					int madoban = acnt % mado;

					int count = 0;
					int status_draw_no = 0;

					for( int j = 0; j < STATUS_DRAW_COUNT_FR; ++j )
					{
						m_ui_player[ _disp_index ].status[j].renderer.enabled = false;
					}

					for( int j = 0; j < 18; ++j )
					{
						int is_exist_icon = pl.GetStatusIconCount( ( ACT_ST_ICON_TYPE )( sbyte )j );
						if( is_exist_icon > 0 )
						{
							if( count >= madoban * STATUS_DRAW_COUNT_FR && count < ( madoban + 1 ) * STATUS_DRAW_COUNT_FR )
							{
								m_ui_player[ _disp_index ].status[status_draw_no].renderer.enabled = true;
								
								PackedSprite wk_spr = m_ui_player[ _disp_index ].status[status_draw_no].GetComponent<PackedSprite>();
								
								wk_spr.PlayAnim( 0, j );
								wk_spr.PauseAnim();

								status_draw_no++;
							}
							count++;
						}
					}

				}
			}
		}

		// The enemy panel follows the character recorded on the local player through
		// m_last_ch_type and m_last_en_idx; a negative index means there is none.
		ACT_CHARA_TYPE enemy_type = ActMain.m_player[ActDef.m_self_id].m_last_ch_type;
		int enemy_idx = ActMain.m_player[ActDef.m_self_id].m_last_en_idx;

		bool _draw_no_data = false;

		if( enemy_idx >= 0 )
		{
			if( enemy_type == ACT_CHARA_TYPE.ENEMY )
			{
				CActEnemy en = ActMain.m_enemy[enemy_idx];

				if( en != null && en.IsCalc() == true )
				{
					m_enemy.hp_gauge.SetMaximum( en.m_param.hp );
					m_enemy.hp_gauge.Set( en.m_hp );

					// The name is rebuilt only when the job changes, and resetting job to -1
					// forces a rebuild on the next enemy.
					if( m_enemy.job != en.m_job )
					{
						m_enemy.job = en.m_job;

						m_enemy.sprite_name.gameObject.SetActive( true );

						ChangeEnemyName( ACT_CHARA_TYPE.ENEMY, en.m_job );
					}

					// ステータス表示
					int status_cnt = en.GetStatusIconTypeCount();
					
					// The enemy uses the same page arithmetic with eight icons per page.
					int mado = ( (status_cnt - 1) / STATUS_DRAW_COUNT_EN ) + 1;
					int acnt = (int)( m_status_timer / STATUS_DRAW_TIME );
					int madoban = acnt % mado;
					
					int count = 0;
					int status_draw_no = 0;

					for( int i = 0; i < STATUS_DRAW_COUNT_EN; ++i )
					{
						m_enemy.status[i].renderer.enabled = false;
					}

					for( int i = 0; i < 18; ++i )
					{
						int is_exist_icon = en.GetStatusIconCount( ( ACT_ST_ICON_TYPE )( sbyte )i );
						if( is_exist_icon > 0 )
						{
							if( count >= madoban * STATUS_DRAW_COUNT_EN && count < ( madoban + 1 ) * STATUS_DRAW_COUNT_EN )
							{
								m_enemy.status[status_draw_no].renderer.enabled = true;
								
								PackedSprite wk_spr = m_enemy.status[status_draw_no].GetComponent<PackedSprite>();
								
								wk_spr.PlayAnim( 0, i );
								wk_spr.PauseAnim();

								status_draw_no++;
							}
							count++;
						}
					}
				}
				else
				{
					_draw_no_data = true;
				}
			}
			else if( enemy_type == ACT_CHARA_TYPE.ENEMY_BOSS )
			{
				CActEnemyBoss eb = ActMain.m_boss[enemy_idx];
				
				if( eb != null && eb.IsCalc() == true )
				{
					m_enemy.hp_gauge.SetMaximum( eb.m_param.hp );
					m_enemy.hp_gauge.Set( eb.m_hp );
					if( m_enemy.job != eb.m_job )
					{
						m_enemy.job = eb.m_job;
						
						m_enemy.sprite_name.gameObject.SetActive( true );
						
						ChangeEnemyName( ACT_CHARA_TYPE.ENEMY_BOSS, eb.m_job );
					}

					// ステータス表示
					int status_cnt = eb.GetStatusIconTypeCount();
					
					int mado = ( (status_cnt - 1) / STATUS_DRAW_COUNT_EN ) + 1;
					int acnt = (int)( m_status_timer / STATUS_DRAW_TIME );
					int madoban = acnt % mado;
					
					int count = 0;
					int status_draw_no = 0;

					for( int i = 0; i < STATUS_DRAW_COUNT_EN; ++i )
					{
						m_enemy.status[i].renderer.enabled = false;
					}

					for( int i = 0; i < 18; ++i )
					{
						int is_exist_icon = eb.GetStatusIconCount( ( ACT_ST_ICON_TYPE )( sbyte )i );
						if( is_exist_icon > 0 )
						{
							if( count >= madoban * STATUS_DRAW_COUNT_EN && count < ( madoban + 1 ) * STATUS_DRAW_COUNT_EN )
							{
								m_enemy.status[status_draw_no].renderer.enabled = true;
								
								PackedSprite wk_spr = m_enemy.status[status_draw_no].GetComponent<PackedSprite>();
								
								wk_spr.PlayAnim( 0, i );
								wk_spr.PauseAnim();

								status_draw_no++;
							}
							count++;
						}
					}
				}
			}
			else
			{
				_draw_no_data = true;
			}
		}
		else
		{
			_draw_no_data = true;
		}

		// With no enemy data the panel is cleared: the name is hidden, the gauge is set to 0, and
		// job is reset so the next target's name is redrawn.
		if( _draw_no_data == true )
		{
			m_enemy.job = -1;

			m_enemy.sprite_name.gameObject.SetActive( false );
			
			m_enemy.hp_gauge.Set( 0 );
		}

		// Every count digit is hidden, and then only the visible set's counts are drawn again.
		for( int i = 0 ; i < 7 ; ++i )
		{
			m_skill_item_count_1[i].SetActive( false );
			m_skill_item_count_10[i].SetActive( false );
		}

		// TYPE_1 reads stock and count slots 1 to 3; the other set reads slots i + 4 - 1, so i = 1
		// reads slot 4.
		if( ActMain.m_player[ ActDef.m_self_id ].m_skill_set_type == ACT_SKILL_SET_TYPE.TYPE_1 )
		{
			for( int i = 1 ; i < 4 ; ++i )
			{
				SetSkillItemCount( i, i, ActDef.act_sim_data.skill_item_count[i] );
			}
		}
		else
		{
			for( int i = 1 ; i < 4 ; ++i )
			{
				SetSkillItemCount( i, i + 4 - 1, ActDef.act_sim_data.skill_item_count[i + 4 - 1] );
			}
		}

		// Buttons 1 to 3 are checked against the next motion for their frame slot. A button is
		// enabled only when the SP, item and target checks all return 1, and it is left unchanged
		// when there is no next state or no skill data. Button 0 is never checked here.
		for( int i = 1 ; i < 4 ; ++i )
		{
			ACT_MOTION_PL_STATE st = ACT_MOTION_PL_STATE.NONE;
			ACT_MOTION_PL_STATE md = ACT_MOTION_PL_STATE.NONE;

			int rt = 0;
			int id = 0;

			ACT_SKILL_WAKU waku = (ACT_SKILL_WAKU)i;

			int cpnt = 0;
			int jump = 0;
		
			ACT_PL_SKILL skill_type = ACT_PL_SKILL.WARRI_01_ATTACK01;

			ActPlayerSkillData skill_data = new ActPlayerSkillData();
			
			// Most of these locals exist only to receive the ref outputs; st and skill_type are
			// the ones read.
			ActMain.m_player[ActDef.m_self_id].GetNextMotionStateSkillWaku( ref st, ref md, ref skill_type, ref jump, ref rt, ref cpnt, ref id, ref skill_data, waku );
			
			ActPlayerSkillData skill_detail = ActLoadData.GetActPlayerSkillData( skill_type );

			if( st != ACT_MOTION_PL_STATE.NONE && skill_detail != null )
			{
				int is_sp_ok = ActMain.m_player[ActDef.m_self_id].IsSpOk( st, waku );
				int is_item_ok = ActMain.m_player[ActDef.m_self_id].IsItemOk( skill_detail, waku, ActMain.m_player[ ActDef.m_self_id ].m_skill_set_type );
				int is_tgt_ok = ActMain.m_player[ ActDef.m_self_id ].IsTgtOk( skill_detail );

				UIButton ui_button = m_button_attack_col[ i ].GetComponent<UIButton>();

				if( is_sp_ok == 1 && is_item_ok == 1 && is_tgt_ok == 1 )
				{
					ui_button.controlIsEnabled = true;
				}
				else
				{
					ui_button.controlIsEnabled = false;
				}
			}
		}
			
		// The paging timer advances after this frame's icons are drawn, so pages change on
		// STATUS_DRAW_TIME boundaries of accumulated time.
		m_status_timer += Time.deltaTime;
		
		// Each window closes on the frame its countdown crosses zero. Because the timer then stays
		// at zero or below, the check stops running until a Set* method restarts it.
		if( 0 < m_window_info_timer )
		{
			m_window_info_timer -= Time.deltaTime;
			if( m_window_info_timer <= 0.0f )
			{
				m_window_info.SetActive( false );
			}
		}
		
		if( 0 < m_window_nakama_timer )
		{
			m_window_nakama_timer -= Time.deltaTime;
			
			if( m_window_nakama_timer <= 0.0f )
			{
				m_window_nakama.SetActive( false );
			}
		}

		if( 0 < m_window_game_over_timer )
		{
			m_window_game_over_timer -= Time.deltaTime;
			
			if( m_window_game_over_timer <= 0.0f )
			{
				m_window_game_over.SetActive( false );
			}
		}
		
		// On expiry, balloon 9 moves -1000 in x, undoing the +1000 shift Create gave it.
		if( m_lock_long_draw_flag == true && 0 < m_lock_long_draw_time )
		{
			m_lock_long_draw_time -= Time.deltaTime;
			if( m_lock_long_draw_time <= 0.0f )
			{
				if( m_tut_fukidashi[9] != null )
				{
					Vector3 pos = m_tut_fukidashi[9].gameObject.transform.position;
					
					m_tut_fukidashi[9].gameObject.transform.position = new Vector3(
						-1000.0f + pos.x,
						pos.y,
						pos.z );
				}
			}
		}
	}

	/// <summary>
	/// Runs after Exec to place world-anchored UI: player markers, chat balloons, the reticle and
	/// the teammate cursor.
	/// </summary>
	public void LateExec()
	{
		// Nothing is placed during BOSS_IN, or while the STAGE_START counter is still 4 or less.
		if( ActMain.m_mode == ACT_MODE.BOSS_IN || ( ActMain.m_mode == ACT_MODE.STAGE_START && ActMain.m_mode_counter <= 4 ) )
		{
			return;
		}

		// Players that are computed, or waiting while dead, get a marker at their VECTOR node. All
		// others have their marker turned off.
		foreach( CActPlayer pl in ActMain.m_player )
		{
			if( pl != null )
			{
				if( pl.IsCalc() == true || pl.IsCalc_dead_wait() == true )
				{
					Vector3 pos = pl.m_model.GetNodePos( ACT_NODE.VECTOR );

					Vector3 dist = ActMain.ActUI.SetActivePlayerMaker( pl.m_index, pos );

					// A teammate waiting while dead gets its chat balloon placed without a world
					// position. Every other case passes the marker position and the offset
					// SetActivePlayerMaker returned.
					if( pl.m_index != ActDef.m_self_id && pl.IsCalc_dead_wait() == true )
					{
						ActMain.ActUI.CalcTranslateChatBalloon(pl.m_index);
					}
					else
					{
						ActMain.ActUI.CalcTranslateChatBalloon(pl.m_index, pos, dist);
					}
				}
				else
				{
					ActMain.ActUI.SetNonActivePlayerMaker( pl.m_index );
				}
			}
		}

		m_target.renderer.enabled = false;
		int target_idx = -1;
		// The reticle is shown only for TARGET and TARGET_LOCK cameras that have a target
		// character and a valid node. It keeps its own z so its draw depth does not change.
		if( ActMain.m_camera.m_tgt_data.type == ACT_CAMERA_TYPE.TARGET ||
		    ActMain.m_camera.m_tgt_data.type == ACT_CAMERA_TYPE.TARGET_LOCK )
		{
			if( ActMain.m_camera.m_target_chara != null && m_target_node != (ACT_NODE)(-1) )
			{
				m_target.renderer.enabled = true;

				Vector3 pos = GetScreenPos( ActMain.m_camera.m_target_chara.m_model.GetNodePos( m_target_node ) );
				pos = new Vector3( pos.x, pos.y, m_target.transform.position.z );
				
				m_target.transform.position = pos;
				
				// When the target is a player, its UI slot is recorded, and the loop below lights
				// only that slot's face cursor.
				if( ActMain.m_camera.m_target_chara_type == ACT_CHARA_TYPE.PLAYER )
				{
					if( ActMain.m_camera.m_target_chara_idx != -1 )
					{
						target_idx = GetPlayerUiIndex( ActMain.m_camera.m_target_chara_idx );	
					}
				}
			}
		}
		
		for( int i = 0 ; i < 4 ; ++i )
		{
			if( m_nakama_button_cursor[i] != null )
			{
				if( target_idx == i )
				{
					m_nakama_button_cursor[i].SetActive( true );
				}
				else
				{
					m_nakama_button_cursor[i].SetActive( false );
				}
			}
		}
	}

	/// <summary>
	/// Projects a world point into the HUD's coordinate space. Camera.main gives pixels, x is
	/// rescaled to a 960-wide span centred on 0 (-480 to 480), y is rescaled to a height of aspect
	/// * 640 centred on 0 and then raised by 3000, and z is kept as returned, positive in front of
	/// the camera.
	/// </summary>
	public static Vector3 GetScreenPos(Vector3 pos)
	{
		Vector3 outPos = Camera.main.WorldToScreenPoint( pos );
		float aspectRatio = AppGlobal.GetDeviceAspectRatio();
		
		float orthographicSize = aspectRatio * 640;
		
		// With Screen.width = 1920, a pixel x of 1440 becomes 1440*960/1920 - 480 = 240. The
		// screen centre always maps to x = 0 and y = 3000.
		outPos.Set( outPos.x * 960 / Screen.width - 480, outPos.y * orthographicSize / Screen.height -1.0f * orthographicSize * 0.5f, outPos.z );
		outPos.Set( outPos.x, outPos.y + 3000.0f, outPos.z );

		return outPos;
	}

	/// <summary>
	/// True only for points in front of the camera (z &gt; 0) whose mapped x lies strictly inside
	/// -450 to 450, a little narrower than the ±480 screen span; y is not checked.
	/// </summary>
	public bool IsInScreen(Vector3 pos)
	{
		Vector3 outPos = GetScreenPos(pos);
		if( outPos.z > 0.0f )
		{
			// The 450 limit applies to the mapped x only.
			float disp = 450.0f;
			if( outPos.x > -disp &&
			    outPos.x < disp )
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Spawns one digit object per significant digit of |damage|, centred over the projected hit
	/// point. The digits rise by their script's MoveDist, and higher digits start later.
	/// </summary>
	public void SetDamage( Vector3 pos, int damage, bool pl_flag, ACT_DAMAGE_TYPE damage_type )
	{
		// Zero spawns nothing.
		if( damage == 0 )
		{
			return;
		}

		Vector3 dmg_pos = GetScreenPos( pos );
		
		int wk_damage = ActDef.ActAbsI( damage );
		int one_width = 18;
		
		int seta = 0;
		GameObject[] dmg_obj = new GameObject[DAMAGE_KETA_MAX];
		for( int i = 0 ; i < DAMAGE_KETA_MAX ; ++i )
		{
			// Digits are peeled off from the ones place upward. A zero digit with nothing above it
			// is skipped unless it is the ones digit, so all skipped indices lie above seta and
			// dmg_obj[0..seta] are all filled.
			int aneme = wk_damage % 10;
			wk_damage /= 10;
			
			// For 305: i = 0 gives 5, i = 1 gives 0 (kept, because 3 remains above it), i = 2
			// gives 3, and i = 3 gives 0 with nothing left, so it is skipped and seta = 2.
			if( aneme == 0 && wk_damage == 0 && i != 0 )
			{
				continue;
			}

			GameObject prefab = null;

			// Prefab choice: any negative value uses the r digits; positive player hits use the p
			// digits; positive armor breaks use the L digits at 28 units wide; everything else
			// uses the normal digits.
			if( damage >= 0 )
			{
				if( pl_flag == true )
				{
					prefab = m_damage_p_prefab;
				}
				else
				{
					if( damage_type == ACT_DAMAGE_TYPE.ARMOR_BREAK || damage_type == ACT_DAMAGE_TYPE.EFT_EM_ARMOR_BREAK )
					{
						one_width = 28;
						prefab = m_damage_l_prefab;
					}
					else
					{
						prefab = m_damage_prefab;
					}
				}
			}
			else
			{
				prefab = m_damage_r_prefab;
			}
			
			dmg_obj[i] = Object.Instantiate( prefab ) as GameObject;
			DamageAnimationScript _damage_obj =  dmg_obj[i].GetComponent< DamageAnimationScript >();
			_damage_obj.m_parent_obj = dmg_obj[i];
			seta = i;

			PackedSprite wk_spr = dmg_obj[i].GetComponent< PackedSprite >();

			wk_spr.PlayAnim( 0, aneme );
			wk_spr.PauseAnim();
		}
		
		// The start offset centres the row of digits: for 305 at a width of 18, -2*9 = -18, so the
		// hundreds digit sits at -18, the tens at 0 and the ones at +18.
		float wk_seta = -( seta * ( one_width / 2.0f ) );
		
		// Walks from the highest digit down to the ones place, so the leftmost digit is placed
		// first.
		for( int i = seta ; 0 <= i ; --i )
		{
			if( dmg_pos.z > 0.0f )
			{
				dmg_pos = new Vector3( dmg_pos.x, dmg_pos.y, dmg_obj[i].transform.position.z );
				dmg_obj[i].transform.position = dmg_pos;
				
				dmg_obj[i].transform.position = new Vector3(
					dmg_obj[i].transform.position.x + wk_seta,
					dmg_obj[i].transform.position.y + 50.0f,
					dmg_obj[i].transform.position.z );

				DamageAnimationScript dmg_script = dmg_obj[i].GetComponent< DamageAnimationScript >();
				dmg_script.target_y = dmg_obj[i].transform.position.y + dmg_script.MoveDist;

				// Rising is staggered by index: in 305 the hundreds digit waits 0.04 s and the
				// ones digit starts at once.
				dmg_script.move_wait = i * 0.02f;
				                                                                                
				wk_seta += one_width;
			}
		}
	}

	/// <summary>
	/// Spawns one floating status-change label whose frame is the enum value; NONE does nothing.
	/// </summary>
	public void SetStatusChangeMoji( Vector3 pos, ACT_STATUS_CHANGE_MOJI st_moji )
	{
		if( st_moji == ACT_STATUS_CHANGE_MOJI.NONE )
		{
			return;
		}

		Vector3 wk_pos = GetScreenPos( pos );

		// Only points in front of the camera spawn a label.
		if( wk_pos.z > 0.0f )
		{
			GameObject wk_obj = Object.Instantiate( m_status_change_moji ) as GameObject;

			wk_pos = new Vector3( wk_pos.x, wk_pos.y, wk_obj.transform.position.z );
			wk_obj.transform.position = wk_pos;
			
			StatusChangeAnimationScript chng_scr = wk_obj.GetComponent< StatusChangeAnimationScript >();
			chng_scr.target_y = wk_obj.transform.position.y + chng_scr.MoveDist;
			chng_scr.m_parent_obj = wk_obj;

			PackedSprite wk_spr = wk_obj.GetComponent< PackedSprite >();

			wk_spr.PlayAnim( 0, (int)st_moji );
			wk_spr.PauseAnim();

			wk_obj = null;
		}
	}

	public void Set2dOff()
	{
		m_ui_camera.enabled = false;
	}

	public void Set2dOn()
	{
		m_ui_camera.enabled = true;
	}

	/// <summary>
	/// Shows the shared slot-0 button plus either stock slots 1 to 3 (TYPE_1) or 4 to 6, and points
	/// m_button_attack_* at them so Exec and the item counts act on what is visible. It also slides
	/// unfinished tutorial balloons between the two sets.
	/// </summary>
	public void ChangeSkillIcon( ACT_SKILL_SET_TYPE skill_set_type )
	{
		for( int i = 0 ; i < 7 ; ++i )
		{
			m_button_stock_col[i].SetActive( false );
			if( m_button_stock_type[i] != null ) m_button_stock_type[i].SetActive( false );
			m_skill_item_count_1[i].SetActive( false );
			m_skill_item_count_10[i].SetActive( false );
		}
		
		m_button_stock_col[0].SetActive( true );
		if( m_button_stock_type[0] != null ) m_button_stock_type[0].SetActive( true );
		
		// Slot 0 is the same button in both sets.
		m_button_attack_col[0] = m_button_stock_col[0];
		m_button_attack_type[0] = m_button_stock_type[0];
		
		// For each visible overlay the type frame is set from the skill data. A missing
		// PackedSprite triggers ActDef.DEBUG_BREAK.
		if( skill_set_type == ACT_SKILL_SET_TYPE.TYPE_1 )
		{
			for( int i = 1 ; i < 4 ; ++i )
			{
				m_button_attack_col[ i ] = m_button_stock_col[ i ];
				m_button_attack_col[ i ].SetActive( true );
				
				m_button_attack_type[i] = m_button_stock_type[i];
				if( m_button_attack_type[i] != null )
				{
					m_button_attack_type[i].SetActive( true );
					
					ActPlayerSkillData sk = ActLoadData.GetActPlayerSkillData( ActMain.m_player[ActDef.m_self_id].m_skill_stock[i] );
					
					if( sk.skill_icon_type_idx != SK_TYPE_ID_NONE )
					{
						PackedSprite wk_spr = m_button_attack_type[i].GetComponent< PackedSprite >();
						
						if( wk_spr != null )
						{
							wk_spr.PlayAnim( 0, (int)sk.skill_icon_type_idx );
							wk_spr.PauseAnim();
						}
						else
						{
							ActDef.DEBUG_BREAK();
						}
					}
				}
			}
		}
		else
		{
			for( int i = 1 ; i < 4 ; ++i )
			{
				m_button_attack_col[ i ] = m_button_stock_col[ i + 4 - 1 ];
				m_button_attack_col[ i ].SetActive( true );
				
				m_button_attack_type[i] = m_button_stock_type[i + 4 - 1];
				if( m_button_attack_type[i] != null )
				{
					m_button_attack_type[i].SetActive( true );
					
					int wk_idx = i + 4 - 1;
					
					ActPlayerSkillData sk = ActLoadData.GetActPlayerSkillData( ActMain.m_player[ActDef.m_self_id].m_skill_stock[wk_idx] );
					
					if( sk.skill_icon_type_idx != SK_TYPE_ID_NONE )
					{
						
						PackedSprite wk_spr = m_button_attack_type[i].GetComponent< PackedSprite >();
						
						if( wk_spr != null )
						{
							wk_spr.PlayAnim( 0, (int)sk.skill_icon_type_idx );
							wk_spr.PauseAnim();
						}
						else
						{
							ActDef.DEBUG_BREAK();
						}
					}
					
				}
			}
		}

		// Balloons 2 to 4 belong to stock slots 1 to 3 and balloons 5 to 7 to slots 4 to 6; each
		// moves only while flag balloon-1 is false. TYPE_1 sends 5 to 7 right by 1000 and 2 to 4
		// left by 1000; the other set does the reverse. The moves are relative, so positions stay
		// correct only while calls alternate between the two sets.
		for( int i = 0 ; i < 13 ; ++i )
		{
			if( m_tut_fukidashi[i] != null )
			{
				if( skill_set_type == ACT_SKILL_SET_TYPE.TYPE_1 )
				{
					if( i == 5 )
					{
						if( m_skill_tutorial_end[4] != true )
						{
							Vector3 pos = m_tut_fukidashi[i].gameObject.transform.position;
							
							m_tut_fukidashi[i].gameObject.transform.position = new Vector3(
								1000.0f + pos.x,
								pos.y,
								pos.z );
						}
					}
					else if( i == 6 )
					{
						if( m_skill_tutorial_end[5] != true )
						{
							Vector3 pos = m_tut_fukidashi[i].gameObject.transform.position;
							
							m_tut_fukidashi[i].gameObject.transform.position = new Vector3(
								1000.0f + pos.x,
								pos.y,
								pos.z );
						}
					}
					else if( i == 7 )
					{
						if( m_skill_tutorial_end[6] != true )
						{
							Vector3 pos = m_tut_fukidashi[i].gameObject.transform.position;
							
							m_tut_fukidashi[i].gameObject.transform.position = new Vector3(
								1000.0f + pos.x,
								pos.y,
								pos.z );
						}
					}
					else if( i == 2 )
					{
						if( m_skill_tutorial_end[1] != true )
						{
							Vector3 pos = m_tut_fukidashi[i].gameObject.transform.position;
							
							m_tut_fukidashi[i].gameObject.transform.position = new Vector3(
								-1000.0f + pos.x,
								pos.y,
								pos.z );
						}
					}
					else if( i == 3 )
					{
						if( m_skill_tutorial_end[2] != true )
						{
							Vector3 pos = m_tut_fukidashi[i].gameObject.transform.position;
							
							m_tut_fukidashi[i].gameObject.transform.position = new Vector3(
								-1000.0f + pos.x,
								pos.y,
								pos.z );
						}
					}
					else if( i == 4 )
					{
						if( m_skill_tutorial_end[3] != true )
						{
							Vector3 pos = m_tut_fukidashi[i].gameObject.transform.position;
							
							m_tut_fukidashi[i].gameObject.transform.position = new Vector3(
								-1000.0f + pos.x,
								pos.y,
								pos.z );
						}
					}
				}
				else
				{
					if( i == 5 )
					{
						if( m_skill_tutorial_end[4] != true )
						{
							Vector3 pos = m_tut_fukidashi[i].gameObject.transform.position;
							
							m_tut_fukidashi[i].gameObject.transform.position = new Vector3(
								-1000.0f + pos.x,
								pos.y,
								pos.z );
						}
					}
					else if( i == 6 )
					{
						if( m_skill_tutorial_end[5] != true )
						{
							Vector3 pos = m_tut_fukidashi[i].gameObject.transform.position;
							
							m_tut_fukidashi[i].gameObject.transform.position = new Vector3(
								-1000.0f + pos.x,
								pos.y,
								pos.z );
						}
					}
					else if( i == 7 )
					{
						if( m_skill_tutorial_end[6] != true )
						{
							Vector3 pos = m_tut_fukidashi[i].gameObject.transform.position;
							
							m_tut_fukidashi[i].gameObject.transform.position = new Vector3(
								-1000.0f + pos.x,
								pos.y,
								pos.z );
						}
					}
					else if( i == 2 )
					{
						if( m_skill_tutorial_end[1] != true )
						{
							Vector3 pos = m_tut_fukidashi[i].gameObject.transform.position;
							
							m_tut_fukidashi[i].gameObject.transform.position = new Vector3(
								1000.0f + pos.x,
								pos.y,
								pos.z );
						}
					}
					else if( i == 3 )
					{
						if( m_skill_tutorial_end[2] != true )
						{
							Vector3 pos = m_tut_fukidashi[i].gameObject.transform.position;
							
							m_tut_fukidashi[i].gameObject.transform.position = new Vector3(
								1000.0f + pos.x,
								pos.y,
								pos.z );
						}
					}
					else if( i == 4 )
					{
						if( m_skill_tutorial_end[3] != true )
						{
							Vector3 pos = m_tut_fukidashi[i].gameObject.transform.position;
							
							m_tut_fukidashi[i].gameObject.transform.position = new Vector3(
								1000.0f + pos.x,
								pos.y,
								pos.z );
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Draws a stock slot's item count when IsSkillItemType accepts the skill's icon type and
	/// count. The ones digit always shows, the tens digit only from 10 up; for example 37 shows 3
	/// and 7, and 7 shows only 7.
	/// </summary>
	public void SetSkillItemCount( int waku_idx, int stock_idx, int count )
	{
		ActPlayerSkillData skill_detail = ActLoadData.GetActPlayerSkillData( ActMain.m_player[ActDef.m_self_id].m_skill_stock[stock_idx] );
		
		if( CActCharaBase.IsSkillItemType( skill_detail.skill_icon_type, count ) == true )
		{
			int one_ketta = count % 10;
			int ten_ketta = ( count / 10 );

			m_skill_item_count_1[stock_idx].SetActive( true );
			
			PackedSprite wk_spr_1 = m_skill_item_count_1[stock_idx].GetComponent< PackedSprite >();
				
			wk_spr_1.PlayAnim( 0, one_ketta );
			wk_spr_1.PauseAnim();
			
			if( ten_ketta > 0 )
			{
				m_skill_item_count_10[stock_idx].SetActive( true );
				
				PackedSprite wk_spr_2 = m_skill_item_count_10[stock_idx].GetComponent< PackedSprite >();
				
				wk_spr_2.PlayAnim( 0, ten_ketta );
				wk_spr_2.PauseAnim();
			}
		}
	}

	public void CreateEnemyName( ACT_TOWER tower_id, int kaisou )
	{
	}

	/// <summary>
	/// Sets the enemy name text from the job, cast through short to the enemy or boss job enum.
	/// Other character types leave the text unchanged.
	/// </summary>
	public void ChangeEnemyName( ACT_CHARA_TYPE chara_type, int job )
	{
		switch( chara_type )
		{
		case ACT_CHARA_TYPE.ENEMY:
			m_enemy.sprite_name.Text = CActCharaBase.GetActEnemyDataName( (ACT_EN_JOB)(short)job );
			break;
		case ACT_CHARA_TYPE.ENEMY_BOSS:
			m_enemy.sprite_name.Text = CActCharaBase.GetActEnemyBossDataName( (ACT_ENB_JOB)(short)job );
			break;
		}
	}

	/// <summary>
	/// Instantiates one dialog by type and fills its texts. It returns true on error (missing
	/// prefab array or prefab) and false otherwise; OpenDialog inverts this value.
	/// </summary>
	public bool OpenWindow( ACT_WINDOW_TYPE wnd_type, int tgt_pl_id )
	{
		bool _is_error = false;
		
		// An already open window, or a window state other than NONE, triggers DEBUG_BREAK. The old
		// window is then destroyed and the state reset, so at most one dialog exists at a time.
		if( ActMain.m_wnd_state != ACT_WND_STATE.NONE || m_wnd != null )
		{
			ActDef.DEBUG_BREAK();
			
			if( m_wnd != null )
			{
				GameObject.Destroy( m_wnd );
				m_wnd = null;
			}
			
			ActMain.m_wnd_state = ACT_WND_STATE.NONE;
		}

		if( m_wnd_prefab == null )
		{
			ActDef.DEBUG_BREAK();
			_is_error = true;
			return _is_error;
		}

		// The enum value directly indexes the prefab array loaded from s_window_name.
		if( m_wnd_prefab[ (int)wnd_type ] == null )
		{
			ActDef.DEBUG_BREAK();
			_is_error = true;
			return _is_error;
		}

		m_wnd = Object.Instantiate( m_wnd_prefab[ (int)wnd_type ] ) as GameObject;

		if( m_wnd != null )
		{
			m_wnd.transform.parent = m_ui_camera.transform;
			
			// Every button in the window calls into the UI camera's ActUIControllerScript; the
			// method names come from the prefab itself.
			UIButton[] ui_buttons = m_wnd.GetComponentsInChildren<UIButton>();
			if( ui_buttons != null )
			{
				foreach( UIButton ui_button in ui_buttons )
				{
					if( ui_button != null )
					{
						ui_button.scriptWithMethodToInvoke = m_ui_camera.GetComponent<ActUIControllerScript>() as MonoBehaviour;
					}
				}
			}

			switch( wnd_type )
			{
			case ACT_WINDOW_TYPE.REVIVE_A:
				ActReviveSelect _wnd_a = m_wnd.GetComponent<ActReviveSelect>();
				_wnd_a.SetText_Point( ActDef.act_sim_data.shutugeki[ActDef.m_self_id] );
				break;
		
			case ACT_WINDOW_TYPE.REVIVE_B:
				ActReviveSelect _wnd_b = m_wnd.GetComponent<ActReviveSelect>();
				_wnd_b.SetText_Point( ActDef.act_sim_data.shutugeki[ActDef.m_self_id] );
				break;

			case ACT_WINDOW_TYPE.REVIVE_FRIEND_A:
				string wk_msg_1_a = string.Format( MLTable.GetString( 2509 ) );
				string wk_msg_2_a = string.Format( MLTable.GetString( 2510 ) );
				string wk_txt_a = string.Format( MLTable.GetString( 2515 ) );
				string wk_msg2_a = string.Format( MLTable.GetString( 2511 ) );
				
				// ｛番号｝ receives the target player shown 1-based (player 0 appears as 1), and ｛数値｝
				// receives the local player's shutugeki value.
				int n1 = tgt_pl_id + 1;
				wk_msg_1_a = wk_msg_1_a.Replace( "｛番号｝", n1.ToString() );
				wk_txt_a = wk_txt_a.Replace( "｛数値｝", ActDef.act_sim_data.shutugeki[ActDef.m_self_id].ToString() );
				
				SetMultiTableMessageSystemTextTex( "text_msg_1_revf_a", wk_msg_1_a, m_SystemTextTexture3 );
				SetMultiTableMessageSystemTextTex( "text_msg_2_revf_a", wk_msg_2_a, m_SystemTextTexture4 );
				SetMultiTableMessageSystemTextTex( "text_shutugeki_revf_a", wk_txt_a, m_SystemTextTexture3 );
				SetMultiTableMessageSystemTextTex( "text_msg2_revf_a", wk_msg2_a, m_SystemTextTexture4 );
				break;

			case ACT_WINDOW_TYPE.REVIVE_FRIEND_B:
				string wk_msg_1_b = string.Format( MLTable.GetString( 2509 ) );
				string wk_msg_2_b = string.Format( MLTable.GetString( 2512 ) );
				string wk_txt_b = string.Format( MLTable.GetString( 2515 ) );
				
				int n2 = tgt_pl_id + 1;
				wk_msg_1_b = wk_msg_1_b.Replace( "｛番号｝", n2.ToString() );
				wk_txt_b = wk_txt_b.Replace( "｛数値｝", ActDef.act_sim_data.shutugeki[ActDef.m_self_id].ToString() );
				
				SetMultiTableMessageSystemTextTex( "text_msg_1_revf_b", wk_msg_1_b, m_SystemTextTexture3 );
				SetMultiTableMessageSystemTextTex( "text_msg_2_revf_b", wk_msg_2_b, m_SystemTextTexture4 );
				SetMultiTableMessageSystemTextTex( "text_shutugeki_revf_b", wk_txt_b, m_SystemTextTexture3 );
				break;

			case ACT_WINDOW_TYPE.REVIVE_FRIEND_C:
				string wk_msg_c = string.Format( MLTable.GetString( 2513 ) );

				int n3 = tgt_pl_id + 1;
				wk_msg_c = wk_msg_c.Replace( "｛番号｝", n3.ToString() );

				SetMultiTableMessageSystemTextTex( "text_msg_revf_c", wk_msg_c, m_SystemTextTexture4 );
				break;

			case ACT_WINDOW_TYPE.REVIVE_FRIEND_D:
				string wk_msg_d = string.Format( MLTable.GetString( 2514 ) );

				int n4 = tgt_pl_id + 1;
				wk_msg_d = wk_msg_d.Replace( "｛番号｝", n4.ToString() );

				SetMultiTableMessageSystemTextTex( "text_msg_revf_d", wk_msg_d, m_SystemTextTexture3 );
				break;

			case ACT_WINDOW_TYPE.EXIT:
				string wk_msg_1_e = string.Format( MLTable.GetString( 2517 ) );
				string wk_msg_2_e = string.Format( MLTable.GetString( 2518 ) );
				string wk_msg_tuts_e = string.Format( MLTable.GetString( 261 ) );
				GameObject wk_obj = null;
				// In the JOB and KING tutorials the exit window shows only its tutorial line, and
				// both normal lines are hidden; otherwise the tutorial line is hidden.
				if( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
				    ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING )
				{
					wk_obj = GameObject.Find( "text_exit_msg_tutorial" );
					SetMultiTableMessageSystemTextTex( "text_exit_msg_tutorial", wk_msg_tuts_e, m_SystemTextTexture4 );
					wk_obj = GameObject.Find( "text_exit_msg_1" );
					if( wk_obj != null )
					{
						wk_obj.SetActive( false );
					}
					wk_obj = GameObject.Find( "text_exit_msg_2" );
					if( wk_obj != null )
					{
						wk_obj.SetActive( false );
					}
				}
				else
				{
					SetMultiTableMessageSystemTextTex( "text_exit_msg_1", wk_msg_1_e, m_SystemTextTexture4 );
					SetMultiTableMessageSystemTextTex( "text_exit_msg_2", wk_msg_2_e, m_SystemTextTexture3 );
					wk_obj = GameObject.Find( "text_exit_msg_tutorial" );
					if( wk_obj != null )
					{
						wk_obj.SetActive( false );
					}
				}
				break;
			case ACT_WINDOW_TYPE.CHAT:
				break;
				
			case ACT_WINDOW_TYPE.ERROR:
				string wk_msg_err = string.Format( MLTable.GetString( 2747 ) );

				SetMultiTableMessageSystemTextTex( "text_err_msg", wk_msg_err, m_SystemTextTexture3 );
				break;

			default:
				ActDef.DEBUG_BREAK();
				break;
			}
		}
		return _is_error;
	}
	
	/// <summary>
	/// Sets a SpriteText on the named object. If the object or component is missing, nothing
	/// happens.
	/// </summary>
	public void SetMultiTableMessage( string name, string msg )
	{
		GameObject obj = GameObject.Find( name );

		if( obj != null )
		{
			SpriteText scr_sprite = obj.GetComponent<SpriteText>();

			if( scr_sprite != null )
			{
				scr_sprite.Text = msg;
			}
		}
	}

	public void SetMultiTableMessageSystemText( string name, string msg )
	{
		GameObject obj = GameObject.Find( name );

		if( obj != null )
		{
			SystemText_ActiveScript scr_sprite = obj.GetComponent<SystemText_ActiveScript>();

			if( scr_sprite != null )
			{
				scr_sprite.Text = msg;
			}
		}
	}
	
	/// <summary>
	/// Like SetMultiTableMessageSystemText, but it also assigns which text manager renders the
	/// string.
	/// </summary>
	public void SetMultiTableMessageSystemTextTex( string name, string msg, SystemText_ActiveManagerScript man )
	{
		GameObject obj = GameObject.Find( name );

		if( obj != null )
		{
			SystemText_ActiveScript scr_sprite = obj.GetComponent<SystemText_ActiveScript>();

			if( scr_sprite != null )
			{
				scr_sprite.Text = msg;
				scr_sprite.Manager = man;
			}
		}
	}

	public void SetReviveButton( int no )
	{
		m_ui_player[ no ].hukkatu_btn.SetActive( true );
	}

	public void CloseReviveButton( int no )
	{
		m_ui_player[ no ].hukkatu_btn.SetActive( false );
	}
	
	/// <summary>
	/// no is a UI slot, and black selects the normal (0) or darkened (1) frame. Slot 0 uses black
	/// directly as the frame. Other slots use their m_ai entry's pair and the number badge frame
	/// pl_no + 4*black, for example player 2 darkened gives frame 6. Those slots need black to be 0
	/// or 1.
	/// </summary>
	public void SetReviveFaceIcon( int no, int black )
	{
		int pl_no = m_ui_player[ no ].pl_no;
		
		PackedSprite wk_spr = null;

		if( no == 0 )
		{
			if( m_nakama_obj[ no ] != null )
			{
				wk_spr = m_nakama_obj[ no ].GetComponent< PackedSprite >();
				if( wk_spr != null )
				{
					wk_spr.PlayAnim( 0, black );
					wk_spr.PauseAnim();
				}
			}
		}
		else
		{
			if( m_nakama_obj[ no ] != null )
			{
				wk_spr = m_nakama_obj[ no ].GetComponent< PackedSprite >();
				if( wk_spr != null )
				{
					int ai_type = ActMain.m_player[pl_no].m_ai;
					int animationType = s_dicReviveFaceIconAnimeIndex[ai_type][ black ];

					wk_spr.PlayAnim( 0, animationType );
					wk_spr.PauseAnim();
				}
			}
			
			if( m_player_no[ no ] != null )
			{
				wk_spr = m_player_no[ no ].GetComponent< PackedSprite >();
				if( wk_spr != null )
				{
					wk_spr.PlayAnim( 0, pl_no + 4 * black );
					wk_spr.PauseAnim();
				}
			}
		}
	}

	/// <summary>
	/// Enables or disables touch on all four revival buttons at once.
	/// </summary>
	public void SetTouchFlagResurrectionButton( bool flag )
	{
		for( int i = 0 ; i < 4 ; ++i )
		{
			BoxCollider wk_bc = m_ui_player[i].hukkatu_btn.GetComponent<BoxCollider>();
			wk_bc.enabled = flag;
		}
	}

	/// <summary>
	/// Shows the time window with the remaining-minutes text for 10, 5 or 1 minutes. Any other
	/// state writes an empty message.
	/// </summary>
	public void SetNokoriTime( ACT_TIME_STATE time_state )
	{
		m_window_time.SetActive( true );

		string time_message = string.Empty;
		
		if( time_state == ACT_TIME_STATE.NOKORI_10_MIN )
		{
			time_message = string.Format( MLTable.GetString( 2519 ) );
			time_message = time_message.Replace( "｛数値｝", "10" );
		}
		else if( time_state == ACT_TIME_STATE.NOKORI_5_MIN )
		{
			time_message = string.Format( MLTable.GetString( 2519 ) );
			time_message = time_message.Replace( "｛数値｝", "5" );
		}
		else if( time_state == ACT_TIME_STATE.NOKORI_1_MIN )
		{
			time_message = string.Format( MLTable.GetString( 2519 ) );
			time_message = time_message.Replace( "｛数値｝", "1" );
		}

		SetMultiTableMessageSystemText( "time_msg", time_message );
	}

	public void SetNokoriTimeOff()
	{
		m_window_time.SetActive( false );
	}

	/// <summary>
	/// Each argument is a digit used directly as a frame. The colon at index 4 is only switched on,
	/// never given a frame.
	/// </summary>
	public void SetNokoriTimeCount( int ten, int one, int dot_one, int dot_two )
	{
		m_time_obj[0].SetActive( true );
		m_time_obj[1].SetActive( true );
		m_time_obj[2].SetActive( true );
		m_time_obj[3].SetActive( true );
		m_time_obj[4].SetActive( true );

		PackedSprite time_spr = null;

		time_spr = m_time_obj[0].GetComponent< PackedSprite >();
		time_spr.PlayAnim( 0, ten );
		time_spr.PauseAnim();
		
		time_spr = m_time_obj[1].GetComponent< PackedSprite >();
		time_spr.PlayAnim( 0, one );
		time_spr.PauseAnim();

		time_spr = m_time_obj[2].GetComponent< PackedSprite >();
		time_spr.PlayAnim( 0, dot_one );
		time_spr.PauseAnim();
		
		time_spr = m_time_obj[3].GetComponent< PackedSprite >();
		time_spr.PlayAnim( 0, dot_two );
		time_spr.PauseAnim();
	}

	public void SetNokoriTimeCountOff()
	{
		m_time_obj[0].SetActive( false );
		m_time_obj[1].SetActive( false );
		m_time_obj[2].SetActive( false );
		m_time_obj[3].SetActive( false );
		m_time_obj[4].SetActive( false );
	}

	/// <summary>
	/// Shows the info window for 5 s, with the boss name substituted, or the generic message when
	/// the job is NONE.
	/// </summary>
	public void SetWindowInfo( ACT_ENB_JOB boss_job )
	{
		m_window_info.SetActive( true );
		m_window_info_timer = 5.0f;

		string dbg_message = string.Empty;

		if( boss_job != ACT_ENB_JOB.NONE )
		{
			dbg_message = string.Format( MLTable.GetString( 2522 ) );
			string bossName = CActCharaBase.GetActEnemyBossDataName( boss_job );
			dbg_message = dbg_message.Replace( "｛ボス名｝", bossName );
		}
		else
		{
			dbg_message = string.Format( MLTable.GetString( 2523 ) );
		}

		SetMultiTableMessageSystemText( "clear_msg_2", dbg_message );
	}

	/// <summary>
	/// Shows the teammate-move window for 2 s, with the player shown 1-based and a fixed value of
	/// 10.
	/// </summary>
	public void SetWindowNakama( int pl_idx )
	{
		m_window_nakama.SetActive( true );
		m_window_nakama_timer = 2.0f;

		string wk_msg_1 = string.Format( MLTable.GetString( 2525 ) );
		string wk_msg_2 = string.Format( MLTable.GetString( 2526 ) );
		int n1 = (int)pl_idx + 1;
		wk_msg_1 = wk_msg_1.Replace( "｛番号｝", n1.ToString() );
		wk_msg_2 = wk_msg_2.Replace( "｛数値｝", "10" );

		SetMultiTableMessageSystemText( "next_floor_msg_1", wk_msg_1 );	
		SetMultiTableMessageSystemText( "next_floor_msg_2", wk_msg_2 );
	}

	/// <summary>
	/// Shows the game-over window for 5 s; Exec hides it afterward.
	/// </summary>
	public void SetWindowGameOver()
	{
		m_window_game_over.SetActive( true );
		m_window_game_over_timer = 5.0f;

		string dbg_message = string.Format( MLTable.GetString( 2516 ) );

		SetMultiTableMessageSystemText( "game_over_msg", dbg_message );
	}
	
	/// <summary>
	/// Hides the status panel of a player index. The index must be the local player or a present
	/// teammate: GetPlayerUiIndex returns -1 otherwise, and indexing s_status_name with it throws.
	/// Because Find ignores inactive objects, a second call finds nothing.
	/// </summary>
	public void SetSetudanPlayer( int idx )
	{
		int wk_disp_index = CActMainUI.GetPlayerUiIndex( idx );
		
		GameObject wk_obj = GameObject.Find( s_status_name[ wk_disp_index ] );

		if( wk_obj != null )
		{
			wk_obj.SetActive( false );
		}
	}

	/// <summary>
	/// Clones the treasure effect under the icon for its level, centred on it. An unknown type
	/// triggers DEBUG_BREAK and leaves the clone unparented.
	/// </summary>
	public void SetTresureEffect( ACT_TREASURE_TYPE type )
	{
		GameObject wk_obj = Object.Instantiate( m_EffActTresure ) as GameObject;

		switch( type )
		{
		case ACT_TREASURE_TYPE.LV_1:
			wk_obj.transform.parent = m_takara_icon_obj[0].transform;
			break;
		case ACT_TREASURE_TYPE.LV_2:
			wk_obj.transform.parent = m_takara_icon_obj[1].transform;
			break;
		case ACT_TREASURE_TYPE.LV_3:
			wk_obj.transform.parent = m_takara_icon_obj[2].transform;
			break;
		default:
			ActDef.DEBUG_BREAK();
			break;
		}

		// Only x and y are zeroed, so the effect keeps its own depth.
		wk_obj.transform.localPosition = new Vector3( 0.0f, 0.0f, wk_obj.transform.localPosition.z );
	}

	/// <summary>
	/// Counts treasure boxes that appear and whose stage flag is still false, per level, over a 7 x
	/// 6 grid, then draws each count as two digits.
	/// </summary>
	public void RecalcDrawTakaraNum()
	{
		int cnt_lv1 = 0;
		int cnt_lv2 = 0;
		int cnt_lv3 = 0;

		for( int i = 0 ; i < 7 ; ++i )
		{
			for( int j = 0 ; j < 6 ; ++j )
			{
				int box_idx = (i*6) + j;

				// Stage boxes are stored flat: box_idx = i*6 + j, so row 2, column 3 is box 15.
				if( ActDef.act_load_param.takara[ i, j ].is_appear != 0 && ActMain.m_stage.m_trebox[ box_idx ].m_flag == false )
				{
					switch( ActDef.act_load_param.takara[ i, j ].type )
					{
					case ACT_TREASURE_TYPE.LV_1:
						cnt_lv1++;
						break;
					case ACT_TREASURE_TYPE.LV_2:
						cnt_lv2++;
						break;
					case ACT_TREASURE_TYPE.LV_3:
						cnt_lv3++;
						break;
					default:
						ActDef.DEBUG_BREAK();
						break;	
					}
				}
			}
		}

		int[] treasure_num_k = new int[TAKARA_NUM_MAX];

		// Counts are clamped to 0 to 99 to fit two digits; 23 becomes tens 2 and ones 3, and 120
		// becomes 99.
		cnt_lv1 = ActDef.Clampi( cnt_lv1, 0, 99 );
		treasure_num_k[0] = cnt_lv1 / 10;
		cnt_lv1 -= treasure_num_k[0] * 10;
		treasure_num_k[1] = cnt_lv1;

		cnt_lv2 = ActDef.Clampi( cnt_lv2, 0, 99 );
		treasure_num_k[2] = cnt_lv2 / 10;
		cnt_lv2 -= treasure_num_k[2] * 10;
		treasure_num_k[3] = cnt_lv2;

		cnt_lv3 = ActDef.Clampi( cnt_lv3, 0, 99 );
		treasure_num_k[4] = cnt_lv3 / 10;
		cnt_lv3 -= treasure_num_k[4] * 10;
		treasure_num_k[5] = cnt_lv3;

		PackedSprite wk_spr = null;

		for( int i = 0 ; i < TAKARA_NUM_MAX ; ++i )
		{
			if( m_takara_num_obj[i] != null )
			{
				wk_spr = m_takara_num_obj[i].GetComponent< PackedSprite >();
				if( wk_spr != null )
				{
					wk_spr.PlayAnim( 0, treasure_num_k[i] );
					wk_spr.PauseAnim();
				}
			}
		}
	}
	
	/// <summary>
	/// Maps a player index to its HUD slot. The local player is slot 0, and present teammates take
	/// slots 1 upward in player-index order. For example, with self = 2 and players 0, 1 and 3
	/// present: 0 gives 1, 1 gives 2 and 3 gives 3. An absent player gives -1.
	/// </summary>
	public static int GetPlayerUiIndex( int _player_index )
	{
		// 自キャラ
		if( _player_index == ActDef.m_self_id )
		{
			return 0;
		}
		
		// 自キャラ以外
		int ui_index = 1;
		// Absent players are skipped without consuming a slot, so slots stay contiguous.
		for( int i = 0 ; i < 4 ; ++i )
		{
			if( i != ActDef.m_self_id && ActDef.act_load_param.player_flag[i] != 0 )
			{
				if( i == _player_index )
				{
					return ui_index;
				}
				else
				{
					ui_index++;
				}
			}
		}
		
		// 取得失敗
		return -1;
	}
	
	/// <summary>
	/// Inverse of GetPlayerUiIndex: it walks present teammates in the same order and returns the
	/// player index at the given slot, or -1.
	/// </summary>
	public static int GetPlayerIndex( int _player_ui_index )
	{
		if( _player_ui_index == 0 )
		{
			return ActDef.m_self_id;
		}
		
		int index_count = 1;
		for( int i = 0 ; i < 4 ; ++i )
		{
			if( i != ActDef.m_self_id && ActDef.act_load_param.player_flag[i] != 0 )
			{
				if( index_count == _player_ui_index )
				{
					return i;
				}
				else
				{
					index_count++;
				}
			}
		}
		
		// 取得失敗
		return -1;
	}
	
	/// <summary>
	/// Callback run by CloseDialog; only one is held at a time.
	/// </summary>
	public delegate void OnCloseDialog();
	protected OnCloseDialog delegateOnCloseDialog = null;
	
	/**
	 * ダイアログを表示します。
	 * @param ACT_WINDOW_TYPE : 
	 * @param int             : プレイヤーID
	 * @param Delegate        : ダイアログを閉じた際に呼ばれるデリゲート
	 */
	public bool OpenDialog( ACT_WINDOW_TYPE _window_type, int _player_id, OnCloseDialog _delegate_on_close_dialog )
	{
		// The callback is stored before the window opens and stays stored even if opening fails.
		// The return value is true on success, the opposite of OpenWindow.
		delegateOnCloseDialog = _delegate_on_close_dialog;
		return OpenWindow( _window_type, _player_id ) == false;
	}
	
	/**
	 * ダイアログを閉じます。
	 * @param Delegate : 呼び出しを抑止するデリゲート
	 * @return 無し
	 */
	public void CloseDialog( OnCloseDialog _delegate_invalid_close )
	{
		// ダイアログ閉じた時に呼ばれるデリゲートを呼び出す
		if( delegateOnCloseDialog != null )
		{
			// Runs the stored callback unless it equals the one passed in, then clears it either
			// way and destroys the window. ActMain.m_wnd_state is not touched.
			if( delegateOnCloseDialog != _delegate_invalid_close )
			{
				delegateOnCloseDialog();
			}
			delegateOnCloseDialog = null;
		}

		if( m_wnd != null )
		{
			GameObject.Destroy( m_wnd );
			m_wnd = null;
		}
	}
}
