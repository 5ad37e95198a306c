/*
 * Shows the ring screen, which fades in and waits in WAIT for TapRingButton. It then blacks out,
 * and after 0.2 s reaches END, where Update loads UserNameEntry.
 */
using UnityEngine;
using System.Xml.Serialization;

public class OpeningRingControl : MonoBehaviour {
	OPENING_RING_STATE	m_state;
	float				m_time;

	// Use this for initialization
	public void Start()
	{
		FadeManager.BlackIn();
		m_state = OPENING_RING_STATE.WAIT;
		m_time = 0;

		BGMManager.Play(BGMManager.RequestID.BGM_010);
	}
	
	// Update is called once per frame
	public void Update()
	{
		switch( m_state ){
		case OPENING_RING_STATE.WAIT:
			break;
		case OPENING_RING_STATE.NEXT:
			m_time+= Time.deltaTime;
			if( m_time >= 0.2f ){
				m_state = OPENING_RING_STATE.END;
			}
			break;
		case OPENING_RING_STATE.END:
			SceneManager.LoadLevel("UserNameEntry");
			break;
		}
	}
	
	public void TapRingButton()
	{
		// Taps after the first are ignored, because the state has already left WAIT.
		if( m_state == OPENING_RING_STATE.WAIT ){
			m_state = OPENING_RING_STATE.NEXT;
			m_time = 0;
			FadeManager.BlackOut();
		}
	}
}
