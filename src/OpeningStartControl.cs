/*
 * Runs the opening scene. It blacks out the screen and starts BGM, waits for OpeningMovieControl
 * to raise m_end_flag, then sends the OPENING_ACT_PLAY request with the stored world ID, KCID,
 * password and language. The response delegate moves the state machine to ERROR on a non-zero
 * res_code and to NEXT otherwise. NEXT turns on tutorial mode, prefetches City and loads it.
 */
using UnityEngine;

public class OpeningStartControl : MonoBehaviour {

	protected enum Sequence
	{
		REQUEST = 0,
		RES_WAIT,
		FADE_IN,
		MSG_WAIT,
		FADE_OUT,
		REQ,
		REQ_INIT,
		REQ_WAIT,
		NEXT,
		ERROR,
		SKIP,
		END,
		MAX,
	}
	
	private Sequence m_seq;

	public OpeningMovieControl				m_op_movie;
	public StSeqResponse_OPENING_ACT_PLAY	m_StSeqResp_OPENING_ACT_PLAY;
	public GameObject						m_DebugSkipButton;

	private bool							m_skip;
	
	
	// Use this for initialization
	void Start()
	{
		// Cleared at start and set true only in NEXT.
		AppGlobal.m_is_tutrial_king_mode = false;

		m_seq = Sequence.REQUEST;

		FadeManager.SetBlack();

		BGMManager.Play(BGMManager.RequestID.BGM_010);
	}
	
	// Update is called once per frame
	void Update()
	{
		switch(m_seq){
		case Sequence.REQUEST:
			m_seq = Sequence.RES_WAIT;
			break;
		case Sequence.RES_WAIT:
			if(m_op_movie.m_end_flag == true){
				m_seq = Sequence.REQ;
			}
			break;
		case Sequence.REQ:
			IndicatorView.Start();
			// The state changes before the request is sent, so the request goes out only once;
			// REQ_WAIT stays idle until the delegate sets the next state.
			m_seq = Sequence.REQ_WAIT;
			ServerWebAccessMain.Wakeup();
			{
				int worldid = ServerComWork.UserPrefs.GetWorldID();
				string kcid = ServerComWork.UserPrefs.GetKCID();
				string pass = ServerComWork.UserPrefs.GetPassword();
				MLTable.Language lang = ServerComWork.UserPrefs.GetLanguage();
				ServerWebRequest webreq = StartSequenceReq.callDelegate_OPENING_ACT_PLAY(worldid, kcid, pass, lang, true, new ServerWebRequest.ResponseDelegate(Delegate_OPENING_ACT_PLAY), new ServerWebRequest.ErrorDelegate(StartSequenceReq.errDelegate));
				ServerWebAccessMain.Request(webreq);
			}
			break;
		case Sequence.REQ_WAIT:
			break;
		case Sequence.NEXT:
			AppGlobal.m_is_tutrial_king_mode = true;
			CNetworkPrefetch.instance.Prefetch("City");
			SceneTransitionScript.LoadLevel ("City");
			m_seq = Sequence.END;
			break;
		case Sequence.ERROR:
			// Stays in ERROR until the error dialog closes with OK, then goes back to the title
			// scene.
			if(ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK){
				SceneManager.LoadLevel ("title");
			}
			break;
		case Sequence.END:
			break;
		}
	}
	
	/// <summary>
	/// Forces NEXT from any state and blacks the screen out.
	/// </summary>
	public void OKButton_cb()
	{
		m_seq = Sequence.NEXT;
		FadeManager.BlackOut();
	}

	public void CancelButton_cb()
	{
	}

	public void DebugSkipButton()
	{
		// 次の画面に遷移
		SceneManager.LoadLevel ("OpeningRing");
	}


	//----------------------------------------------
	// リクエストの処理
	//----------------------------------------------
	private CIResponse Delegate_OPENING_ACT_PLAY(ServerWebRequest req)
	{
		m_StSeqResp_OPENING_ACT_PLAY = new StSeqResponse_OPENING_ACT_PLAY();
		StartSequenceReq.Parse_OPENING_ACT_PLAY(req.stReturn, m_StSeqResp_OPENING_ACT_PLAY);
		// A non-zero res_code means failure; the indicator is stopped in both branches.
		if(m_StSeqResp_OPENING_ACT_PLAY.res_code != 0){
			m_seq = Sequence.ERROR;
				  }
		else {
      m_seq = Sequence.NEXT;
		}
		IndicatorView.Stop();

		return m_StSeqResp_OPENING_ACT_PLAY;
	}


}
