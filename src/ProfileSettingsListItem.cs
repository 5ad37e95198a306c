/*
 * Drives one toggle row. Init stores the state, labels and callback, Start draws the button, and
 * each TapButton flips the state, passes the new value to the callback, then redraws. If Init runs
 * after Start, its labels appear only after the next redraw.
 */
using UnityEngine;

/** @brief プロフィール設定選択リスト内スクリプト
 *
 *	scene : ProfileSettingTop.scene
 *	prefab : ProfileSettingsListItem
 *
 * 汎用的に実装したつもりです
 * スクロールリスト内に項目を追加する場合このスクリプトを元に作ると楽になるかもしれません
 */
public class ProfileSettingsListItem : MonoBehaviour
{
	// 外部からセットできる変数
	public UIStateToggleBtn m_CheckButton;		// スイッチボタン
	public SpriteText m_ButtonText;				// ボタンの表示
	public SpriteText m_Description;			// 項目の説明文
	
	// 内部変数
	protected bool m_State;								// ONかOFFか 
	protected Callback m_Callback;
	protected string m_BtnMsgPositive = "ON";
	protected string m_BtnMsgNegative = "OFF";

	// 初期化メソッド
	public void Init(bool init_state,
	                 string description,
	                 string btn_msg_positive,
	                 string btn_msg_negative,
	                 Callback callback)
	{
		m_State = init_state;
		m_Description.Text = description;
		m_BtnMsgPositive = btn_msg_positive;
		m_BtnMsgNegative = btn_msg_negative;
		m_Callback = callback;
	}

	// 開始メソッド
	protected void Start() {
		UpdateButtonText();		// ボタンの表示を初期化
	}

	// ボタン押下処理
	public void TapButton() {
		m_State = !m_State;
		// The callback receives the new state before the button is redrawn.
		m_Callback(m_State);
		UpdateButtonText();
	}

	// ボタン表示の更新
	public void UpdateButtonText() {
		// The toggle state is always "ON" or "OFF"; only the visible text uses the custom labels.
		m_CheckButton.SetToggleState( (m_State) ? "ON" : "OFF");
		m_ButtonText.Text = (m_State) ? m_BtnMsgPositive : m_BtnMsgNegative;
	}

	// コールバックデリゲート
	public delegate void Callback(bool status);
};
