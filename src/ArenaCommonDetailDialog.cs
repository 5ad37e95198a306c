/*
 * Detail dialog for point-shop goods. It sets a title and shows a multi-line message through the
 * base line layout, and the back key closes it while registered.
 */
using UnityEngine;

//------------------------------------------------------------
// アリーナポイント交換─詳細ダイアログスクリプト
//------------------------------------------------------------
[AddComponentMenu("Scripts/Arena/PointShop/CommonDetailDialog")]
public class ArenaCommonDetailDialog : ArenaBuyDialog {
	public SystemText_Active2Script	textTitle;
	
	
	//------------------------------------------------------------
	// ダイアログを開く
	//------------------------------------------------------------
	public void OpenDialog( string _string_title, string _string_message ){
		// The title is set before the base method lays out the message lines and opens the dialog.
		textTitle.Text = _string_title;
		OpenDialog( _string_message );
	}
	
	
	//------------------------------------------------------------
	// ダイアログを開く処理
	//------------------------------------------------------------
	public override void OpenDialogInitialize(){
		// This registration is paired with the removal in CloseDialogFinalize.
		QuitManager.RegisterBackDelegate( CloseDialog );
	}
	
	
	//------------------------------------------------------------
	// ダイアログを閉じる処理
	//------------------------------------------------------------
	public override void CloseDialogFinalize(){
		QuitManager.UnregisterBackDelegate( CloseDialog );
	}
}
