/*
 * Plays an opening made of the pages in op_scene, one page at a time, through a state machine
 * advanced each frame in Update. CoStart runs one frame after Start. It gives each page's message
 * object an offset shadow copy, then sets m_load_flag so Update can leave REQUEST. Each page then
 * passes through FADE_IN, MSG_WAIT and FADE_OUT, fading either the whole screen or just the text,
 * and can spawn a movie prefab. After the final page, END raises m_end_flag, which
 * OpeningStartControl polls; SkipButton cuts the current wait short and jumps past the following
 * skip_ok pages.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class OpeningMovieControl : MonoBehaviour
{
	/// <summary>
	/// Update has cases only for REQUEST, FADE_IN, MSG_WAIT, FADE_OUT and END; no case handles the
	/// other values.
	/// </summary>
	protected enum Sequence
	{
		REQUEST = 0,
		FADE_IN,
		MSG_WAIT,
		FADE_OUT,
		REQ,
		REQ_WAIT,
		NEXT,
		ERROR,
		SKIP,
		END,
		MAX,
	}





    /// <summary>
    /// Set from the page's time at FADE_IN and to 0.2 at the start of FADE_OUT; a phase ends once
    /// this drops below zero.
    /// </summary>
    public float m_nextTime;		// ページ間のウエイト時間

	private Sequence				m_seq;
	private float					SKIP_OK_TIME;
	/// <summary>
	/// Counts seconds in MSG_WAIT and is reset at FADE_IN and on every FADE_OUT frame, so a skip
	/// only counts time while a message is shown.
	/// </summary>
	public	float					m_skip_ok_timer;
	/// <summary>
	/// Copied from the page's tap_next; when true the page waits for a tap and SkipButton does
	/// nothing.
	/// </summary>
	public	bool					m_tap_next;
	public	int						m_text_no;
	/// <summary>
	/// Alpha shared by the current text and its shadow; it moves by Time.deltaTime, so a full fade
	/// takes about one second.
	/// </summary>
	public	float					m_alpha;
	/// <summary>
	/// Holds the current page's type during MSG_WAIT, then the finished page's type when the next
	/// FADE_IN reads it.
	/// </summary>
	public PAGE_TYPE				m_next_page_type;

	/// <summary>
	/// World-space offset that CoStart adds to each shadow copy's position.
	/// </summary>
	public float					SHADOW_SFT_X = 2.0f;
	public float					SHADOW_SFT_Y = -2.0f;


	private UnityEngine.GameObject	m_MovieObj;

	//-----------------
	public OpMovieScene[]			op_scene;
	
	private	bool 					m_skip;
	public	bool 					m_end_flag;

	private bool					m_load_flag;
	/// <summary>
	/// Set when a timed page ends in a screen blackout, so the next FADE_IN calls BlackIn even if
	/// the finished page faded only its text.
	/// </summary>
	private bool					m_blacked_out;



	//-----------------------------------
	private System.Collections.IEnumerator CoStart()
	{
		yield return null;

		for(int i=0;i<op_scene.Length;i++){
			if(op_scene[i].msg_obj != null){
				// The copy becomes the black drop shadow; it stays hidden until its page's FADE_IN
				// activates it.
				op_scene[i].msg_obj_shadow = Instantiate(op_scene[i].msg_obj) as GameObject;
				op_scene[i].msg_obj_shadow.SetActive(false);
				Vector3 pos_shadow = op_scene[i].msg_obj_shadow.transform.position;
				pos_shadow.x += SHADOW_SFT_X;
				pos_shadow.y += SHADOW_SFT_Y;
				op_scene[i].msg_obj_shadow.transform.position = pos_shadow;
				Vector3 pos = op_scene[i].msg_obj.transform.position;
				// Moves the original 1 unit along negative z (for example z 0 becomes -1), so it
				// sits apart in depth from its shadow.
				pos.z -= 1.0f;
				op_scene[i].msg_obj.transform.position = pos;
			}
		}

		// Update's REQUEST case waits for this flag, then stops the indicator and starts the first
		// page.
		m_load_flag = true;
	}

	//-----------------------------------
    // Use this for initialization
	void Start()
	{
		m_seq = Sequence.REQUEST;
		
		m_skip = false;
		m_end_flag = false;

		m_load_flag = false;
		StartCoroutine(CoStart());
	}
	
	//-----------------------------------
	// Update is called once per frame
	void Update()
	{
		switch(m_seq){
		case Sequence.REQUEST:
			if(m_load_flag){
				IndicatorView.Stop();
				m_seq = Sequence.FADE_IN;
			}
			break;
		case Sequence.FADE_IN:
			// After a screen blackout the whole screen fades back in; otherwise the text and
			// shadow start at alpha 0 and MSG_WAIT raises them.
			if(m_blacked_out || m_next_page_type == PAGE_TYPE.SCREEN_FADE){
				FadeManager.BlackIn();
				m_blacked_out = false;
			} else {
				m_alpha = 0.0f;
				if(op_scene[m_text_no].msg_obj != null){
					SystemText_ActiveScript sys_text_act = op_scene[m_text_no].msg_obj.GetComponent<SystemText_ActiveScript>();
					sys_text_act.SpriteColor = new Color(op_scene[m_text_no].color.r, op_scene[m_text_no].color.g, op_scene[m_text_no].color.b, m_alpha);	// フェードイン
				}
				if(op_scene[m_text_no].msg_obj_shadow != null){
					SystemText_ActiveScript sys_text_act_shadow = op_scene[m_text_no].msg_obj_shadow.GetComponent<SystemText_ActiveScript>();
					sys_text_act_shadow.SpriteColor = new Color(0, 0, 0, m_alpha);	// フェードイン
				}
			}
			m_next_page_type = op_scene[m_text_no].page_type;
			m_seq = Sequence.MSG_WAIT;
			m_nextTime = op_scene[m_text_no].time;
			m_skip_ok_timer = 0.0f;
			m_tap_next = op_scene[m_text_no].tap_next;
			// Activates only the current page's message and shadow and deactivates those of every
			// other page.
			for(int i = 0; i < op_scene.Length; i++){
				if(m_text_no == i){
					// メッセージ表示
					if(op_scene[i].msg_obj != null){
						AppUtil.ForceSetActiveRecursively(op_scene[i].msg_obj, true);
					}
					if(op_scene[i].msg_obj_shadow != null){
						AppUtil.ForceSetActiveRecursively(op_scene[i].msg_obj_shadow, true);
					}
				} else {
					if(op_scene[i].msg_obj != null){
						AppUtil.ForceSetActiveRecursively(op_scene[i].msg_obj, false);
					}
					if(op_scene[i].msg_obj_shadow != null){
						AppUtil.ForceSetActiveRecursively(op_scene[i].msg_obj_shadow, false);
					}
				}
			}
			// A non-empty movie_name spawns that prefab and keeps the instance in m_MovieObj until
			// a later page with its own movie replaces it.
			if(!op_scene[m_text_no].movie_name.Equals (string.Empty)){
				GameObject pfb = ResourceManager.Load(op_scene[m_text_no].movie_name) as GameObject;
				m_MovieObj = GameObject.Instantiate (pfb) as GameObject;
			}
			break;
		case Sequence.MSG_WAIT:
			m_nextTime -= Time.deltaTime;
			m_skip_ok_timer += Time.deltaTime;
			// Raises alpha by deltaTime and clamps it at 1; at 60 fps this takes about 60 frames.
			if(m_alpha <= 1.0f){
				m_alpha += Time.deltaTime;
				if(m_alpha > 1.0f){ m_alpha = 1.0f; }
				if(op_scene[m_text_no].msg_obj != null){
					SystemText_ActiveScript sys_text_act = op_scene[m_text_no].msg_obj.GetComponent<SystemText_ActiveScript>();
					sys_text_act.SpriteColor = new Color(op_scene[m_text_no].color.r, op_scene[m_text_no].color.g, op_scene[m_text_no].color.b, m_alpha);	// フェードイン
				}
				if(op_scene[m_text_no].msg_obj_shadow != null){
					SystemText_ActiveScript sys_text_act_shadow = op_scene[m_text_no].msg_obj_shadow.GetComponent<SystemText_ActiveScript>();
					sys_text_act_shadow.SpriteColor = new Color(0, 0, 0, m_alpha);	// フェードイン
				}
			}
			// Tap pages ignore the timer. Timed pages end when m_nextTime goes negative, and
			// SkipButton zeroes it so the next frame's subtraction does that.
			if(m_tap_next){
				if(TouchManager.IsSingleTap() || TouchManager.IsDoubleTap()){
					if(m_next_page_type == PAGE_TYPE.SCREEN_FADE){
						FadeManager.BlackOut();
					} else {
						// Text-fade pages start FADE_OUT at full opacity.
						m_alpha = 1.0f;
					}
					m_seq = Sequence.FADE_OUT;
					m_nextTime = 0.2f;
				}
			} else if(m_nextTime < 0.0f){
				// A skip always ends in a full blackout, whatever the page type, and m_blacked_out
				// makes the next FADE_IN black back in.
				if(m_skip || m_next_page_type == PAGE_TYPE.SCREEN_FADE){
					FadeManager.BlackOut();
					m_blacked_out = true;
				} else {
					m_alpha = 1.0f;
				}
				m_seq = Sequence.FADE_OUT;
				m_nextTime = 0.2f;
			}
			break;
		case Sequence.FADE_OUT:
			m_skip_ok_timer = 0.0f;
			m_nextTime -= Time.deltaTime;
			// フェードアウト
			if(m_alpha > 0.0f){
				m_alpha -= Time.deltaTime;
				if(m_alpha < 0.0f){ m_alpha = 0.0f; }
				if(op_scene[m_text_no].msg_obj != null){
					SystemText_ActiveScript sys_text_act = op_scene[m_text_no].msg_obj.GetComponent<SystemText_ActiveScript>();
						sys_text_act.SpriteColor = new Color(op_scene[m_text_no].color.r, op_scene[m_text_no].color.g, op_scene[m_text_no].color.b, m_alpha);	// フェードアウト
				  }
				if(op_scene[m_text_no].msg_obj_shadow != null){
					SystemText_ActiveScript sys_text_act_shadow = op_scene[m_text_no].msg_obj_shadow.GetComponent<SystemText_ActiveScript>();
					sys_text_act_shadow.SpriteColor = new Color(0, 0, 0, m_alpha);	// フェードアウト
				}
			}
			if(m_nextTime < 0.0f){
				// 次の準備
				if(m_text_no == (op_scene.Length-1)){
					m_seq = Sequence.END;
				} else {
					{	// 次の準備
						m_next_page_type = op_scene[m_text_no].page_type;
						m_text_no++;
						if(m_skip){	// スキップ処理
							m_skip = false;
							// On a skip, m_text_no moves past consecutive skip_ok pages and stops
							// at the first page without skip_ok or at the last index. For example,
							// with five pages and a skip on page 0 where pages 1 and 2 are skip_ok
							// and page 3 is not, it lands on 3.
							for(int i = 0; i < op_scene.Length; i++){
								if(m_text_no < (op_scene.Length - 1)){
									if(op_scene[m_text_no].skip_ok == true){
										m_text_no++;
									} else {
										break;
									}
								}
							}
							// m_text_no is at least 1 here, so this takes the type of the page
							// just before the landing page.
							if((m_text_no - 1) >= 0){
								m_next_page_type = op_scene[m_text_no - 1].page_type;
							}
							// A skip that reaches the last index ends the sequence without showing
							// that page.
							if(m_text_no >= (op_scene.Length - 1)){
								m_seq = Sequence.END;
							}
						}
					}
					// The old movie instance is destroyed only when the new page has a movie_name
					// of its own.
					if(!op_scene[m_text_no].movie_name.Equals (string.Empty)){
						Destroy (m_MovieObj);
						m_MovieObj = null;
					}
					if((m_text_no < op_scene.Length) && (m_seq != Sequence.END)){
						m_seq = Sequence.FADE_IN;
					}
				}
			}
			break;
		case Sequence.END:
			// Stays in END and raises the flag again every frame.
			m_end_flag = true;
			break;
		}
	}
	
	//-----------------------------------
	void OnDestroy()
	{
		
	}

	//-----------------------------------
	public void SkipButton()
	{
		// Accepted only once the page has been shown for SKIP_OK_TIME seconds, and only on timed
		// pages.
		if(m_skip_ok_timer >= SKIP_OK_TIME){
			if(!m_tap_next){
				m_skip = true;
				m_nextTime = 0.0f;
			}
		}
	}


	//-----------------------------------
	private System.Collections.IEnumerator ExeMovieScene(string prefab_name)
	{

		// Instantiates the named prefab, sets a child camera's depth to 1, picks the Animation
		// with the longest clip, yields frames until that animation reports isPlaying, then
		// destroys the instance.
		GameObject prefab = ResourceManager.Load(prefab_name) as GameObject;
		GameObject effectsceneroot = Instantiate(prefab) as GameObject;

		if(effectsceneroot != null)
		{

			Camera cam = effectsceneroot.GetComponentInChildren<Camera> ();
			if(cam != null){
				cam.depth = 1.0f;
			}

			Animation[] anim = effectsceneroot.GetComponentsInChildren<Animation> ();
			Animation MostLongestAnim = null;

			for(int i=0;i<anim.Length;i++){
				if(MostLongestAnim == null)
					MostLongestAnim = anim[i];
				else{
					if(MostLongestAnim.clip.length < anim[i].clip.length)
						MostLongestAnim = anim[i];
				}
			}
			while(!MostLongestAnim.isPlaying)
				yield return null;
			
			Destroy(effectsceneroot);
			effectsceneroot = null;
		}
	}

}
