/*
 * Confirm dialog for a point-shop purchase. Each public opener fetches a message template by table
 * id, fills its placeholders, and ends in OpenDialog(int, string, string). That method stores the
 * entry's sort value and opens the dialog through the base line layout. TapOK sends the stored
 * value to parentScript.TryBuy, so one of the openers must have run first. The back key closes the
 * dialog while it is registered.
 */
using UnityEngine;
using System;

//------------------------------------------------------------
// アリーナポイント交換─確認スクリプト
//------------------------------------------------------------
[AddComponentMenu("Scripts/Arena/PointShop/CheckBuyDialog")]
public class ArenaCheckBuyDialog : ArenaBuyDialog {
	/// <summary>
	/// This is the screen whose TryBuy receives the confirmed sort value.
	/// </summary>
	public ArenaPointShopApplication	parentScript;
	
	/// <summary>
	/// Holds the list sort key of the goods on display, kept from opening until OK is tapped.
	/// </summary>
	protected int	numSortValue;
	
	
	//------------------------------------------------------------
	// ダイアログを開く
	//------------------------------------------------------------
	public void OpenDialog( int _num_sort_value, string _message, string _string_target_name ){
		numSortValue = _num_sort_value;
		// The item name is filled last, after each caller has replaced its own placeholders.
		_message     = _message.Replace( "[ITEM_NAME]", _string_target_name );
		OpenDialog( _message );
	}
	
	
	//------------------------------------------------------------
	// ダイアログを開く
	//------------------------------------------------------------
	public void OpenDialog_Normal( int _num_sort_value, string _message, int _num_use_point, string _string_target_name ){
		// Puts the price in place of [POINT_NUM]; for example, a price of 300 becomes the text
		// "300".
		_message = _message.Replace( "[POINT_NUM]", _num_use_point.ToString() );
		OpenDialog( _num_sort_value, _message, _string_target_name );
	}
	
	
	//------------------------------------------------------------
	// ダイアログを開く
	//------------------------------------------------------------
	public void OpenDialog_Debris( int _num_sort_value, string _message, string _string_key_name, int _num_use_key, string _string_target_name ){
		// Fills the key name first and then the key count.
		_message = _message.Replace( "[KEY_NAME]", _string_key_name );
		_message = _message.Replace( "[KEY_NUM]", _num_use_key.ToString() );
		OpenDialog( _num_sort_value, _message, _string_target_name );
	}
	
	
	//------------------------------------------------------------
	// ダイアログを開く
	//------------------------------------------------------------
	public void OpenDialog_NormalCommander( int _num_sort_value, int _num_use_point, string _string_target_name ){
		string	message_a = MLTable.GetString( 568 );
		OpenDialog_Normal( _num_sort_value, message_a, _num_use_point, _string_target_name );
	}
	
	
	//------------------------------------------------------------
	// ダイアログを開く
	//------------------------------------------------------------
	public void OpenDialog_NormalCommon( int _num_sort_value, int _num_use_point, string _string_target_name ){
		string	message_a = MLTable.GetString( 572 );
		OpenDialog_Normal( _num_sort_value, message_a, _num_use_point, _string_target_name );
	}
	
	
	//------------------------------------------------------------
	// ダイアログを開く
	//------------------------------------------------------------
	public void OpenDialog_DebrisFirst( int _num_sort_value, string _string_key_name, int _num_use_key, string _string_target_name, int _num_total_open ){
		string	message_a = MLTable.GetString( 583 );
		// The first-unlock variant also fills [UNLOCK_NUM] before the key and item placeholders; a
		// _num_total_open of 5 becomes the text "5".
		message_a = message_a.Replace( "[UNLOCK_NUM]", _num_total_open.ToString() );
		OpenDialog_Debris( _num_sort_value, message_a, _string_key_name, _num_use_key, _string_target_name );
	}
	
	
	//------------------------------------------------------------
	// ダイアログを開く
	//------------------------------------------------------------
	public void OpenDialog_DebrisCommon( int _num_sort_value, string _string_key_name, int _num_use_key, string _string_target_name ){
		string	message_a = MLTable.GetString( 596 );
		OpenDialog_Debris( _num_sort_value, message_a, _string_key_name, _num_use_key, _string_target_name );
	}
	
	
	//------------------------------------------------------------
	// ダイアログを開く処理
	//------------------------------------------------------------
	public override void OpenDialogInitialize(){
		// Registers CloseDialog as the back handler, and CloseDialogFinalize removes the same
		// delegate.
		QuitManager.RegisterBackDelegate( CloseDialog );
	}
	
	
	//------------------------------------------------------------
	// ダイアログを閉じる処理
	//------------------------------------------------------------
	public override void CloseDialogFinalize(){
		QuitManager.UnregisterBackDelegate( CloseDialog );
	}
	
	
	//------------------------------------------------------------
	// ［OK］タップ
	//------------------------------------------------------------
	void TapOK(){
		// TryBuy sends the buy request and resets the shop screen with input locked; the dialog
		// then closes itself.
		parentScript.TryBuy( numSortValue );
		CloseDialog();
	}
}
