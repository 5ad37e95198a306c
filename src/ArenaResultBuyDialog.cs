/*
 * Result dialog shown after a point-shop purchase. Each opener picks a message template id, and
 * OpenDialog(ushort, string) puts the goods name into [ITEM_NAME] before the base layout shows the
 * lines. ArenaPointShopApplication picks the opener from the buy reply.
 */
using UnityEngine;
using System;

//------------------------------------------------------------
// アリーナポイント交換─結果ダイアログスクリプト
//------------------------------------------------------------
[AddComponentMenu("Scripts/Arena/PointShop/ResultBuyDialog")]
public class ArenaResultBuyDialog : ArenaBuyDialog {
	//------------------------------------------------------------
	// ダイアログを開く
	//------------------------------------------------------------
	public void OpenDialog( ushort _num_text_id, string _string_name ){
		string  str_message = MLTable.GetString( _num_text_id );
		// Only [ITEM_NAME] is replaced; no point or key numbers are filled here.
		str_message = str_message.Replace( "[ITEM_NAME]", _string_name );
		OpenDialog( str_message );
	}
	
	
	//------------------------------------------------------------
	// ダイアログを開く
	//------------------------------------------------------------
	public void OpenDialogCommon( string _string_name ){
		OpenDialog( 573, _string_name );
	}
	
	
	//------------------------------------------------------------
	// ダイアログを開く
	//------------------------------------------------------------
	public void OpenDialogNormalCommander( string _string_name ){
		OpenDialog( 569, _string_name );
	}
	
	
	//------------------------------------------------------------
	// ダイアログを開く
	//------------------------------------------------------------
	public void OpenDialogDebrisFirst( string _string_name ){
		OpenDialog( 584, _string_name );
	}
	
	
	//------------------------------------------------------------
	// ダイアログを開く処理
	//------------------------------------------------------------
	public override void OpenDialogInitialize(){
		// The back key closes this dialog, and CloseDialogFinalize removes the same delegate.
		QuitManager.RegisterBackDelegate( CloseDialog );
	}
	
	
	//------------------------------------------------------------
	// ダイアログを閉じる処理
	//------------------------------------------------------------
	public override void CloseDialogFinalize(){
		QuitManager.UnregisterBackDelegate( CloseDialog );
	}
}
