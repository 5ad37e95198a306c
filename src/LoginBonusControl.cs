/*
 * Runs the login-bonus screen as a state machine stepped once per frame by Update. REQUEST sends
 * one server request, and its callback Delegate_LOGIN_BONUS parses the reply. If the reply marks a
 * completion or a bonus, the callback builds the stamp grid with InitCellSprites and moves to
 * FADE_IN; otherwise it goes straight to END. ENSHUTU shrinks and fades in a copy of today's cell
 * over the grid, spawns a colour effect, then opens the complete or bonus window. The OK
 * callbacks, also bound to the back key, lead through NEXT_WAIT and NEXT to END, which loads the
 * first scene.
 */
using UnityEngine;
using System;

/// <summary>
/// ログインボーナスコントロール
/// </summary>
public class LoginBonusControl : MonoBehaviour
{
	/// <summary>
	/// Update handles each state; RES_WAIT and INPUT_WAIT do nothing per frame and are left only
	/// when the response callback or an OK callback changes m_seq.
	/// </summary>
	public enum Sequence{
		REQUEST,
		RES_WAIT,
		FADE_IN,
		ENSHUTU,
		INPUT_WAIT,
		RES_WAIT_AGREE,
		NEXT_WAIT,
		NEXT,
		ERROR,
		SKIP,
		END,
		MAX,
	};
	/// <summary>
	/// Countdown in seconds for NEXT_WAIT and then NEXT: the OK callbacks set it to 2.0 or 0.2, and
	/// it is reset to 0.2 when NEXT_WAIT ends.
	/// </summary>
	public float m_nextTime = 0.0f;
	public Sequence m_seq = Sequence.REQUEST;
	public enum CELL_ICON_TYPE
	{
		BLACK = 0,		// 黒
	};
	/// <summary>
	/// Length in seconds of the shrink phase; ENSHUTU counts it down, and InitCellSprites divides
	/// by it to get the scale and alpha speeds.
	/// </summary>
	public float m_timer = 1.0f;
	public float m_wait_timer = 0.5f;
	/// <summary>
	/// Doubles as the current scale of the highlight cell: ENSHUTU lowers it each frame and clamps
	/// it at 1.0.
	/// </summary>
	public float m_start_scale = 5.0f;
	/// <summary>
	/// Doubles as the current alpha. A negative start keeps the cell invisible (clamped to 0) for a
	/// while: with -1 and m_timer 1, the speed is 2 per second, so alpha reaches 0 after 0.5 s and
	/// 1 after 1 s.
	/// </summary>
	public float m_start_alpha = -1.0f;
	/// <summary>
	/// Used as an index into m_eff_prefab, so the order of the prefab array must match this enum.
	/// </summary>
	public enum EFF_TYPE
	{
		BLUE, 		// 青
		GREEN,		// 緑
		YELLOW,		// 黄
	};

	/// <summary>
	/// Set only by Delegate_LOGIN_BONUS; InitCellSprites and ENSHUTU read it, so neither may run
	/// before the response arrives.
	/// </summary>
	protected StSeqResponse_LOGIN_BONUS	m_StSeqResp_LOGIN_BONUS;

	public GameObject		m_BonusWindow;
	public GameObject		m_CompleteWindow;
	public ReportTextAreaSystemScript m_BonusText;
	public ReportTextAreaSystemScript m_CompleteText;

	public 	GameObject		m_cell_prefab;
	/// <summary>
	/// Grid of cell objects built by InitCellSprites and indexed as y*BONUS_CELL_X+x.
	/// </summary>
	public 	GameObject[]	m_cell_icon;
	/// <summary>
	/// Initial shrink speed per second; ENSHUTU adds 0.4 per second each frame, so the shrink
	/// speeds up over time.
	/// </summary>
	public  float			m_scale_speed;
	public 	GameObject		m_enshutu_cell;
	public  float			m_alpha_speed;
	public  float			m_alpha;
	public 	GameObject[]	m_eff_prefab;
	/// <summary>
	/// Holds the spawned effect; the null check in ENSHUTU makes sure only one is created.
	/// </summary>
	public 	GameObject		m_eff;
	public	EFF_TYPE		m_eff_type;

