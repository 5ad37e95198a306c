/*
 * Plays the end of the opening. Start sets the screen black and plays BGM_010, and Update then
 * waits for the movie controller's end flag before loading the OpeningRing scene once. OKButton_cb
 * jumps to that load with a black fade. The ERROR state returns to title after the error dialog is
 * closed with OK.
 */
using UnityEngine;
using System.Xml.Serialization;

public class OpeningEndControl : MonoBehaviour {
	protected enum Sequence {
		REQUEST = 0,
		RES_WAIT,
		FADE_IN,
		MSG_WAIT,
		FADE_OUT,
		NEXT,
		ERROR,
		SKIP,
		END,
		MAX
	}

	Sequence m_seq;

	public GameObject m_DebugSkipButton;
	public OpeningMovieControl m_op_movie;

	// Use this for initialization
	void Start () {
		// for DEBUG
		AppGlobal.m_is_tutrial_king_mode = false;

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
		{
			// Switching to END first keeps the load from repeating on later frames.
			m_seq = Sequence.END;
			SceneManager.LoadLevel("OpeningRing");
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
