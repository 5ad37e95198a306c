/*
 * Drives the arena point-shop screen in either a normal mode or a debris mode. CoStart picks the
 * mode, sets up the back key and sends the shop request. SetServerMessage adds the mode to each
 * request, plus the goods type and id for a buy. GetServerMessage rebuilds listGoods from the
 * reply, works out the page count, opens a result dialog after a buy, and refreshes the titles,
 * points and first page. The listGoods sort key travels through the list items and dialogs back
 * into TryBuy and SetServerMessage.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//------------------------------------------------------------
// アリーナポイント交換画面を処理するスクリプト
//------------------------------------------------------------
[AddComponentMenu("Scripts/Arena/PointShop/Application")]
public class ArenaPointShopApplication : CommonMenuBase {
	/// <summary>
	/// Server values from 0 to MAX - 1 are taken as is, NONE included; anything else becomes NONE.
	/// </summary>
	public enum SHOP_TYPE : int {
		NORMAL = 0,
		DEBRIS,
		
		NONE,
		MAX
	}
	
	
	public SpriteText	textPoint;
	public SpriteText	textPointTitleNormal;
	public SpriteText	textPointTitleDebris;
	public SpriteText	textListPageNumber;
	
	public GameObject	objectListItem;
	public GameObject	objectListItemNormal;
	public GameObject	objectListItemN_Commander;
	public GameObject	objectListItemN_Unit;
	public GameObject	objectListItemN_Cost;
	public GameObject	objectListItemN_CityBase;
	public GameObject	objectListItemN_Etc;
	public GameObject	objectListItemDebris;
	
	public UIScrollList		scriptScrollList;
	public ArrowSliderScript	scriptListSlider;
	public GameObject		objectListTitleN;
	public GameObject		objectListTitleD;
	public GameObject		prefabDetailCommander;
	public GameObject		prefabDetailUnit;
	
	public ArenaCommonDetailDialog		dialogCommonDetail;
	public ArenaCheckBuyDialog			dialogCheckBuy;
	public ArenaResultBuyDialog			dialogResultBuy;
	public UIButton			buttonModeChange;
	
	/// <summary>
	/// Sets the number of items per page; the page math divides by this value, so it must be above
	/// zero.
	/// </summary>
	public int	numPageItexMax = 10;
	
	protected SHOP_TYPE		enumShopType;
	/// <summary>
	/// Filled from the goods being bought when the buy request is built.
	/// </summary>
	protected APS_ListItemC.GOODS_TYPE	enumLogGoodsType;
	protected string		stringLogGoodsTitle;
	
	protected int			numPoint;
	protected int			numPageIndex;
	protected int			numPageIndexMax;
	/// <summary>
	/// Holds the goods keyed by sort value; SortedList enumerates them in key order, which is also
	/// the display order.
	/// </summary>
	protected SortedList<int, APS_ListItemC.GoodsInfo>	listGoods;
	
	
	//------------------------------------------------------------
	// ダミーのメッセージをセットする
	//------------------------------------------------------------
	public override void CreateDummyGetMessage(
		string              _request_url,
		Dictionary<string, object> _json_dictionary,
		WWWForm             _request_form
	) {
	}
	
	
	//------------------------------------------------------------
	// サーバー送信メッセージのセットアップ
	//------------------------------------------------------------
	public override void SetServerMessage(
		string              _request_url,
		WWWForm             _request_form,
		int                 _supplement_flag
	) {
		// 共通引数
		_request_form.AddField( "type", ( int )enumShopType );
		
		// 個別引数
		if( _request_url == "ArenaPointShopBuy.do" ){
			// _supplement_flag carries the sort value passed to TryBuy, so it must still be a key
			// in listGoods here or the indexer throws.
			var goods_info = listGoods[ _supplement_flag ];
			enumLogGoodsType  = goods_info.enumGoodsType;
			stringLogGoodsTitle   = goods_info.stringTitle;
			_request_form.AddField( "goods_type",  ( int )enumLogGoodsType );
			_request_form.AddField( "goods_id", goods_info.numGoodsID );
		}
	}
	
	
	//------------------------------------------------------------
	// サーバー応答メッセージのセットアップ
	//------------------------------------------------------------
	public override void GetServerMessage(
		string              _request_url,
		Dictionary<string, object> _json_dictionary
	) {
		// 共通項目
		int      num_type   = Convert.ToInt32( _json_dictionary[ "type" ] );
		// A server type of 0 gives NORMAL, 1 gives DEBRIS and 2 gives NONE, and values such as -1
		// or 5 also become NONE. NONE takes the normal branch below.
		if(    0 <= num_type
			&& num_type < ( int )SHOP_TYPE.MAX
		){
			enumShopType = ( SHOP_TYPE )num_type;
		}else{
			enumShopType = SHOP_TYPE.NONE;
		}
		List<object>	list_goods = _json_dictionary["goods_list"] as List<object>;
		int		num_index_a = 0;
		// 各処理
		if( enumShopType == SHOP_TYPE.DEBRIS ){
			// Debris mode reads rest_num as the balance and builds APS_ListItemD entries whose
			// sort value uses only the position in the reply.
			numPoint = Convert.ToInt32( _json_dictionary["rest_num"] );
			foreach( Dictionary<string, object>  dic in list_goods ) {
				var     goods_info = new APS_ListItemD.GoodsInfo();
				goods_info.ReadJSON( dic );
				// SortedList.Add throws ArgumentException on a repeated key, and this handler only
				// adds entries, so listGoods must be emptied beforehand; ResetView and CoStart do
				// that.
				listGoods.Add( goods_info.CreateSortValue( num_index_a ), goods_info );
				num_index_a++;
			}
		}else{
			// Normal mode reads point as the balance and passes it into each sort value along with
			// the position.
			numPoint = Convert.ToInt32( _json_dictionary["point"] );
			foreach( Dictionary<string, object>  dic in list_goods ) {
				var     goods_info = new APS_ListItemN.GoodsInfo();
				goods_info.ReadJSON( dic );
				listGoods.Add( goods_info.CreateSortValue( num_index_a, numPoint ), goods_info );
				num_index_a++;
			}
		}
		
		// Page count rounds up with a minimum of one. For example, 25 goods at 10 per page gives
		// 2, then 3 because 25 > 20; 20 goods stays at 2; 0 goods becomes 1.
		numPageIndexMax= listGoods.Count / numPageItexMax;
		if(    numPageIndexMax <= 0
			|| listGoods.Count > ( numPageIndexMax * numPageItexMax )
		){
			numPageIndexMax = numPageIndexMax + 1;
		}
		
		// 個別ポイント処理
		if( _request_url == "ArenaPointShopBuy.do" ){
			var     data_buy  = _json_dictionary["buy"] as Dictionary<string, object>;
			string  goods_title = Convert.ToString( data_buy["goods_title"] );
			if( enumShopType == SHOP_TYPE.DEBRIS ){
				// A nonzero unlock flag selects the first-unlock result message.
				bool    is_force_open = Convert.ToInt32( data_buy["unlock"] ) != 0;
				if( is_force_open ){
					dialogResultBuy.OpenDialogDebrisFirst( goods_title );
				}else{
					dialogResultBuy.OpenDialogCommon( goods_title );
				}
			}else{
				int enum_goods_type  = Convert.ToInt32( data_buy["goods_type"] );
				// Only goods type 0 reaches the commander result message; every other value uses
				// the common one.
				if(    0 <= enum_goods_type
					&& enum_goods_type < 10
					&& enum_goods_type == 0
				){
					dialogResultBuy.OpenDialogNormalCommander( goods_title );
				}else{
					dialogResultBuy.OpenDialogCommon( goods_title );
				}
			}
		}
		
		// ［モード切り替え］ボタンの表示の変更
		ushort num_text_id_a = ushort.MaxValue;
		// ushort.MaxValue means no switch button is shown. The button appears in normal mode only
		// if ArenaDebrisRaidOpen is set, and in debris mode only if ArenaRaidOpen is set.
		if(    enumShopType == SHOP_TYPE.NORMAL
			&& AppGlobal.ArenaDebrisRaidOpen
		) {
			num_text_id_a = 1208;
		} else if(    enumShopType == SHOP_TYPE.DEBRIS
					&& AppGlobal.ArenaRaidOpen
		) {
			num_text_id_a = 1209;
		}
		
		// ［モード切り替え］ボタンの表示を表示
		if( num_text_id_a != ushort.MaxValue ){
			// The button is only turned on here; ResetView hides it again before the next request.
			buttonModeChange.gameObject.SetActive( true );
			var text_change    = buttonModeChange.gameObject.GetComponentInChildren<SpriteText>();
			text_change.Text    = MLTable.GetString( num_text_id_a );
		}
		
		// リスト
		if( enumShopType == SHOP_TYPE.DEBRIS ){
			// A NONE type falls through to the normal-mode titles.
			textPointTitleDebris.gameObject.SetActive( true );
			objectListTitleD.SetActive( true );
			objectListTitleN.SetActive( false );
		}else{
			textPointTitleNormal.gameObject.SetActive( true );
			objectListTitleN.SetActive( true );
			objectListTitleD.SetActive( false );
		}
		
		// ポイント
		textPoint.Text      = numPoint.ToString();
		// リストの初期化
		UpdateListPage( 0 );
		
		// 画面を開く
		LoadingUnlock();
		// Loading is unlocked and isStarted set only after the list and texts are filled.
		isStarted     = true;
	}
	
	
	//------------------------------------------------------------
	// エラー時にコール
	//------------------------------------------------------------
	public override void GetServerMessageError(
		string _request_url,
		int    _error_code
	) {
	}
	
	
	//------------------------------------------------------------
	// シーン移動前に呼ばれる
	//------------------------------------------------------------
	public override void OnDestoryCommonMenuBase(
		string  _next_scene_name
	) {
	}
	
	
	//------------------------------------------------------------
	// ログアウト処理
	//------------------------------------------------------------
	public override void ExitFatalError(
		bool    _is_fatal_error_application
	) {
	}
	
	
	//------------------------------------------------------------
	// 初期化
	//------------------------------------------------------------
	public override System.Collections.IEnumerator CoStart() {
		// Only the DebrisRaid transition opens the shop in debris mode; every other value opens
		// normal mode.
		var arena_type = AppGlobal.GetArenaTransition();
		// 変数
		listGoods       = new SortedList<int, APS_ListItemC.GoodsInfo>();
		// 入店モード
		enumShopType      = SHOP_TYPE.NORMAL;
		if(    arena_type == AppGlobal.ArenaTransition.DebrisRaid
		){
			enumShopType      = SHOP_TYPE.DEBRIS;
		}
		
		// 画面外タップの終了処理を設定
		QuitManager.PushBackDelegate();
		// Pushed and registered here, then unregistered and popped in TapBack in the reverse
		// order.
		QuitManager.RegisterBackDelegate( TapBack );
		// サーバーと通信開始
		SendServerMessage(
			"ArenaPointShop.do",
			ServerConst.RESPONSE_TYPE.SimArenaPrize,
			0
		);
		
		// 画面の状態を初期化しておく
		ResetView( false );
		
		yield return null;
	}
	
	
	//------------------------------------------------------------
	// 開始三角が表示されている状態で呼ばれる
	//------------------------------------------------------------
	public override void OnBeginMainLoop(){
	}
	
	
	//------------------------------------------------------------
	// ポイントを取得
	//------------------------------------------------------------
	public int GetPoint(){
		return numPoint;
	}
	
	
	//------------------------------------------------------------
	// ページを更新
	//------------------------------------------------------------
	void UpdateListPage( int _num_page_index ){
		// ページインデックスの保存
		numPageIndex    = _num_page_index;
		
		scriptScrollList.ClearList( true );
		// Counting starts at minus the number of items before this page. On page index 1 at 10 per
		// page it starts at -10, so entries 10 to 19 map to 0 to 9 and are added.
		int     num_index_a = -numPageIndex * numPageItexMax;
		foreach( var data in listGoods ) {
			if(    0 <= num_index_a
				&& num_index_a < numPageItexMax
			){
				// The sort key is handed to the new item so that later calls can find the goods
				// again in listGoods.
				GameObject  object_item_a = data.Value.MakeObject( this, data.Key );
				scriptScrollList.AddItem( object_item_a );
			}
			num_index_a++;
		}
		
		scriptListSlider.AdjustSlider();
		// The page label is 1-based; for example, index 1 of 3 pages shows "2/3".
		textListPageNumber.Text = ( numPageIndex + 1 ).ToString() + "/" + numPageIndexMax.ToString();
	}
	
	
	//------------------------------------------------------------
	// ビューを初期化する
	//------------------------------------------------------------
	void ResetView( bool _is_stop_control ){
		// リストタイトルを閉じる
		objectListTitleD.SetActive( false );
		objectListTitleN.SetActive( false );
		textPointTitleNormal.gameObject.SetActive( false );
		textPointTitleDebris.gameObject.SetActive( false );
		
		// ［モード切り替え］ボタンの表示
		buttonModeChange.gameObject.SetActive( false );
		
		// アイテムリストを削除
		scriptScrollList.ClearList( true );
		scriptListSlider.AdjustSlider();
		// データを削除
		listGoods.Clear();
		// 表示テキストの初期化
		textListPageNumber.Text = "-/-";
		textPoint.Text            = string.Empty;
		// 操作をロック
		if( _is_stop_control ){
			// Input is locked only when asked. CoStart passes false, while TryBuy and
			// TapChangeMode lock until GetServerMessage calls LoadingUnlock.
			LoadingLock();
		}
	}
	
	
	//------------------------------------------------------------
	// 商品の購入を申請する
	//------------------------------------------------------------
	public void TryBuy( int _num_sort_value ){
		// SendServerMessage is called before ResetView clears listGoods, and SetServerMessage
		// looks up the goods by this same sort value.
		SendServerMessage(
			"ArenaPointShopBuy.do",
			ServerConst.RESPONSE_TYPE.SimArenaPrize,
			_num_sort_value
		);
		ResetView( true );
	}
	
	
	/// <summary>
	/// 表示モードに切り替える
	/// </summary>
	void TapChangeMode(){
		// Ignored while input is locked, which ResetView(true) keeps in place until
		// GetServerMessage unlocks it.
		if( ! IsLoadingLocked() ) {
			// 入店モード
			if( enumShopType == SHOP_TYPE.NORMAL ){
				// Flips between the two modes, and NONE switches to NORMAL.
				enumShopType = SHOP_TYPE.DEBRIS;
			}else{
				enumShopType = SHOP_TYPE.NORMAL;
			}
			
			// サーバーと通信開始
			SendServerMessage(
				"ArenaPointShop.do",
				ServerConst.RESPONSE_TYPE.SimArenaPrize,
				0
			);
			
			// 画面の状態を初期化しておく
			ResetView( true );
		}
	}
	
	/// <summary>
	/// 戻る
	/// </summary>
	void TapBack(){
		// アリーナ遷移概要を設定
		AppGlobal.SetArenaTransition( AppGlobal.ArenaTransition.Duel );

		// Undoes the back-key setup from CoStart before leaving for ArenaTop.
		QuitManager.UnregisterBackDelegate( TapBack );
		// 画面外タップの終了処理を除外
		QuitManager.PopBackDelegate();
		StartCoroutine( CoExitScene( "ArenaTop", false, true ) );
	}
	
	
	//------------------------------------------------------------
	// 先頭ページにめくる
	//------------------------------------------------------------
	void TapTopPage(){
		// Nothing happens when already on the first page.
		if( numPageIndex > 0 ){
			UpdateListPage( 0 );
		}
	}
	
	
	//------------------------------------------------------------
	// 前ページにめくる
	//------------------------------------------------------------
	void TapBeforePage(){
		if( numPageIndex > 0 ){
			UpdateListPage( numPageIndex - 1 );
		}
	}
	
	
	//------------------------------------------------------------
	// 次ページにめくる
	//------------------------------------------------------------
	void TapNextPage(){
		// Moves forward only while a later page exists; with 3 pages, index 2 stops here.
		if( ( numPageIndex + 1 ) < numPageIndexMax ){
			UpdateListPage( numPageIndex + 1 );
		}
	}
	
	
	//------------------------------------------------------------
	// 末尾ページにめくる
	//------------------------------------------------------------
	void TapLastPage(){
		if( ( numPageIndex + 1 ) < numPageIndexMax ){
			UpdateListPage( numPageIndexMax - 1 );
		}
	}
	
	
	//------------------------------------------------------------
	// カードの詳細ダイアログを開く
	//------------------------------------------------------------
	public void OpenDetailDialog( int _num_sort_value ){
		// Looks up the goods by sort key, so a key no longer in listGoods throws from the indexer.
		listGoods[ _num_sort_value ].OpenDetailDialog( this, _num_sort_value );
	}
	
	
	//------------------------------------------------------------
	// 確認ダイアログを開く
	//------------------------------------------------------------
	public void OpenTryBuyDialog( int _num_sort_value ){
		// Uses the same sort key that the confirm dialog later passes back to TryBuy.
		listGoods[ _num_sort_value ].OpenTryBuyDialog( this, _num_sort_value );
	}
}
