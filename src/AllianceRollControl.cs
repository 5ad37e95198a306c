/*
 * Plays the alliance credit roll: on the first frame it builds a scroll list from the epilogue
 * data EndingControl stored in AppGlobal, padded with blank rows and a logo, then after a one
 * second pause scrolls linearly to the last item. Update then waits until the last footer row
 * becomes active or the skip callback fires, waits three more seconds in the first case, and fades
 * out to City or ProfileHistory depending on where the epilogue sequence began.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class AllianceRollControl : MonoBehaviour {

	public SystemText_ActiveManagerScript	m_systemTextActiveManagerScript;
	public UIScrollList						m_scrollList;
	public GameObject						m_scrollItem;
	public GameObject						m_logoItem;

	protected GameObject		m_lastItem = null;
	protected int				m_itemCount = 0;

	protected enum State {
		INIT,
		START,
		PLAY,
		LAST,
		NEXT,
		END
	};
	protected State	m_state;
	protected		float							m_waitTime;
	protected		float							m_waitTime2;
	protected		bool							m_skipFlag;

	protected const float m_scrSpeed = 5.0f;

	protected static	string[]	m_headers = new string[]{
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
	};
	protected static	string[]	m_footers = new string[]{
		string.Empty,
		string.Empty,
		string.Empty,
	};
	
	/// <summary>
	/// The prefetch is requested before the black-out and the 0.2 second wait, and the same origin
	/// test then chooses the scene to load.
	/// </summary>
	protected IEnumerator goNext()
	{
		if (AppGlobal.EpilogueSeqOrigin == AppGlobal.SceneID.CITY) {
			CNetworkPrefetch.instance.Prefetch("City");
		} else {
			CNetworkPrefetch.instance.Prefetch("ProfileHistory");
		}

		FadeManager.BlackOut();
		yield return new WaitForSeconds(0.2f);

		if (AppGlobal.EpilogueSeqOrigin == AppGlobal.SceneID.CITY) {
			SceneTransitionScript.LoadLevel("City");
		} else {
			SceneTransitionScript.LoadLevel("ProfileHistory");
		}
	}
	
	/// <summary>
	/// Every row, blank or not, is a fresh scroll item with its button tinted fully transparent,
	/// and each one raises m_itemCount, which later sets the scroll target and duration.
	/// </summary>
	protected	GameObject	addName( string name )
	{
		GameObject item;
		item = (GameObject)Instantiate(m_scrollItem);

		SystemText_Active2Script  itemObj;
		itemObj = item.GetComponentInChildren<SystemText_Active2Script>();
		itemObj.m_Manager = m_systemTextActiveManagerScript;
		itemObj.m_Text = name;

		UIButton	button	= item.GetComponentInChildren<UIButton>();
		button.SetColor( new Color( 1, 1, 1, 0 ) );

		m_scrollList.AddItem(item);
		
		m_itemCount++;

		return item;
	}

	// スキップボタン
	protected void	skip_cb()
	{
		m_skipFlag = true;
	}

	void Start()
	{
		FadeManager.SetBlack();	// ブラックの遷移処理
		BGMManager.Play( BGMManager.RequestID.BGM_012 );	// ED (同盟名)

		m_state = State.INIT;
	}

	void Update()
	{
		switch ( m_state ) {
			case State.INIT:
					m_itemCount = 0;
					SIM_EpiloguePlay data = AppGlobal.EpilogueData;
					// The data is cleared after reading, so it is consumed by this one build.
					AppGlobal.EpilogueData = null;
						
					// 空名を入れる
					foreach (string h in m_headers) {
						addName(h);
					}

					addName (data.alliance_name);
					
					// 空名を入れる
					foreach (string h in m_headers) {
						addName(h);
					}


					// 空名を入れる
					addName(string.Empty);
					addName(string.Empty);
					addName(string.Empty);

					// リーダー
					addName(data.leader_name);
					addName(string.Empty);

					// 副リーダー
					addName(data.sub_leader_name);
					addName(string.Empty);
					
					// 隊員名
					foreach (string name in data.member_names) {
						addName(name);
					}
					
					addName(string.Empty);

					// ロゴを入れる
					GameObject logo;
					logo = (GameObject)Instantiate(m_logoItem);
					m_scrollList.AddItem(logo);
					m_itemCount++;
				
					// 空名を入れる
					foreach (string h in m_footers) {
						m_lastItem = addName(h);
					}

					// 待ち時間を決める
					m_waitTime  = (float)(m_itemCount + 11) * 0.5f;	// (見えているItem数 + Baseのheight) / 2
					m_waitTime2 = 1.0f;
				
					FadeManager.BlackIn( 1.0f );
					m_state = State.START;
				break;
			
			case State.START:
				m_waitTime2 -= Time.deltaTime;	// 待ち時間を差し引く
				if ( m_waitTime2 < 0.0f ) {
					m_scrollList.ScrollToItem( m_itemCount - 1, m_waitTime, EZAnimation.EASING_TYPE.Linear );	// 長さ to 最後の項目に合わせるよう時間を追加
					m_state = State.PLAY;
				}
				break;
				
			case State.PLAY:
				// Reaching the last footer row takes priority over the skip flag.
				if ( m_lastItem.activeInHierarchy ) {
					m_waitTime = 3.0f;
					m_state = State.LAST;
				}
				else if ( m_skipFlag ) {
					m_state = State.NEXT;
				}
				break;
			
			case State.LAST:
				m_waitTime -= Time.deltaTime;
				if ( m_waitTime < 0.0f ) {
					m_state = State.NEXT;
				}
				break;

			// Only NEXT reaches here; switching to END first makes goNext start once.
			default:
				m_state = State.END;
				StartCoroutine("goNext");
				break;
			
			case State.END:
				break;
		}
	}
}
