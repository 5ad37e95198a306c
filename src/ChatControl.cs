/*
 * Opens the chat view on scene start: it creates the OtherFolder dialog, hides its close button,
 * and launches chat with the stored invite URL, which is then cleared.
 */
using UnityEngine;

public class ChatControl : MonoBehaviour {
	/// <summary>
	/// タイマー
	/// </summary>
	protected	float					m_timer;

	void Start () {
		// ダイアログを生成
		GameObject win = ResourceManager.Load("SIM/UI/OtherFolder") as GameObject;
		win = Instantiate( win) as GameObject;
		
		// ダイアログを取得
		string path = "/OtherFolder(Clone)/GenericWindow";
		// The lookup path relies on Unity naming the instance with a (Clone) suffix at the scene
		// root.
		win = GameObject.Find(path);
		GenericWindow dialog = win.GetComponent<GenericWindow>();
		
		// ダイアログの閉じるボタンを隠す。
		dialog.m_IsCloseButton = false;
		
		// チャット起動要求
		if (NakamapObserver.IsReady()) {
			// チャットのURLを取得
			string url = AppGlobal.NakamapInviteURL;
			
			// チャット画面起動
			NakamapObserver.StartChatView(url);

			// 使い終わったので削除。
			AppGlobal.NakamapInviteURL = "";
		} else {
			Debug.Log("ChatControl.Start:Nakamap not ready");
		}
		
		m_timer = 5.0f;
	}

	void Update()
	{
		// メインの処理はチャット画面から戻るボタンで終了させる。
	}
}
