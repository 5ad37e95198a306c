/*
 * Shows a point-shop entry for a commander: icon, formation grid, leader skill name and the text
 * lines. GoodsDetail.ReadJSON parses the commander block of the server entry into a SIM_Commander.
 * MakeObject clones the Commander prefab and runs UpdateView with the same GoodsInfo, and
 * UpdateView reads the parsed commander back through _data_top.goodsDetail. The detail button
 * opens a commander card window, and buying uses the commander variant of the confirm message.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//------------------------------------------------------------
// ポイント交換リストアイテム［カードオプジェクト］の子オブジェクト参照スクリプト
//------------------------------------------------------------
[AddComponentMenu("Scripts/Arena/PointShop/ListItemN_Commander")]
public class APS_ListItemN_Commander : APS_ListItemN_ {
	public SimpleSprite		spriteCommanderIcon;
	public PackedSprite[]	spriteFormation;
	
	
	
	//------------------------------------------------------------
	// 商品情報を読み込んでリストアイテムのオブジェクトを作成する
	//------------------------------------------------------------
	public override void UpdateView(
		APS_ListItem		_script_top,
		APS_ListItemN		_script_child,
		APS_ListItemN.GoodsInfo	_data_top
	) {
		// This is a direct cast, so it throws InvalidCastException if the GoodsInfo carries a
		// different detail type.
		var goods = ( APS_ListItemN_Commander.GoodsDetail )_data_top.goodsDetail;
		
		base.UpdateView( _script_top, _script_child, _data_top );
		
		// アイコン画像
		CommanderDataBase.Commander    data_commander  = AppGlobal.GetCommander( goods.data.c_id );
		string  path_texture = "Cards/Frame/Textures/c";
		// A positive t_id is used for the texture name in place of the commander id. For example,
		// t_id 0 and c_id 12 load "Cards/Frame/Textures/c12".
		if( data_commander.t_id > 0 ){
			path_texture = path_texture + data_commander.t_id.ToString();
		}else{
			path_texture = path_texture + goods.data.c_id.ToString();
		}
		var texture     = ResourceManager.Load( path_texture, typeof( Texture2D ) ) as Texture2D;
		// If no texture loads, the icon keeps the texture it already had.
		if( texture != null ) {
			spriteCommanderIcon.SetTexture( texture );
		}
		
		// 陣形
		int[]	array_show = new int[ spriteFormation.Length ];
		// Every formation cell starts at frame 1, and cells named in layouts are switched to frame
		// 0. With 9 cells and layouts {0, 4}, cells 0 and 4 show frame 0 and the other seven show
		// frame 1. Each layout value must lie between 0 and spriteFormation.Length - 1.
		for( int i = array_show.Length - 1; i >= 0; i-- ){
			array_show[ i ] = 1;
		}
		foreach( var lay in goods.data.layouts ) {
			array_show[ lay ] = 0;
		}
		for( int i = array_show.Length - 1; i >= 0; i-- ){
			spriteFormation[ i ].PlayAnim( 0, array_show[ i ] );
			// Pausing right after PlayAnim keeps each cell fixed on its chosen frame.
			spriteFormation[ i ].PauseAnim();
		}
		array_show = null;
		
		// リーダースキル
		var data_command    = AppGlobal.GetCommanderCommand( goods.data.commands[ 0 ].id );
		
		// テキスト
		scriptParent.UpdateView_textInfo( 0, _data_top.stringTitle );
		scriptParent.UpdateView_textInfo( 1, _data_top.stringContent );
		// Only the first command entry is looked up, and its name fills slot 2.
		scriptParent.UpdateView_textInfo( 2, data_command.name );
		// Slot 3 is set to empty rather than left as it was.
		scriptParent.UpdateView_textInfo( 3, string.Empty );
	}
	
	
	
	//************************************************************
	// 商品詳細情報
	//------------------------------------------------------------
	public class GoodsDetail : APS_ListItemN_.GoodsDetail {
		public	SIM_Commander	data;
		
		
		//------------------------------------------------------------
		// サーバーメッセージを読み込んで、情報を取得する
		//------------------------------------------------------------
		public override void ReadJSON(
			Dictionary<string, object>	_dic_goods
		) {
			// The as cast gives null when the commander value is not a dictionary, and that null
			// goes to the parser unchanged.
			ServerUtility.Parse_SIM_Commander( _dic_goods["commander"] as Dictionary<string, object>, out data );
		}
		
		
		//------------------------------------------------------------
		// リストアイテムプリファブのコピー＆リストに追加
		//------------------------------------------------------------
		public override void MakeObject(
			ArenaPointShopApplication	_application,
			APS_ListItem				_script_top,
			APS_ListItemN				_script_child,
			APS_ListItemN.GoodsInfo		_data_top
		) {
			GameObject					object_item = UnityEngine.Object.Instantiate( _application.objectListItemN_Commander ) as GameObject;
			APS_ListItemN_Commander		script_item = object_item.GetComponent<APS_ListItemN_Commander>();
			script_item.UpdateView( _script_top, _script_child, _data_top );
		}
		
		
		//------------------------------------------------------------
		// 詳細ダイアログを開く
		//------------------------------------------------------------
		public override void OpenDetailDialog(
			ArenaPointShopApplication	_application,
			APS_ListItemN.GoodsInfo		_data_parent
		){
			var		object_card = GameObject.Instantiate( _application.prefabDetailCommander ) as GameObject;
			var		script_card = object_card.GetComponent<CommanderCardWindowScript>();
			// The clone is activated before OpenWindow is called on its script.
			object_card.SetActive( true );
			script_card.OpenWindow( data, null );
		}
		
		
		//------------------------------------------------------------
		// 確認ダイアログを開く
		//------------------------------------------------------------
		public override void OpenTryBuyDialog(
			ArenaPointShopApplication	_application,
			APS_ListItemN.GoodsInfo		_data_parent,
			int							_num_id
		){
			// The commander's parsed name is used here rather than the entry's content text, and
			// the commander variant of the confirm message is used.
			_application.dialogCheckBuy.OpenDialog_NormalCommander( _num_id, _data_parent.numPrice, data.name );
		}
	}
}