	/// <summary>
	/// Separator used to split the server messages into the lines given to the text areas.
	/// </summary>
	private string kaigyo = "<BR>";

	/// <summary>
	/// 開始
	/// </summary>
	void Start()
	{
		m_seq = Sequence.REQUEST;
		// The screen starts black and is faded in only at FADE_IN, once the data has arrived.
		FadeManager.SetBlack();
		BGMManager.Play(BGMManager.RequestID.BGM_010);
	}
	/// <summary>
	/// Lays the cells out in rows of BONUS_CELL_X, 130 units apart in x and 120 in y, starting at
	/// (-320, 130). For example, with BONUS_CELL_X of 5, i = 7 gives x = 2 and y = 1, which puts
	/// the cell at (-60, 10).
	/// </summary>
	private void InitCellSprites(){
		m_cell_icon = new GameObject[StSeq_LOGIN_BONUS.BONUS_CELL_MAX];
		for(int i=0; i < StSeq_LOGIN_BONUS.BONUS_CELL_MAX; i++)
		{
			// i - x is a multiple of BONUS_CELL_X, so the division that gives the row is exact.
			int x = i % StSeq_LOGIN_BONUS.BONUS_CELL_X;
			int y = (i - x) / StSeq_LOGIN_BONUS.BONUS_CELL_X;
			m_cell_icon[i] = Instantiate(m_cell_prefab) as GameObject;
			m_cell_icon[i].transform.parent = gameObject.transform;
			m_cell_icon[i].transform.position = new Vector3(-320.0f+130.0f*x, 130.0f-120.0f*y, m_cell_icon[i].transform.position.z);
			PackedSprite packed = m_cell_icon[i].GetComponent<PackedSprite>();
			// Every cell first shows the base look, paused so it does not animate; the loop below
			// switches to frames 1–5 according to bg_color.
			packed.PlayAnim(0, 0);
			packed.PauseAnim();
		}
		// The highlight copy is only parented and positioned when some cell's day equals
		// day_of_stamp.
		m_enshutu_cell = Instantiate(m_cell_prefab) as GameObject;

		for(int i=0; i < StSeq_LOGIN_BONUS.BONUS_CELL_MAX; i++)
		{
			// Each data cell carries its own x and y, so the order of the cell list does not need
			// to match the grid order.
			if(m_StSeqResp_LOGIN_BONUS.m_data.cell[i].flag == true){
				int x = m_StSeqResp_LOGIN_BONUS.m_data.cell[i].x;
				int y = m_StSeqResp_LOGIN_BONUS.m_data.cell[i].y;
				int idx = y*StSeq_LOGIN_BONUS.BONUS_CELL_X+x;
				// Days up to today show their stamped frame. Later days keep their colour frame,
				// except black ones, which are hidden.
				if(m_StSeqResp_LOGIN_BONUS.m_data.cell[i].day <= m_StSeqResp_LOGIN_BONUS.m_data.day_of_stamp){
					PackedSprite packed = m_cell_icon[idx].GetComponent<PackedSprite>();
					switch(m_StSeqResp_LOGIN_BONUS.m_data.cell[i].bg_color){
					case (int)CELL_ICON_TYPE.BLACK:
						packed.PlayAnim(0, 1);
						break;
					case 1:	// ぐりん
						packed.PlayAnim(0, 2);
						break;
					case 2: // あお
						packed.PlayAnim(0, 3);
						break;
					case 3: // き
						packed.PlayAnim(0, 4);
						break;
					case 4: // むらさき
						packed.PlayAnim(0, 5);
						break;
					}
					packed.PauseAnim();
					// For today's cell, the copy gets the same frame and is placed 1 unit nearer
					// in z so it draws over the grid cell. The effect colour follows bg_color: 0
					// and 2 give blue, 1 gives green, 3 and 4 give yellow, and any other value
					// keeps blue.
					if(m_StSeqResp_LOGIN_BONUS.m_data.cell[i].day == m_StSeqResp_LOGIN_BONUS.m_data.day_of_stamp){
						PackedSprite enshutu_packed = m_enshutu_cell.GetComponent<PackedSprite>();
						m_eff_type = EFF_TYPE.BLUE;
						switch(m_StSeqResp_LOGIN_BONUS.m_data.cell[i].bg_color){
						case (int)CELL_ICON_TYPE.BLACK:
							enshutu_packed.PlayAnim(0, 1);
							m_eff_type = EFF_TYPE.BLUE;
							break;
						case 1:	// ぐりん
							enshutu_packed.PlayAnim(0, 2);
							m_eff_type = EFF_TYPE.GREEN;
							break;
						case 2: // あお
							enshutu_packed.PlayAnim(0, 3);
							m_eff_type = EFF_TYPE.BLUE;
							break;
						case 3: // き
							enshutu_packed.PlayAnim(0, 4);
							m_eff_type = EFF_TYPE.YELLOW;
							break;
						case 4: // むらさき
							enshutu_packed.PlayAnim(0, 5);
							m_eff_type = EFF_TYPE.YELLOW;
							break;
						}
						enshutu_packed.PauseAnim();
						// Only the displayed alpha is clamped; the speed below uses the unclamped
						// start, which keeps the invisible lead-in.
						float start_alpha = m_start_alpha;
						if(start_alpha <= 0.0f){
							start_alpha = 0.0f;
						}
						enshutu_packed.Color = new Color(1.0f,1.0f,1.0f,start_alpha);
						m_alpha_speed = (1.0f - m_start_alpha) / m_timer;
						m_enshutu_cell.transform.parent = gameObject.transform;
						m_enshutu_cell.transform.position = new Vector3(-320.0f+130.0f*x, 130.0f-120.0f*y, m_enshutu_cell.transform.position.z-1.0f);
						// With m_start_scale 5 and m_timer 1, the initial speed is 4 per second.
						m_scale_speed = (m_start_scale-1.0f) / m_timer;
						m_enshutu_cell.transform.localScale = new Vector3(m_start_scale,m_start_scale,m_start_scale);
					}
				}else{
					PackedSprite packed = m_cell_icon[idx].GetComponent<PackedSprite>();
					switch(m_StSeqResp_LOGIN_BONUS.m_data.cell[i].bg_color){
					case (int)CELL_ICON_TYPE.BLACK:
						AppUtil.ForceSetActiveRecursively(m_cell_icon[idx], false);
						break;
					case 1:	// ぐりん
						packed.PlayAnim(0, 2);
						break;
					case 2: // あお
						packed.PlayAnim(0, 3);
						break;
					case 3: // き
						packed.PlayAnim(0, 4);
						break;
					case 4: // むらさき
						packed.PlayAnim(0, 5);
						break;
					}
					packed.PauseAnim();
				}
			}
		}
		// Both windows stay hidden and the back key stays unbound while the animation plays.
		AppUtil.ForceSetActiveRecursively(m_BonusWindow, false);
		AppUtil.ForceSetActiveRecursively(m_CompleteWindow, false);
		BackKeyChangeDelegate(null);
	}
	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		switch(m_seq)
		{
		case Sequence.REQUEST:
			IndicatorView.Start();
			// The state moves on before the request is sent, so the next frame cannot send it
			// again.
			m_seq = Sequence.RES_WAIT;
			{
				ServerWebAccessMain.Wakeup();
				ServerWebRequest req = StartSequenceReq.callDelegate_LOGIN_BONUS(true, new ServerWebRequest.ResponseDelegate(this.Delegate_LOGIN_BONUS), new ServerWebRequest.ErrorDelegate(StartSequenceReq.errDelegate));
				ServerWebAccessMain.Request(req);
			}
			break;
		case Sequence.RES_WAIT:
			break;
		case Sequence.FADE_IN:
			FadeManager.BlackIn();
			m_seq = Sequence.ENSHUTU;
			break;
		case Sequence.ENSHUTU:
			// The shrink phase runs until either the timer or the scale reaches its limit.
			if(m_timer > 0.0f && m_start_scale > 1.0f){
				m_timer -= Time.deltaTime;
				m_scale_speed += Time.deltaTime*0.4f;
				m_start_scale -= Time.deltaTime*m_scale_speed;
				if(m_start_scale < 1.0f){
					m_start_scale = 1.0f;
				}
				m_enshutu_cell.transform.localScale = new Vector3(m_start_scale,m_start_scale,m_start_scale);
				PackedSprite packed = m_enshutu_cell.GetComponent<PackedSprite>();
				m_start_alpha += (m_alpha_speed*Time.deltaTime);
				float alpha = m_start_alpha;
				if(alpha < 0.0f){
					alpha = 0.0f;
				}
				packed.Color = new Color(1.0f,1.0f,1.0f,alpha);
			}else if(m_wait_timer > 0.0f){
				m_enshutu_cell.transform.localScale = Vector3.one;
				m_wait_timer -= Time.deltaTime;
				PackedSprite packed = m_enshutu_cell.GetComponent<PackedSprite>();
				m_start_alpha += (m_alpha_speed*Time.deltaTime);
				float alpha = m_start_alpha;
				if(alpha < 0.0f){
					alpha = 0.0f;
				}
				packed.Color = new Color(1.0f,1.0f,1.0f,alpha);
				if(m_eff == null){
					m_eff = Instantiate(m_eff_prefab[(int)m_eff_type]) as GameObject;
					if(m_eff != null){
						m_eff.transform.position = new Vector3(m_enshutu_cell.transform.position.x, m_enshutu_cell.transform.position.y, m_eff.transform.position.z);
					}
				}
			}else{

				// Runs for a single frame. A completion window takes priority over the bonus
				// window; when both apply, OKButtonComplete_cb shows the bonus window afterwards.
				PackedSprite packed = m_enshutu_cell.GetComponent<PackedSprite>();
				packed.Color = Color.white;
				m_enshutu_cell.transform.localScale = Vector3.one;
				if(m_StSeqResp_LOGIN_BONUS.m_data.is_complete == 1){
					AppUtil.ForceSetActiveRecursively(m_CompleteWindow, true);
					GenericWindow window = m_CompleteWindow.GetComponentInChildren<GenericWindow>();
					if(window!=null)
					{
						window.SetButton();
					}

					// StringSplitOptions.None keeps empty lines; a message without the separator
					// becomes a single line.
					string[] texts = m_StSeqResp_LOGIN_BONUS.m_data.complete_msg.Split(new string[]{kaigyo}, System.StringSplitOptions.None);
					if(texts.Length > 0)
					{
						m_CompleteText.Texts = texts;
					}
					AppUtil.ForceSetActiveRecursively(m_BonusWindow, false);
					BackKeyChangeDelegate(OKButtonComplete_cb);
				}
				else if(m_StSeqResp_LOGIN_BONUS.m_data.is_get_bonus == 1){
					AppUtil.ForceSetActiveRecursively(m_BonusWindow, true);
					GenericWindow window = m_BonusWindow.GetComponentInChildren<GenericWindow>();
					if(window!=null)
					{
						window.SetButton();
					}
					string[] texts = m_StSeqResp_LOGIN_BONUS.m_data.bonus_msg.Split(new string[]{kaigyo}, System.StringSplitOptions.None);
					if(texts.Length > 0)
					{
						m_BonusText.Texts = texts;
					}
					AppUtil.ForceSetActiveRecursively(m_CompleteWindow, false);
					AppUtil.ForceSetActiveRecursively(m_CompleteText.gameObject, false);
					BackKeyChangeDelegate(OKButtonBonus_cb);
				}
				m_seq = Sequence.INPUT_WAIT;
			}
			break;
		case Sequence.INPUT_WAIT:
			break;
		case Sequence.NEXT_WAIT:
			// When the countdown ends, the black fade-out starts and NEXT waits another 0.2 s
			// before END.
			m_nextTime -= Time.deltaTime;
			if(m_nextTime < 0.0f){
				m_seq = Sequence.NEXT;
				m_nextTime = 0.2f;
				FadeManager.BlackOut();
			}
			break;
		case Sequence.NEXT:
			m_nextTime -= Time.deltaTime;
			if(m_nextTime < 0.0f){
				m_seq = Sequence.END;
			}
			break;
		case Sequence.ERROR:
			// The title scene loads only once the error dialog has been closed with OK.
			if(ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK){
				SceneManager.LoadLevel("title");
			}
			break;
		case Sequence.END:
			SceneTransitionScript.LoadLevel(AppGlobal.firstScene);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Ignored outside INPUT_WAIT, so a repeated tap or back-key press cannot restart the wait. It
	/// waits 2 s before the fade.
	/// </summary>
	public void OKButtonBonus_cb() {
		if(m_seq == Sequence.INPUT_WAIT)
		{
			m_nextTime = 2.0f;
			m_seq = Sequence.NEXT_WAIT;
			AppUtil.ForceSetActiveRecursively(m_BonusWindow, false);
			AppUtil.ForceSetActiveRecursively(m_BonusText.gameObject, false);
			BackKeyChangeDelegate(null);
		}
	}

	/// <summary>
	/// If a bonus was also granted, the state stays in INPUT_WAIT, the bonus window replaces the
	/// completion window, and the back key moves to the bonus handler; otherwise the screen leaves
	/// after 0.2 s.
	/// </summary>
	public void OKButtonComplete_cb() {
		if(m_seq == Sequence.INPUT_WAIT)
		{
			if(m_StSeqResp_LOGIN_BONUS.m_data.is_get_bonus == 1){
				AppUtil.ForceSetActiveRecursively(m_BonusWindow, true);
				GenericWindow window = m_BonusWindow.GetComponentInChildren<GenericWindow>();
				if(window!=null)
				{
					window.SetButton();
				}
				string[] texts = m_StSeqResp_LOGIN_BONUS.m_data.bonus_msg.Split(new string[]{kaigyo}, System.StringSplitOptions.None);
				if(texts.Length > 0)
				{
					m_BonusText.Texts = texts;
				}
				BackKeyChangeDelegate(OKButtonBonus_cb);
			}else{
				m_nextTime = 0.2f;
				m_seq = Sequence.NEXT_WAIT;
				BackKeyChangeDelegate(null);
			}
			AppUtil.ForceSetActiveRecursively(m_CompleteWindow, false);
			AppUtil.ForceSetActiveRecursively(m_CompleteText.gameObject, false);
		}
	}

	/// <summary>
	/// Builds the grid before switching to FADE_IN, so the cells exist when the screen fades in.
	/// The indicator is stopped on both success and error.
	/// </summary>
	private CIResponse Delegate_LOGIN_BONUS(ServerWebRequest req){
		m_StSeqResp_LOGIN_BONUS = new StSeqResponse_LOGIN_BONUS();
		StartSequenceReq.Parse_LOGIN_BONUS(req.stReturn, m_StSeqResp_LOGIN_BONUS);
		if(m_StSeqResp_LOGIN_BONUS.res_code != 0){
			m_seq = Sequence.ERROR;
		}
		else{
			if(m_StSeqResp_LOGIN_BONUS.m_data.is_complete == 1){
				InitCellSprites();
				m_seq = Sequence.FADE_IN;
			}
			else
			if(m_StSeqResp_LOGIN_BONUS.m_data.is_get_bonus == 1)
			{
				InitCellSprites();
				m_seq = Sequence.FADE_IN;
			}else{
				m_seq = Sequence.END;
			}
		}
		IndicatorView.Stop();
		return m_StSeqResp_LOGIN_BONUS;
	}
	protected System.Action delegateBackKey = null;

	/// <summary>
	/// Keeps at most one back-key handler registered by removing the previous one first; passing
	/// null only unregisters.
	/// </summary>
	private void BackKeyChangeDelegate(Action _set_action)
	{
		if(delegateBackKey != null)
		{
			QuitManager.UnregisterBackDelegate(delegateBackKey);
		}

		delegateBackKey = _set_action;

		if(delegateBackKey != null)
		{
			QuitManager.RegisterBackDelegate(delegateBackKey);
		}
	}
}
