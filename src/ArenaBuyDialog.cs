/*
 * Base class for the point-shop dialogs. It splits a message into lines, places them centered
 * vertically on the textMessage slots, and then opens the dialog.
 */
using UnityEngine;
using System;

//------------------------------------------------------------
// アリーナポイント交換─獲得ダイアログスクリプト
//------------------------------------------------------------
[AddComponentMenu("Scripts/Arena/PointShop/BuyDialog")]
public abstract class ArenaBuyDialog : CommonDialog {
	public SystemText_Active2Script[]	textMessage;
	
	public float	numLineHeight;
	
	
	//------------------------------------------------------------
	// ダイアログを開く
	//------------------------------------------------------------
	public void OpenDialog( string _string_message ){
		string[]	str_a = _string_message.Split( '\n' );
		
		int     num_index_a = 0;
		// Centers the block of lines. With 3 lines and numLineHeight 20, the lines sit at y 20, 0
		// and -20.
		float	height_a = numLineHeight * ( str_a.Length - 1 ) * 0.5f;
		foreach( var data in textMessage ) {
			// Slots beyond the line count are hidden, and lines beyond the slot count are not
			// shown.
			if(  num_index_a < str_a.Length  ){
				// 表示テキスト
				data.Text = str_a[ num_index_a ];
				data.gameObject.SetActive( true );
				data.transform.localPosition = new Vector3( 0.0f, height_a, 0.0f );
				
				// 次へ配置
				num_index_a = num_index_a + 1;
				height_a = height_a - numLineHeight;
			}else{
				// 非表示
				data.gameObject.SetActive( false );
			}
		}
		
		OpenDialog();
	}
}
