/*
 * Shows a point-shop entry for a monster unit: a mini card icon built at runtime, a
 * remaining/total count, the first skill's name, and the title and content texts.
 * GoodsDetail.ReadJSON parses the monster block into a SIM_Monster, and UpdateView reads it back
 * by casting _data_top.goodsDetail. The icon is instantiated from a resource prefab, parented
 * under objectMonsterIcon, and destroyed again in OnDestroy. The detail button opens a monster
 * card window, and buying goes through the common confirm message.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//------------------------------------------------------------
// ポイント交換リストアイテム［カードオプジェクト］の子オブジェクト参照スクリプト
//------------------------------------------------------------
[AddComponentMenu("Scripts/Arena/PointShop/ListItemN_Unit")]
public class APS_ListItemN_Unit : APS_ListItemN_ {
	public GameObject	objectMonsterIcon;
	public SpriteText	textNum;
	
	/// <summary>
	/// This field holds the icon instance created in UpdateView, and OnDestroy destroys it.
	/// </summary>
	protected GameObject						prefabMonsterIcon;
	protected CardMiniMonsterInitializeScript	scriptMonsterIcon;
	
	
	
	//------------------------------------------------------------
	// 商品情報を読み込んでリストアイテムのオブジェクトを作成する
	//------------------------------------------------------------
	public override void UpdateView(
		APS_ListItem		_script_top,
		APS_ListItemN		_script_child,
		APS_ListItemN.GoodsInfo	_data_top
	) {
		// This is a direct cast, so the GoodsInfo must carry an APS_ListItemN_Unit.GoodsDetail or
		// the cast throws.
		var goods = ( APS_ListItemN_Unit.GoodsDetail )_data_top.goodsDetail;
		
		base.UpdateView( _script_top, _script_child, _data_top );
		
		// アイコン画像
		var res_prefab = ( GameObject )ResourceManager.Load( "SIM/CardMini/Prefabs/MonsterCardMiniPrefab" );
		prefabMonsterIcon = UnityEngine.Object.Instantiate( res_prefab ) as GameObject;
		scriptMonsterIcon = prefabMonsterIcon.GetComponent<CardMiniMonsterInitializeScript>();
		// The icon is parented first and then given a zero localPosition, which places it at the
		// origin of objectMonsterIcon.
		scriptMonsterIcon.transform.parent        = objectMonsterIcon.transform;
		scriptMonsterIcon.transform.localPosition = Vector3.zero;
		// The mini card fills itself from the parsed monster data.
		scriptMonsterIcon.Initialize( goods.data );
		
		// 個数
		textNum.Text = MakeString_NumInventory( _data_top.numInventory, _data_top.numTotal );
		
		// スキル
		var	data_skill = AppGlobal.GetMonsterSkill( goods.data.skills[ 0 ].id );
		
		// テキスト
		scriptParent.UpdateView_textInfo( 0, _data_top.stringTitle );
		scriptParent.UpdateView_textInfo( 1, _data_top.stringContent );
		// Only the first skill entry is looked up, and its name fills slot 2.
		scriptParent.UpdateView_textInfo( 2, data_skill.name );
		scriptParent.UpdateView_textInfo( 3, string.Empty );
	}
	
	
	/// <summary>
	/// 破棄時処理
	/// </summary>
	void OnDestroy(){
		// Destroys the icon instance made in UpdateView together with this item, then clears both
		// references.
		UnityEngine.Object.Destroy( prefabMonsterIcon );
		prefabMonsterIcon  = null;
		scriptMonsterIcon = null;
	}
	
	
	//************************************************************
	// 商品詳細情報
	//------------------------------------------------------------
	public class GoodsDetail : APS_ListItemN_.GoodsDetail {
		public	SIM_Monster	data;
		
		
		//------------------------------------------------------------
		// サーバーメッセージを読み込んで、情報を取得する
		//------------------------------------------------------------
		public override void ReadJSON(
			Dictionary<string, object>	_dic_goods
		) {
			// The as cast gives null when the monster value is not a dictionary, and that null is
			// passed to the parser.
			ServerUtility.Parse_SIM_Monster( _dic_goods["monster"] as Dictionary<string, object>, out data );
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
			GameObject					object_item = UnityEngine.Object.Instantiate( _application.objectListItemN_Unit ) as GameObject;
			APS_ListItemN_Unit			script_item = object_item.GetComponent<APS_ListItemN_Unit>();
			script_item.UpdateView( _script_top, _script_child, _data_top );
		}
		
		
		//------------------------------------------------------------
		// 詳細ダイアログを開く
		//------------------------------------------------------------
		public override void OpenDetailDialog(
			ArenaPointShopApplication	_application,
			APS_ListItemN.GoodsInfo		_data_parent
		){
			var		object_card = GameObject.Instantiate( _application.prefabDetailUnit ) as GameObject;
			var		script_card = object_card.GetComponent<MonsterCardWindowScript>();
			object_card.SetActive( true );
			// Casting null to Action makes the call bind to that OpenWindow overload.
			script_card.OpenWindow( data, ( Action )null );
		}
		
		
		//------------------------------------------------------------
		// 確認ダイアログを開く
		//------------------------------------------------------------
		public override void OpenTryBuyDialog(
			ArenaPointShopApplication	_application,
			APS_ListItemN.GoodsInfo		_data_parent,
			int							_num_id
		){
			// The confirm message names the goods by the entry's title.
			_application.dialogCheckBuy.OpenDialog_NormalCommon( _num_id, _data_parent.numPrice, _data_parent.stringTitle );
		}
	}
}
