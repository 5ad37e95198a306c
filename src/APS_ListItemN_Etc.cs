/*
 * Shows a point-shop entry of a general kind, with a remaining/total count and two text lines,
 * title and content; the third and fourth slots are cleared. MakeObject clones the Etc prefab and
 * runs UpdateView with the given GoodsInfo. The confirm dialog names the goods by the entry's
 * title.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//------------------------------------------------------------
// ポイント交換リストアイテム［カードオプジェクト］の子オブジェクト参照スクリプト
//------------------------------------------------------------
[AddComponentMenu("Scripts/Arena/PointShop/ListItemN_Etc")]
public class APS_ListItemN_Etc : APS_ListItemN_ {
	public SpriteText	textNum;
	
	
	//------------------------------------------------------------
	// 商品情報を読み込んでリストアイテムのオブジェクトを作成する
	//------------------------------------------------------------
	public override void UpdateView(
		APS_ListItem		_script_top,
		APS_ListItemN		_script_child,
		APS_ListItemN.GoodsInfo	_data_top
	) {
		base.UpdateView( _script_top, _script_child, _data_top );
		// MakeString_NumInventory builds the count text from the entry's remaining and total
		// numbers.
		textNum.Text = MakeString_NumInventory( _data_top.numInventory, _data_top.numTotal );
		
		// テキスト
		scriptParent.UpdateView_textInfo( 0, _data_top.stringTitle );
		scriptParent.UpdateView_textInfo( 1, _data_top.stringContent );
		// Slots 2 and 3 are emptied because this entry kind shows no skill line.
		scriptParent.UpdateView_textInfo( 2, string.Empty );
		scriptParent.UpdateView_textInfo( 3, string.Empty );
	}
	
	
	//************************************************************
	// 商品詳細情報
	//------------------------------------------------------------
	public class GoodsDetail : APS_ListItemN_.GoodsDetail {
		//------------------------------------------------------------
		// サーバーメッセージを読み込んで、情報を取得する
		//------------------------------------------------------------
		public override void ReadJSON(
			Dictionary<string, object>	_dic_goods
		) {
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
			// The clone builds its whole view from the GoodsInfo passed in.
			GameObject			object_item = UnityEngine.Object.Instantiate( _application.objectListItemN_Etc ) as GameObject;
			APS_ListItemN_Etc	script_item = object_item.GetComponent<APS_ListItemN_Etc>();
			script_item.UpdateView( _script_top, _script_child, _data_top );
		}
		
		
		//------------------------------------------------------------
		// 詳細ダイアログを開く
		//------------------------------------------------------------
		public override void OpenDetailDialog(
			ArenaPointShopApplication	_application,
			APS_ListItemN.GoodsInfo		_data_parent
		){
		}
		
		
		//------------------------------------------------------------
		// 確認ダイアログを開く
		//------------------------------------------------------------
		public override void OpenTryBuyDialog(
			ArenaPointShopApplication	_application,
			APS_ListItemN.GoodsInfo		_data_parent,
			int							_num_id
		){
			// stringTitle is used as the name in the confirm message, whereas the CityBase and
			// Cost entries pass stringContent.
			_application.dialogCheckBuy.OpenDialog_NormalCommon( _num_id, _data_parent.numPrice, _data_parent.stringTitle );
		}
	}
}
