/*
 * Shows the present-receiving setting, seeded from is_direct_present. Init copies the server value
 * into both the initial and current value, Tap flips the current value between 0 and 1, and
 * Changed and Status report against it.
 */
using UnityEngine;

/** @brief プロフィール設定画面のプレゼント受取り制限スクリプト
 *
 * ProfileSettingTop.sceneの表示を追加したくて作った急造スクリプト
 * もう少しうまく実装できる気がする
 */
public class ProfileSettingsPresent : MonoBehaviour
{
	public SpriteText m_Setting;	// 表示ラベル
	public UIButton m_ChangeButton;	// ON/OFF切り替えボタン

	protected int m_Initial;		// 設定情報の初期値(WebRequestで取得した値 / サーバーに返す値)
	protected int m_Check;			// ボタン状態(画面上の値画面遷移/ 通信時に値更新）

	/** ステータステキストの更新 */
	private void UpdateButtonText()
	{
		if (m_Check == 0) {
			m_ChangeButton.Text = MLTable.GetString( 1219 );
		}
		else {
			m_ChangeButton.Text = MLTable.GetString( 1218 );
		}
	}

	/** 初期化 */
	public void Init(SIM_UserProfileSetting setting) {
		// Any non-zero server value, for example 3, shows as on. One Tap makes it 0 and a second
		// makes it 1, and Changed stays true.
		m_Initial = m_Check = setting.is_direct_present;
		m_Setting.Text = MLTable.GetString( 2135 );
		UpdateButtonText();
	}

	/** ボタン押下処理 */
	private void Tap() {
		// ボタンの現在値を反転させる
		m_Check = (m_Check == 0) ? 1 : 0;
		UpdateButtonText();
	}

	/** 変更が起こったかどうかをチェック */
	public bool Changed() {
		return (m_Initial != m_Check);
	}

	/** 現在値の取得 */
	public bool Status() {	// 名前が思いつかなかった
		return (m_Check != 0);
	}
};
