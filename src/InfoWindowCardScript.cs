/*
 * Shows a popup with message text and one card, built from the popup's monster or else its
 * commander. Init must run first. It pushes a back-key entry tied to PushOkButton, fills the text,
 * puts the card under the parent object and sizes the parent's button to match. PushCard opens a
 * larger card window for the same entity. PushOkButton removes the back-key entry and then
 * destroys the popup.
 */
using System;
using UnityEngine;

public class InfoWindowCardScript : MonoBehaviour {
	public SimpleSpriteSystemFont m_Text;
	public GameObject	m_CardParentObject;
	public GameObject	m_MonsterCardPrefab;
	public GameObject	m_MonsterCardWindowPrefab;
	public GameObject	m_CommanderCardPrefab;
	public GameObject	m_CommanderCardWindowPrefab;

	/// <summary>
	/// Kept from Init so PushCard can later open the detail window for the same monster or
	/// commander.
	/// </summary>
	private SIM_PopupMessageList m_Popup;

	//実行前に呼ばれる
	public void Init( SIM_PopupMessageList popup ) {
		// バックキースタック追加
		QuitManager.PushBackDelegate();
		// バックキーに対するデリゲートを登録.
		QuitManager.RegisterBackDelegate(PushOkButton);

		// 表示データを格納
		m_Popup = popup;

		// テキスト初期化
		string text = popup.msg2.Replace("<BR>", "\n");
		// <BR> markers in msg2 become newlines first, so "a<BR>b" shows as two lines.
		m_Text.m_Text = text;
		m_Text.SetText();		// 内容に合わせて描画してもらう

		// カードを生成
		GameObject card = null;			// 生成したカードへの参照
		// Monster is checked first, so a popup with both shows only the monster card. With
		// neither, no card is made and the button size is left as it is.
		if ( popup.monster != null ) {
			card = GameObject.Instantiate(m_MonsterCardPrefab) as GameObject;
			CardMonsterInitializeScript initializer = card.GetComponent<CardMonsterInitializeScript>();
			if ( initializer != null ) {
				initializer.Initialize( popup.monster, CardMonsterInitializeScript.Display.Normal );	// カードの中身を作成
			}
		}
		else if ( popup.commander != null ) {
			card = GameObject.Instantiate( m_CommanderCardPrefab ) as GameObject;
			CardCommanderInitializeScript initializer = card.GetComponent<CardCommanderInitializeScript>();
			if ( initializer != null ) {
				initializer.Initialize( popup.commander );
			}
		}

		// カードの親にぶら下げる
		if ( card != null ) {
			// Reparenting and then zeroing localPosition centres the card on the parent object.
			card.transform.parent = m_CardParentObject.transform;
			card.transform.localPosition = Vector3.zero;
			//カード画像サイズに合わせる
			UIButton uib = m_CardParentObject.GetComponent<UIButton>();
			CardSpriteSizeScript size = card.GetComponent<CardSpriteSizeScript>();
			// The parent's UIButton takes the card sprite's width and height, so the tap area
			// matches the card image.
			uib.SetSize(size.Width, size.Height);
		}
	}

	private void PushCard() {
		GameObject winObj = null;

		if( m_Popup.monster != null ) {
			winObj = GameObject.Instantiate(m_MonsterCardWindowPrefab) as GameObject;
			MonsterCardWindowScript winScript = winObj.GetComponent<MonsterCardWindowScript>() ;
			winScript.OpenWindow(m_Popup.monster, CloseMonsterWindow);
		} else if( m_Popup.commander != null ) {
			winObj = GameObject.Instantiate(m_CommanderCardWindowPrefab) as GameObject;
			CommanderCardWindowScript winScript = winObj.GetComponent<CommanderCardWindowScript>();
			winScript.OpenWindow(m_Popup.commander, CloseMonsterWindow);
		}

		if ( winObj != null ) {
			// A z of -6 brings the detail window in front of the popup.
			winObj.transform.localPosition = new Vector3( 0f, 0f, -6f );	// 手前に持ってくる
		}
	}

	void CloseMonsterWindow() {

	}

	/// <summary>
	/// Unregistering before popping keeps the back-key stack matched to the push made in Init.
	/// </summary>
	private void PushOkButton() {
		// 登録したデリゲートを解除.
		QuitManager.UnregisterBackDelegate(PushOkButton);
		// バックキースタックから削除
		QuitManager.PopBackDelegate();

		// 自分を削除
		Destroy(this.gameObject);
	}
}
