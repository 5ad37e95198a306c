/*
 * Shows one point-shop goods entry that carries a plain message, with a remaining/total count and
 * a toggling detail mark; its structure matches the CityBase entry. GoodsDetail.ReadJSON keeps the
 * goods_msg string, and MakeObject clones the Cost prefab and calls UpdateView on it. The detail
 * dialog shows that string under the content text, and the confirm dialog gets the sort key, price
 * and content text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//------------------------------------------------------------
// ポイント交換リストアイテム［カードオプジェクト］の子オブジェクト参照スクリプト
//------------------------------------------------------------
[AddComponentMenu("Scripts/Arena/PointShop/ListItemN_Cost")]
public class APS_ListItemN_Cost : APS_ListItemN_ {
	public SpriteText	textNum;
	public GameObject	objectDetailMarkN;
	public GameObject	objectDetailMarkA;
	
	
	//------------------------------------------------------------
	// 商品情報を読み込んでリストアイテムのオブジェクトを作成する
	//------------------------------------------------------------
	public override void UpdateView(
		APS_ListItem		_script_top,
		APS_ListItemN		_script_child,
		APS_ListItemN.GoodsInfo	_data_top
	) {
		base.UpdateView( _script_top, _script_child, _data_top );
		// The parent item calls ActiveDetail through this delegate when its detail button is used;
		// the following call makes the view start collapsed.
		scriptParent.SetDelegateDetailButton( ActiveDetail );
		ActiveDetail( false );
		textNum.Text = MakeString_NumInventory( _data_top.numInventory, _data_top.numTotal );
	}
	
	
	//------------------------------------------------------------
	// 詳細表示の切り替え
	//------------------------------------------------------------
	public void ActiveDetail( bool _is_active ){
		// N shows while collapsed and A shows while expanded, so only one of the two is ever
		// active.
		objectDetailMarkN.SetActive( ! _is_active );
		objectDetailMarkA.SetActive( _is_active );
	}
	
	
	//************************************************************
	// 商品詳細情報
	//------------------------------------------------------------
	public class GoodsDetail : APS_ListItemN_.GoodsDetail {
		public	string	data;
		
		
		//------------------------------------------------------------
		// サーバーメッセージを読み込んで、情報を取得する
		//------------------------------------------------------------
		public override void ReadJSON(
			Dictionary<string, object>	_dic_goods
		) {
			// The dictionary indexer throws if goods_msg is absent, and Convert.ToString turns a
			// null value into an empty string.
			data = Convert.ToString( _dic_goods["goods_msg"] );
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
			GameObject  object_item = UnityEngine.Object.Instantiate( _application.objectListItemN_Cost ) as GameObject;
			APS_ListItemN_Cost	script_item = object_item.GetComponent<APS_ListItemN_Cost>();
			script_item.UpdateView( _script_top, _script_child, _data_top );
		}
		
		
		//------------------------------------------------------------
		// 詳細ダイアログを開く
		//------------------------------------------------------------
		public override void OpenDetailDialog(
			ArenaPointShopApplication	_application,
			APS_ListItemN.GoodsInfo		_data_parent
		){
			// The message can span lines, because ArenaBuyDialog splits it at each newline.
			_application.dialogCommonDetail.OpenDialog( _data_parent.stringContent, data );
		}
		
		
		//------------------------------------------------------------
		// 確認ダイアログを開く
		//------------------------------------------------------------
		public override void OpenTryBuyDialog(
			ArenaPointShopApplication	_application,
			APS_ListItemN.GoodsInfo		_data_parent,
			int							_num_id
		){
			// _num_id is the sort key, which the confirm dialog stores and later passes to TryBuy.
			_application.dialogCheckBuy.OpenDialog_NormalCommon( _num_id, _data_parent.numPrice, _data_parent.stringContent );
		}
	}
}
