/*
 * Shows five manual background pages in turn, then loads City. Start blacks out the screen, plays
 * BGM and creates one prefab per page. Update cycles each page through FADE_IN, MSG_WAIT for
 * WAIT_TIME seconds and FADE_OUT for 0.2 s, activating only the background at
 * s_msg_bg_no[m_page_no]. SkipButton ends the current wait once m_skip_ok_timer reaches
 * SKIP_OK_TIME.
 */
using UnityEngine;

public class TgsGameManualControl : MonoBehaviour
{

	public float					WAIT_TIME = 8.0f;

	public enum PAGE_TYPE
	{
		SCREEN_FADE = 0,
		MOJI_FADE,
	}

	protected enum Sequence
	{
		FADE_IN = 0,
		MSG_WAIT,
		FADE_OUT,
		NEXT,
		SKIP,
		END,
		MAX,
	}
	
	private Sequence			m_seq;
	public float				m_nextTime;
	public float				m_skip_ok_timer;
	public float				SKIP_OK_TIME = 1.0f;
	public GameObject[]			m_bg;

	private int					TEXT_PAGE_MAX = 5;

	/// <summary>
	/// Both tables are indexed by page number and need TEXT_PAGE_MAX entries; every page here uses
	/// a screen fade.
	/// </summary>
	private static PAGE_TYPE[]	s_msg_page_type = new PAGE_TYPE[] { PAGE_TYPE.SCREEN_FADE, PAGE_TYPE.SCREEN_FADE, PAGE_TYPE.SCREEN_FADE, PAGE_TYPE.SCREEN_FADE, PAGE_TYPE.SCREEN_FADE };
	private static int[]		s_msg_bg_no = new int[] { 0, 1, 2, 3, 4 };

	public int					m_page_no;
	public PAGE_TYPE			m_next_page_type;

	// Use this for initialization
	void Start()
	{
		m_seq = Sequence.FADE_IN;
		FadeManager.SetBlack();

		BGMManager.Play(BGMManager.RequestID.BGM_010);

		m_bg = new GameObject[TEXT_PAGE_MAX];
		string[] path = new string[]{
			"Tgs/TgsGameManualBG_1",
			"Tgs/TgsGameManualBG_2",
			"Tgs/TgsGameManualBG_3",
			"Tgs/TgsGameManualBG_4",
			"Tgs/TgsGameManualBG_5",
		};
		for(int i = 0; i < TEXT_PAGE_MAX; i++){
			GameObject pfb = ResourceManager.Load(path[i]) as GameObject;
			m_bg[i] = GameObject.Instantiate(pfb) as GameObject;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		switch(m_seq){
		case Sequence.FADE_IN:
			// m_next_page_type starts at its default SCREEN_FADE (0), so the first page also fades
			// in from black.
			if(m_next_page_type == PAGE_TYPE.SCREEN_FADE){
				FadeManager.BlackIn();
			}
			m_next_page_type = s_msg_page_type[m_page_no];
			m_seq = Sequence.MSG_WAIT;
			m_nextTime = WAIT_TIME;
			m_skip_ok_timer = 0.0f;
			for(int i = 0; i < m_bg.Length; i++){
				m_bg[i].SetActive(false);
			}
			for(int i = 0; i < TEXT_PAGE_MAX; i++){
				// メッセージ表示
				if(m_page_no == i){
					m_bg[s_msg_bg_no[i]].SetActive(true);
				}
			}
			break;
		case Sequence.MSG_WAIT:
			m_nextTime -= Time.deltaTime;
			m_skip_ok_timer += Time.deltaTime;
			if(m_nextTime < 0.0f){
				if(m_next_page_type == PAGE_TYPE.SCREEN_FADE){
					FadeManager.BlackOut();
				}
				// Runs at the end of every page's wait, so City is prefetched once per page.
				CNetworkPrefetch.instance.Prefetch("City");
				m_seq = Sequence.FADE_OUT;
				m_nextTime = 0.2f;
			}
			break;
		case Sequence.FADE_OUT:
			m_skip_ok_timer = 0.0f;
			m_nextTime -= Time.deltaTime;
			// 次の準備
			if(m_nextTime < 0.0f){
				// After the fifth page (index 4) the sequence goes to NEXT instead of FADE_IN.
				if(m_page_no == (TEXT_PAGE_MAX - 1)){
					m_seq = Sequence.NEXT;
				} else {
					{
						// 次の準備
						m_page_no++;
						m_seq = Sequence.FADE_IN;
					}
				}
			}
			break;
		case Sequence.NEXT:
			m_seq = Sequence.END;
			SceneTransitionScript.LoadLevel ("City");
			break;
		case Sequence.END:
			break;
		}
	}

	public void SkipButton()
	{
		if(m_skip_ok_timer >= SKIP_OK_TIME){
			// Zeroing the countdown lets the next frame push it below zero; with the default of
			// 1.0, a skip is accepted one second into a page.
			m_nextTime = 0.0f;
		}
	}
}
