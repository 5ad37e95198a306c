/*
 * Fetches the epilogue for the stored season and world, then picks the ending scene from its type.
 * Update sends the request once in INIT and idles in PARAM_WAIT until the response delegate moves
 * the state to PLAY or ERROR; PLAY hands the data to AppGlobal for the credit roll and loads the
 * scene.
 */
using UnityEngine;

public class EndingControl : MonoBehaviour
{
	private	SimEpiloguePlay.Response	m_resp = null;

	protected	enum	State{
		INIT,
		PARAM_WAIT,
		PLAY,
		ERROR,
		
		END
	}
	protected	State	m_state;

	// リザルト結果(ここから)
	//ーーーーーーーーーーーーーーーーーーーーーーー
	protected	CIResponse	epiloguePlay_dlgt( ServerWebRequest req )
	{
		m_resp = new SimEpiloguePlay.Response();
		SimEpiloguePlay.Parse(req.stReturn, m_resp);
		if (ServerWebAccessMain.IsErrorErrorCode(m_resp.res_code)) {
			// エラー
			m_state = State.ERROR;
		} else {
			// 情報の解析終了。
			m_state = State.PLAY;
		}
		IndicatorView.Stop();
		return m_resp;
	}
	//ーーーーーーーーーーーーーーーーーーーーーーー
	// リザルト結果(ここまで)

	protected void goNext()
	{
		// エピローグ情報をアプリに設定
		AppGlobal.EpilogueData = m_resp.data;

		// エンディングへ移行。
		string nextLevel = string.Empty;
		switch (m_resp.data.type) {
		// Type 2 loads Ending01 and 1 loads Ending02; 0 and any other value fall back to Ending03.
		case 0:
		default:
			nextLevel = "Ending03";
			break;
		case 1:
			nextLevel = "Ending02";
			break;
		case 2:
			nextLevel = "Ending01";
			break;
		}
		
		SceneManager.LoadLevel(nextLevel);
		
		m_state = State.END;
	}

	void Start () {
	}

	void Update ()
	{
		switch ( m_state ) {
			case State.INIT:
				IndicatorView.Start();
				
				ServerWebAccessMain.Wakeup();
				// エピローグ情報を要求。
				ServerWebRequest req = SimEpiloguePlay.callDelegate(true, epiloguePlay_dlgt, AppGlobal.EpilogueSeasonId, AppGlobal.EpilogueWorldId);
				
				// 送信予約開放
				ServerWebAccessMain.Request(req);
				
				m_state = State.PARAM_WAIT;
				break;
				
			case State.PARAM_WAIT:
				// 調査結果を待っている。
				break;
			
			case State.PLAY:
				goNext();
				break;
			
			case State.ERROR:
				// エラー
				break;
		}
	}
}
