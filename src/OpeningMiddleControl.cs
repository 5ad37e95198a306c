/*
 * Runs the same sequence as the end control. Once the movie controller reports its end flag, it
 * turns on tutorial mode, sets the act tower to TOWER_0_LV1, and loads ActStgBase. OKButton_cb
 * forces that step with a black fade, and the debug skip button jumps to OpeningRing instead.
 */
using UnityEngine;
using System.Xml.Serialization;

public class OpeningMiddleControl : MonoBehaviour {
	protected enum Sequence {
		REQUEST = 0,
		RES_WAIT,
		FADE_IN,
		MSG_WAIT,
		FADE_OUT,
		REQ,
		REQ_WAIT,
		NEXT,
		ERROR,
		SKIP,
		END,
		MAX
	}

	Sequence m_seq;

	public OpeningMovieControl m_op_movie;

	public GameObject m_DebugSkipButton;
	bool m_skip;

	// Use this for initialization
	void Start () {
		m_seq = Sequence.REQUEST;

		FadeManager.SetBlack();

		BGMManager.Play( BGMManager.RequestID.BGM_010 );
	}
	
	// Update is called once per frame
	void Update () {
		switch (m_seq) {
		case Sequence.REQUEST:
		{
			m_seq = Sequence.RES_WAIT;
		}
			break;
		case Sequence.RES_WAIT:
		{
			if (m_op_movie.m_end_flag) {
				m_seq = Sequence.NEXT;
			}
		}
			break;
		case Sequence.NEXT:
			AppGlobal.m_is_tutrial_king_mode = true;	// Tutorial Stage Flg Set
		{
			// The tower id goes into the shared act load params before LoadLevel is called.
			ActDef.act_load_param.tower_id = ACT_TOWER.TOWER_0_LV1;

			SceneManager.LoadLevel("ActStgBase");
			m_seq = Sequence.END;
		}
			break;
		case Sequence.ERROR:
			if (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK) {
				SceneManager.LoadLevel("title");
			}
			break;
		case Sequence.END:
			break;
		}
	}

	public void OKButton_cb()
	{
		m_seq = Sequence.NEXT;
		// fade out
		FadeManager.BlackOut();
	}
	
	public void CancelButton_cb()
	{
	}

	// For DEBUG
	public void DebugSkipButton()
	{
		SceneManager.LoadLevel("OpeningRing");
	}
}
