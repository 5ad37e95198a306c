/*
 * Drives the room-waiting screen before a multiplayer dungeon run. CoStart fills the dungeon panel
 * from ActUISharedData, hides every player plate and hands three callbacks to
 * ActUIUseNetActMng.CoCheckRoom, which then shows members, starts the sortie or leaves the room.
 * Both the reserved sortie (joining player) and TapSortie (room creator) end in RequestRegulation,
 * whose ActplayRegulation.do reply arrives in GetServerMessage and fills the static
 * ActDef.act_load_param. DelegateSortie then waits for map data and moves to ActStgBase. Errors
 * send the player back to City, and dismissal goes to DungeonSelect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Scripts/ActUI/RoomReadyApplication")]
public class ActUIRoomReadyApplication : CommonMenuBase
{
	// チャット表示行数
	private const int CHAT_LINE_MAX = 7;
	// 部品
	public ActUIDungeonIconList scriptDungeonIconList;
	public SystemText_Active2Script textSelectDungeonName;
	public SpriteText textNeedTicket;
	public SpriteText textDismissalButton;
	public ActUIDungeonDetailView scriptDetailView;
	public ActUIDungeonCommentView scriptCommentView;
	public ActUIDungeonCommentView scriptChatView;
	public CommonChildrenObject scriptPlayerList;
	public UIButton buttonSortie;
	public UIButton buttonChatKeyword;
	public ActUIChatKeywordDialog dialogChagKeyword;
	
	// サーバーからメッセージ受信に1対1で対応した操作
	public override void SetServerMessage( string _request_url, WWWForm _request_form, int _supplement_flag ){}
	public override void GetServerMessage( string _request_url, Dictionary<string, object> _json_dictionary )
	{
		// Only the regulation reply is handled here. It overwrites the boss, player, enemy and
		// treasure parts of ActDef.act_load_param in that order.
		if( _request_url == "ActplayRegulation.do" )
		{
			// レギュレーション情報を取得したら
			int num_dungeon_id = System.Convert.ToInt32( _json_dictionary["dungeon_id"] );
			// The server dungeon id is stored in the shared data before anything else in the reply
			// is read.
			ActUISharedData.GetInstance().SetSelectServerStageID( num_dungeon_id );
			// ボス情報
			if( _json_dictionary.ContainsKey( "raid_hp" ) == true ) {
				// All six raid keys are read once raid_hp exists, so the server must send them
				// together. The integer values are stored in the float fields.
				ActDef.act_load_param.raid_boss.hp = System.Convert.ToInt32( _json_dictionary["raid_hp"] );
				ActDef.act_load_param.raid_boss.mhp = System.Convert.ToInt32( _json_dictionary["raid_mhp"] );
				ActDef.act_load_param.raid_boss.physical_at = System.Convert.ToInt32( _json_dictionary["raid_attack"] );
				ActDef.act_load_param.raid_boss.physical_df = System.Convert.ToInt32( _json_dictionary["raid_defense"] );
				ActDef.act_load_param.raid_boss.magic_at = System.Convert.ToInt32( _json_dictionary["raid_m_attack"] );
				ActDef.act_load_param.raid_boss.magic_df = System.Convert.ToInt32( _json_dictionary["raid_m_defense"] );
			}else {
				// Without raid_hp the boss gets these fixed numbers, for example 3000 of 10000 HP.
				ActDef.act_load_param.raid_boss.hp = 3000.0f;
				ActDef.act_load_param.raid_boss.mhp = 10000.0f;
				ActDef.act_load_param.raid_boss.physical_at = 100.0f;
				ActDef.act_load_param.raid_boss.physical_df = 100.0f;
				ActDef.act_load_param.raid_boss.magic_at = 100.0f;
				ActDef.act_load_param.raid_boss.magic_df = 100.0f;
			}

			// プレイヤー情報
			List<object> list_player = _json_dictionary["players"] as List<object>;
			// The player count is the raw length of the players list, including entries that the
			// loop below skips.
			ActDef.act_load_param.player_count = list_player.Count;
			ActDef.act_load_param.self_id = NetActMng.GetPlayerNo();		// 自分のプレイヤー番号
			ActDef.m_self_id = ActDef.act_load_param.self_id;				// 自分のプレイヤー番号
			ActDef.act_load_param.start_time = System.DateTime.Now;		// 開始時刻
			ActDef.act_load_param.tutrial_mode = ACT_TUTRIAL_MODE.NONE;		// チュートリアルモードリセット

			// Clears all four player slots (indices 3 down to 0) so no data is left over from an
			// earlier room.
			for( int i=3; 0<=i; --i ) {
				ActDef.act_load_param.player_flag[i] = 0;
				ActDef.act_load_param.player[i].actplay_job_id = 0;
			}

			foreach( Dictionary<string, object> player_data in list_player )
			{
				int num_player_no = System.Convert.ToInt32( player_data["player_no"] );
				int num_actplay_job_id = System.Convert.ToInt32( player_data["job"] );

				// Entries with job 0 or below are ignored. An entry is also ignored when its
				// player_no slot already has a nonzero player_flag.
				if( num_actplay_job_id > 0 && ActDef.act_load_param.player_flag[num_player_no] == 0 )
				{
					ActDef.SetPlayerParam( num_player_no, player_data );
				}

			}
			
			// 配置情報
			for( int i=0; i<7; ++i ) {
				for( int j=0; j<3; ++j ) {
					ActDef.act_load_param.placement[i].place_stage[j].place_en = ACT_PLACEMENT_EN.NONE;
					for( int l=0; l<8; ++l ) {
						ActDef.act_load_param.place_enemy[i,j,l].ai_id = ACT_EN_AI.NONE;
					}
				}
				
				// とりあえず開いてない設定
				for( int k=0; k<42; ++k ) {
					ActDef.act_load_param.takara[i,k].is_appear = 0;
				}
			}
			
			List<object> list_enemy = _json_dictionary["enemy"] as List<object>;			// 敵情報
			foreach( Dictionary<string, object> enemy_data in list_enemy )
			{
				// The server floor is 1-based and is turned into a 0-based array index. The group
				// value is used as it is.
				int num_floor = System.Convert.ToInt32( enemy_data["floor"] ) - 1;
				int num_idx = System.Convert.ToInt32( enemy_data["group"] );
				
				ActPlaceStageData place_stage = ActDef.act_load_param.placement[num_floor].place_stage[num_idx];
				
				// 設置場所ID
				place_stage.place_en = (ACT_PLACEMENT_EN) ((num_floor * 8) + num_idx) ;
				place_stage.appear = (ACT_EN_APPEAR) System.Convert.ToInt32( enemy_data["enemy_appear"] );
				place_stage.val = System.Convert.ToInt32( enemy_data["enemy_val"] );
				
				int num_enemy_idx = System.Convert.ToInt32( enemy_data["idx"] );
				
				ActPlaceEnemy act_place_enemy = ActDef.act_load_param.place_enemy[num_floor,num_idx,num_enemy_idx];
				
				// 敵に関する情報
				act_place_enemy.x = System.Convert.ToSingle( enemy_data["x"] );	// X
				act_place_enemy.y = System.Convert.ToSingle( enemy_data["y"] );	// Y
				act_place_enemy.z = System.Convert.ToSingle( enemy_data["z"] );	// Z
				act_place_enemy.ang = System.Convert.ToInt32( enemy_data["ang"] );// 向い角:degree(0-360):0が正面向き
				int num_enemy_id = System.Convert.ToInt32( enemy_data["enemy_id"] );// 敵のID
				// Unknown enemy ids are not mapped, so ai_id keeps the NONE set by the reset loop.
				if( CActEnAiIdData.m_EnIdToActEnId.ContainsKey( num_enemy_id ) == true ) {
					act_place_enemy.ai_id = CActEnAiIdData.m_EnIdToActEnId[num_enemy_id];
				}
				
			}
			
			// トレジャー情報
			List<object> list_treasure = _json_dictionary["treasure"] as List<object>;
			foreach(Dictionary<string, object> treasure_data in list_treasure)
			{
				int num_floor = System.Convert.ToInt32( treasure_data["floor"] ) - 1;
				int num_idx = System.Convert.ToInt32( treasure_data["idx"] );
				
				// Treasures with floor below 1 or idx outside 0..41 are skipped and stay hidden.
				if( num_floor < 0 || num_idx < 0 || num_idx >= 42 ) {
					continue;
				}
				
				ActLoadTakaraData loadTakaraData = ActDef.act_load_param.takara[num_floor,num_idx];
				loadTakaraData.is_appear = 1;
				loadTakaraData.uid = System.Convert.ToInt32( treasure_data["treasure_uniq_id"] );
				// The stored floor is the raw 1-based server value, not the 0-based index used to
				// pick the slot.
				loadTakaraData.floor = System.Convert.ToInt32( treasure_data["floor"] );
				loadTakaraData.idx = System.Convert.ToInt32( treasure_data["idx"] );
				loadTakaraData.type = (ACT_TREASURE_TYPE) System.Convert.ToInt32( treasure_data["treasure_level"] );
				loadTakaraData.x = System.Convert.ToSingle( treasure_data["x"] );
				loadTakaraData.y = System.Convert.ToSingle( treasure_data["y"] );
				loadTakaraData.z = System.Convert.ToSingle( treasure_data["z"] );
				loadTakaraData.ang = System.Convert.ToSingle( treasure_data["ang"] );
			}
			
			// This flag is set only after every section above has been written.
			ActDef.act_load_param_set_flag = true;
		}
	}
	public override void GetServerMessageError( string _request_url, int _error_code )
	{
		// エラーを受信したので、前の画面へやり直し
		CNetworkPrefetch.instance.Prefetch( "City" );	// 街へ帰る為にプリフェッチ
		// The scene change is preceded by a City prefetch, for any request that fails.
		StartCoroutine( CoExitScene( "City", true ) );
	}
	
	public override void OnDestoryCommonMenuBase( string _next_scene_name )
	{
		if( QuitManager.IsExist() ) {
			// Removes the back handler that CoStart registered, but only while QuitManager still
			// exists.
			QuitManager.UnregisterBackDelegate(TapDismissal);
		}
		
		// ダンジョン選択画面へ戻る時はサーバーから情報を取得したいのでインスタンスを削除しない
		if( _next_scene_name != "DungeonSelect" ) {
			ActUISharedData.ReleaseInstance();
		}
	}
	public override void ExitFatalError( bool _is_fatal_error_application )
	{
		// Only a non-fatal error returns to City. A fatal one does nothing here.
		if( _is_fatal_error_application == false ) {
			CNetworkPrefetch.instance.Prefetch( "City" );	// 街へ帰る為にプリフェッチ
			StartCoroutine( CoExitScene( "City", true ) );
		}
	}
	
	// 開始時のコルーチン
	public override IEnumerator CoStart()
	{
		// 退避ボタンの表示切り替え
		if( ActUISharedData.GetInstance().paramNetActMng.m_CreateRoom != NetActMng.SPE_BOOL.FALSE ) {
			// The button is chosen by whether m_CreateRoom is anything other than FALSE. Only in
			// that case does the sortie button appear.
			textDismissalButton.Text = MLTable.GetString( 2207 );	// 退避
			buttonSortie.gameObject.SetActive( true );
		}else {
			textDismissalButton.Text = MLTable.GetString( 2208 );	// 部屋解散
			buttonSortie.gameObject.SetActive( false );
		}
		
		// With no active group, the dungeon panel and tutorial arrow are left untouched. The
		// player list and network setup below still run.
		ActUISharedData.DungeonGroupInfo group_info = ActUISharedData.GetInstance().GetDungeonGroupInfoActive();
		if( group_info != null )
		{
			ActUISharedData.DungeonInfo dungeon_info = ActUISharedData.GetInstance().GetDungeonInfoActive();
			
			// ダンジョンアイコン登録
			scriptDungeonIconList.ClearIcon();
			// The icon list is rebuilt with exactly one icon, for the active dungeon.
			scriptDungeonIconList.AddIcon( ActUISharedData.GetInstance().numDungeonGroupID, dungeon_info.stringIconName );
			scriptDungeonIconList.ResetCurrent();
			
			// ダンジョン名表示
			textSelectDungeonName.Text = dungeon_info.stringDispName;
			
			// 詳細情報
			scriptDetailView.UpdateView( group_info );
			
			// 冒険チケット使用枚数
			textNeedTicket.Text = MLTable.GetString(2485) + " " + dungeon_info.numNeedTicket.ToString();
			
			// チャットメッセージ表示切り替え
			bool is_valid_chat = ActUISharedData.GetInstance().isValidReadyRoomChat;
			// Chat view plus keyword button and the comment view are shown exclusively, driven by
			// the same flag.
			scriptChatView.gameObject.SetActive( is_valid_chat );
			buttonChatKeyword.gameObject.SetActive( is_valid_chat );
			scriptCommentView.gameObject.SetActive( ! is_valid_chat );
			
			// デフォルトはチャットメッセージ
			if( is_valid_chat == true ) {
				scriptChatView.UpdateView( ActUIDungeonCommentView.VIEW_TYPE.CHAT );
			} else if( group_info.enumMenuTypeID == ActTowerData.MENU_TYPE.RAID ) {
				// レイドは累計貢献度を表示
				scriptCommentView.UpdateView( ActUIDungeonCommentView.VIEW_TYPE.RAID_SCORE );
			} else {
				// それ以外はイベントメッセージ
				scriptCommentView.UpdateView( ActUIDungeonCommentView.VIEW_TYPE.EVENT_MESSAGE );
			}
			
			// 部屋作成チュートリアルの場合、どのボタンが押されるべきか表示する
			if( IsDispTutorialArrow() ) {
				// 出撃ボタンを押す
				DispTutorialArrow( buttonSortie.gameObject );
			}else {
				// Calls the overload that takes a bool, which runs when the tutorial check fails.
				DispTutorialArrow( false );
			}
		}
		
		// プレイヤーリスト消去
		for( int i=scriptPlayerList.objectTop.Length-1; 0<=i; --i ) {
			// Every plate starts hidden. DelegateUpdateRoomMember shows them again as room members
			// are reported.
			scriptPlayerList.GetChildObject( i ).SetActive( false );
		}
		
		ActUIUseNetActMng script_net_act_mng = GetComponent<ActUIUseNetActMng>();
		if( script_net_act_mng != null ) {
			// 参加待ち状態で入室したら出撃情報をリクエスト
			if( ActUISharedData.GetInstance().paramNetActMng.m_CreateRoom == NetActMng.SPE_BOOL.FALSE ) {
				// A joining player reserves RequestRegulation to run when the sortie begins. The
				// creator triggers it through TapSortie instead.
				script_net_act_mng.ReserveSortie( RequestRegulation );
			}
			
			// ネットワークの監視開始
			StartCoroutine( script_net_act_mng.CoCheckRoom( DelegateUpdateRoomMember, DelegateSortie, DelegateDismissal ) );
			
			// チャットメッセージの取得開始
			script_net_act_mng.ChatStart( DelegateGetChatMessage, ActUIChatKeywordDialog.GetKeywordList() );
		}
		
		// 戻るボタンを登録
		QuitManager.RegisterBackDelegate(TapDismissal);	// 退避ボタン
		
		// スタート処理が完了
		isStarted = true;
		
		// isStarted is already true before this single frame yield.
		yield return null;
	}
	
	// ボタン
	private void TapDismissal()
	{
		ActUIUseNetActMng net_act_mng = GetComponent<ActUIUseNetActMng>();
		if( net_act_mng != null ) {
			// Leaving is only requested here. The scene change happens when CoCheckRoom calls
			// DelegateDismissal.
			net_act_mng.LeaveRoom();
		}
	}
	private void TapSortie()
	{
		// 連打防止の為にボタンを無効化
		CommonMenuBase.ChangeValidButton( buttonSortie, false );
		
		ActUIUseNetActMng net_act_mng = GetComponent<ActUIUseNetActMng>();
		if( net_act_mng != null ) {
			// Uses the same RequestRegulation callback as the reserved sortie in CoStart.
			net_act_mng.RequestSortie( RequestRegulation );
		}
	}
	private void TapComment()
	{
		dialogChagKeyword.OpenDialog( DelegateInputChatKeywordID );
	}
	
	// サーバーからレギュレーション情報を取得
	public void RequestRegulation()
	{
		if( IsValidNetwork() ) {
			// The reply is routed to GetServerMessage, which fills act_load_param.
			SendServerMessage( "ActplayRegulation.do", ServerConst.RESPONSE_TYPE.SimActplayTop, 0 );
		}else {
			// ネットワーク接続エラーの場合、前のシーンへ戻す
			StartCoroutine( CoExitScene( "ActionResult", false ) );
		}
	}
	//------------------
	// デリゲート登録用
	//------------------
	// チャットメッセージ送信
	private void DelegateInputChatKeywordID( int _num_keyword_id )
	{
		ActUIUseNetActMng net_act_mng = GetComponent<ActUIUseNetActMng>();
		if( net_act_mng != null ) {
			// The keyword is sent together with the user name stored in the shared network
			// parameters.
			net_act_mng.ChatInputKeyword( ActUISharedData.GetInstance().paramNetActMng.m_user_name, _num_keyword_id );
		}
	}
	private void DelegateGetChatMessage( string _string_message )
	{
		// The view is given CHAT_LINE_MAX (7) as its line limit.
		scriptChatView.AddChatMessage( _string_message, CHAT_LINE_MAX );
	}
	private void DelegateSortie(){
		StartCoroutine( CoSortie() );
	}
	
	private IEnumerator CoSortie()
	{
		// マップのデータがロードされているか確認する
		while( !ActLoadData.IsLoaded() ) {
			yield return null;
		}
		ProfilerScript.GetInstance(ActLoadData.PROFILER_ACTIVEMODE.NO).Start("Act");
		
		int num_server_id = ActUISharedData.GetInstance().GetDungeonInfoActive().numServerStageID;
		// The tower id comes from the active dungeon's server stage id, looked up in the loaded
		// data.
		ActDef.act_load_param.tower_id = ActLoadData.GetActTowerData( num_server_id ).id;
		
		StartCoroutine( CoExitScene( "ActStgBase", false, true ) );
		
		yield return null;
	}
	private void DelegateDismissal( bool _is_error ){
		// 退避完了はエラー(退避)でも呼ばれるので正常終了とエラー終了で処理を分ける必要なし
		StartCoroutine( CoExitScene( "DungeonSelect", false, true ) );
	}
	// プレイヤーリスト情報の取得
	public void DelegateUpdateRoomMember( int _num_index, string _string_player_name, int _actplay_job_def, int _num_level )
	{
		// Indices past the number of plates are ignored. A job of 0 hides the plate at that index.
		if( _num_index < scriptPlayerList.objectTop.Length ) {
			GameObject object_player_plate = scriptPlayerList.GetChildObject( _num_index );
			if( _actplay_job_def != 0 ) {
				object_player_plate.SetActive( true );
				object_player_plate.GetComponent<ActUIPlayerPlate>().UpdateView( _string_player_name, _actplay_job_def, _num_level );
			}else {
				object_player_plate.SetActive( false );
			}
		}
	}
	
	// チュートリアル中であれば、矢印をDispするかをチェック
	public bool IsDispTutorialArrow()
	{
		// チュートリアルのステップが次の進行に必要な値かをチェック
		if( ActUISharedData.GetInstance().numTutorialStep == 12017 ||
			ActUISharedData.GetInstance().numTutorialStep == 12018 ) {
			// 部屋を作る状態であれば
			if( ActUISharedData.GetInstance().paramNetActMng.m_CreateRoom != NetActMng.SPE_BOOL.FALSE ) {
				ActUISharedData.DungeonGroupInfo group_info = ActUISharedData.GetInstance().GetDungeonGroupInfoActive();
				foreach( KeyValuePair<ActTowerData.DUNGEON_RANK, ActUISharedData.DungeonInfo> map in group_info.dicDungeon )
				{
					
					ActTowerData tower_data = ActLoadData.GetActTowerData( map.Value.numServerStageID );
					// キャロル入口のタワーが含まれている設定かをチェック
					if( tower_data.id == ActTowerData.ACTTOWER_ID.CAROL_01 ){
						return true;
					}
				}
			}
		}
		return false;
	}
}
