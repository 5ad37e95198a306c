/*
 * Plays a timed sequence of full-screen message pages and then loads the "logo" scene. Start
 * blacks out the screen, starts the music and instantiates one background object. Update then runs
 * a state machine through fade-in, a fixed wait and a short fade-out for each page until the last
 * page is done. SkipButton only shortens the current wait.
 */
using UnityEngine;

public class TgsThankYouControl : MonoBehaviour
{
	// シーケンス定義
	protected enum Sequence
	{
		FADE_IN = 0,	// フェードイン
		MSG_WAIT,	// メッセージウェイト
		FADE_OUT,	// フェードアウト
		NEXT,	// 次へ
		SKIP,
		END,	// シーケンス終了
		MAX	// 数
	}

	/// <summary>
	/// Countdown in seconds for the current state: WAIT_TIME while a page is shown, then 0.2 during
	/// the fade-out.
	/// </summary>
	public float m_nextTime = 0.0f;	// 処理する時間(ここで設定した時間になったら処理を実行する)

	private Sequence m_seq = Sequence.FADE_IN;

	public float WAIT_TIME = 8.0f;
	public float SKIP_OK_TIME = 1.0f;
	public float m_skip_ok_timer = 0.0f;

	public GameObject[] m_msg_obj;

	public enum PAGE_TYPE
	{
		SCREEN_FADE = 0,
		MOJI_FADE,
	};

	static PAGE_TYPE[] s_msg_page_type = new PAGE_TYPE[]{ 
		PAGE_TYPE.SCREEN_FADE,
		PAGE_TYPE.SCREEN_FADE,
	};

	static int[] s_msg_bg_no = new int[]{ 
		(int)0,
		(int)1,
	};

	public GameObject[] m_bg;

	int TEXT_PAGE_MAX = 1;

	public int m_page_no = 0;	// 表示しているページナンバー

	public PAGE_TYPE m_next_page_type;

	// 初期化
	void Start()
	{
		m_seq = Sequence.FADE_IN;

		FadeManager.SetBlack();

		BGMManager.Play(BGMManager.RequestID.BGM_010);

		GameObject prefab_ = ResourceManager.Load("Tgs/TgsThankYouBG") as GameObject;
		GameObject go_ = GameObject.Instantiate( prefab_) as GameObject;
		// 説明文ページ用
		m_bg = new GameObject[TEXT_PAGE_MAX];
		m_bg[0] = go_;
	}
			
	// 更新
	void Update()
	{
		switch(m_seq)
		{
		// フェードイン
		case Sequence.FADE_IN:
			// The fade type checked here was stored while the previous page was set up, so the
			// first page uses this field's initial value.
			if( m_next_page_type == PAGE_TYPE.SCREEN_FADE ){
				FadeManager.BlackIn();
			}
			m_next_page_type = s_msg_page_type[m_page_no];
			m_seq = Sequence.MSG_WAIT;
			m_nextTime = WAIT_TIME;
			m_skip_ok_timer = 0;
			for (int i = 0; i < m_bg.Length; i++) {
				m_bg[i].SetActive (false);
			}
			for (int i = 0; i < TEXT_PAGE_MAX; i++) {
				if (m_page_no == i) {
					m_bg[ s_msg_bg_no[i] ].SetActive (true);
				}
			}
			break;
		// メッセージウェイト
		case Sequence.MSG_WAIT:
			m_nextTime -= Time.deltaTime;
			m_skip_ok_timer += Time.deltaTime;
			if (m_nextTime < 0.0f) {
				if( m_next_page_type == PAGE_TYPE.SCREEN_FADE ){
					FadeManager.BlackOut();
				}
				m_seq = Sequence.FADE_OUT;
				m_nextTime = 0.2f;
			}
			break;
		// フェードアウト
		case Sequence.FADE_OUT:
			m_skip_ok_timer = 0;
			m_nextTime -= Time.deltaTime;
			if( m_nextTime < 0.0f ){
				if(m_page_no == TEXT_PAGE_MAX-1){
					m_seq = Sequence.NEXT;
				}else{
					m_page_no ++;
					m_seq = Sequence.FADE_IN;
				}
			}
			break;
		// 次へ
		case Sequence.NEXT:
			m_seq = Sequence.END;
			SceneManager.LoadLevel("logo");
			break;
		// シーケンス終了
		case Sequence.END:
			break;
		}
	}

	// スキップ
	public void SkipButton()
	{
		// Setting the timer to 0 is enough, because the next MSG_WAIT frame subtracts deltaTime
		// and the < 0 test ends the wait. FADE_OUT holds the skip timer at 0, so presses during a
		// fade are ignored, as are presses in the first SKIP_OK_TIME seconds of a page.
		if (m_skip_ok_timer >= SKIP_OK_TIME) {
			m_nextTime = 0;	// スキップ
		}
	}
}
