/*
 * Runs the profile history scene: on start it gets one history-book record, either by waiting for
 * a prefetch already running or by requesting it for the world and season held in
 * ProfileContextScript, then fills the window and fades in. Next and previous write new ids into
 * ProfileContextScript and reload this scene, so the next CoStart requests that record, while
 * return, menu, city and epilogue leave the scene. CNetHistoryBookDetailRequest carries the world
 * and season ids to the server call and parses its reply.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProfileNS;

[AddComponentMenu("")]
public class ProfileHistoryApplicationScript : MonoBehaviour
{
	protected enum EXEC_MODE : byte
	{
		EM_NORMAL = 0,
		EM_SERVER_REQUEST,
		EM_ERROR,
		
		EM_MAX
	}
	protected EXEC_MODE m_Mode = EXEC_MODE.EM_NORMAL;
	
	public ProfileNetAccessScript m_NetAccess;
	
	public UIManager m_uiManager;
	
	public ProfileHistoryWindowItemScript m_TextScript;

	public UIButton m_BtnNext;
	public UIButton m_BtnPrev;
	
	protected CNetHistoryBookDetailRequest m_NetHistoryBookDetailRequest = new CNetHistoryBookDetailRequest();
	
	/// <summary>
	/// Polls every frame until the shared prefetch is no longer busy, then takes its stored result
	/// in place of the local request and resets the prefetch state.
	/// </summary>
	IEnumerator WaitPrefetch()
	{
		while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
		{
			yield return null;
		}

		m_NetHistoryBookDetailRequest = CProfileHistoryPrefetch.s_Result;
		
		CommonPrefetch.Reset();
		
	}
	
	IEnumerator CoStart()
	{
		// The screen stays black until the data is shown or an error sends the player to the city.
		FadeManager.SetBlack ();
		// Any non-idle prefetch state takes the prefetch path; with no prefetch and no
		// m_NetAccess, the request created with the field is checked as it is.
		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE) {
			yield return StartCoroutine( WaitPrefetch() );
		} else if (m_NetAccess) {
			m_NetHistoryBookDetailRequest.Init (ProfileContextScript.s_WorldID, ProfileContextScript.s_SeasonID);
			
			yield return StartCoroutine (m_NetAccess.Access (m_NetHistoryBookDetailRequest));
		}
		
		if (m_NetHistoryBookDetailRequest.IsError ()) {
			FadeManager.BlackIn (0.0f);
			TapCity ();
			
			yield break;
		}
		
		if (m_uiManager) {
			m_uiManager.LockInput ();
		}


		// Ids of 0 or less hide the matching button.
		if (m_NetHistoryBookDetailRequest.ResponseData.data.next_world_id <= 0) {
			m_BtnNext.gameObject.SetActive (false);
		}
		if (m_NetHistoryBookDetailRequest.ResponseData.data.prev_world_id <= 0) {
			m_BtnPrev.gameObject.SetActive (false);
		}

		m_TextScript.Set (m_NetHistoryBookDetailRequest.ResponseData.data);

		FadeManager.BlackIn (0.2f);
		// Input stays locked while the 0.2 second fade-in runs.
		yield return new WaitForSeconds (0.2f);

		if (m_uiManager) {
			m_uiManager.UnlockInput ();
		}
	}
	
	void Start ()
	{
		BGMManager.Play (BGMManager.RequestID.BGM_010);

		QuitManager.PushBackDelegate ();
		QuitManager.RegisterBackDelegate (this.TapReturn);
		
		StartCoroutine (CoStart ());
	}
	
	void OnDestroy ()
	{
		QuitManager.UnregisterBackDelegate (this.TapReturn);
		QuitManager.PopBackDelegate ();
	}

	void TapMenu ()
	{
		UICommon uiCommon = GetComponent<UICommon> ();
		
		if(uiCommon)
		{
			uiCommon.SendMessage("PushOtherButton");
		}
	}
	
	void TapCity ()
	{
		UICommon uiCommon = GetComponent<UICommon> ();
		
		if(uiCommon)
		{
			uiCommon.SendMessage("PushCityButton");
		}
	}

	void TapEpilogue ()
	{
		// Stores the shown record's world and season ids in AppGlobal before the Ending scene is
		// loaded.
		AppGlobal.EpilogueSeqOrigin = AppGlobal.EPILOGUE_SEQ_ORIGIN.HISTORY;
		AppGlobal.EpilogueWorldId = m_NetHistoryBookDetailRequest.ResponseData.data.history_book.world_id;
		AppGlobal.EpilogueSeasonId = m_NetHistoryBookDetailRequest.ResponseData.data.history_book.season_id;
		
		StartCoroutine (WaitFadeOut ("Ending"));
	}

	void OtherHisotry (int world_id, int season_id)
	{
		//前後の世界
		ProfileContextScript.s_WorldID = world_id;
		ProfileContextScript.s_SeasonID = season_id;
		
		StartCoroutine (WaitFadeOut ("ProfileHistory"));
	}

	void TapNext()
	{
		OtherHisotry (m_NetHistoryBookDetailRequest.ResponseData.data.next_world_id, m_NetHistoryBookDetailRequest.ResponseData.data.next_season_id);

	}
	
	void TapPrevious()
	{
		OtherHisotry (m_NetHistoryBookDetailRequest.ResponseData.data.prev_world_id, m_NetHistoryBookDetailRequest.ResponseData.data.prev_season_id);

	}

	void TapReturn ()
	{
		StartCoroutine (WaitFadeOut ("ProfileTop"));
	}
	
	IEnumerator WaitFadeOut (string next_scene)
	{
        // The prefetch for the next scene is requested first, then input is locked and the screen
        // fades out for 0.2 seconds before the scene loads.
        CNetworkPrefetch.instance.Prefetch(next_scene);

		if (m_uiManager) {
			m_uiManager.LockInput ();
		}
		
		FadeManager.BlackOut (0.2f);
		yield return new WaitForSeconds (0.2f);
		
		SceneTransitionScript.LoadLevel (next_scene);
	}
}

namespace ProfileNS
{
	public class CNetHistoryBookDetailRequest : Profile.INetAccessRequest
	{
		private int						m_world_id;
		private int						m_season_id;
		
		protected SimHistoryBookDetailResponse	m_Response = new SimHistoryBookDetailResponse();
		
		public SimHistoryBookDetailResponse ResponseData{ get{ return m_Response; } }
		
		public void Init(int world_id, int season_id)
		{
			m_world_id = world_id;
			m_season_id = season_id;
		}
		
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimHistoryBookDetail.callDelegate(true, dlgt, m_world_id, m_season_id);
		}
		
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
		
		public override string LoadResponseFile()
		{
			return null;
		}
	}
}
