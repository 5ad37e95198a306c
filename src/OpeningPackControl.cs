/*
 * Runs the opening pack draw and the castle creation as a state machine ticked in Update. In WAIT,
 * TapPackButton sends the OPENING_PACK request, and its callback either sets ERROR or fades out.
 * After 0.2 s a coroutine plays the single or multiple gacha effect and then shows the cards.
 * TapOkButton in MOVIE_WAIT sends the MAKE_CASTLE request, whose callback leads to a 0.2 s fade
 * and the LoginBonus scene. When AppGlobal.start_seq_opening_gacha_after is set, Start goes
 * straight to the castle request. A non-zero res_code leads to ERROR, which returns to title after
 * the dialog is closed with OK.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

public class OpeningPackControl : MonoBehaviour
{
	protected StSeqResponse_OPENING_PACK	m_StSeqResp_OPENING_PACK;
	protected StSeqResponse_MAKE_CASTLE		m_StSeqResp_MAKE_CASTLE;

	OPENING_PACK_STATE	m_state;
	/// <summary>
	/// Seconds spent in the current fade state. It is reset to 0 when each request is sent and
	/// counted up in FADE_OUT_1 and FADE_OUT_2.
	/// </summary>
	float				m_time;

	public GameObject		m_PackWindow;
	public GameObject		m_OKWindow;
	public GameObject		m_BGObj;
	public GameObject		m_MonsterCardWindowPrefab;

	public MonsterCardWindowScript m_CardWindow;

	public void Start()
	{
		IndicatorView.Stop();

		m_time = 0;

		BGMManager.Play(BGMManager.RequestID.BGM_010);

		if(AppGlobal.start_seq_opening_gacha_after){
			m_state = OPENING_PACK_STATE.REQ_2;
		} else {
			m_state = OPENING_PACK_STATE.WAIT;
			// Only this branch fades in. The REQ_2 branch sends the castle request on the first
			// Update without a fade.
			FadeManager.BlackIn();
		}
	}

	public void Update()
	{
		switch( m_state ){
		case OPENING_PACK_STATE.WAIT:
			break;
		case OPENING_PACK_STATE.REQ_1:
			{
				IndicatorView.Start();
				ServerWebAccessMain.Wakeup();

				ServerWebRequest	req;
				req	= StartSequenceReq.callDelegate_OPENING_PACK( true, Delegate_OPENING_PACK, StartSequenceReq.errDelegate );
				ServerWebAccessMain.Request( req );

				// REQ_WAIT_1 does nothing, and only Delegate_OPENING_PACK moves the state on.
				m_state = OPENING_PACK_STATE.REQ_WAIT_1;
				m_time = 0;
			}
			break;
		case OPENING_PACK_STATE.REQ_WAIT_1:
			break;

		case OPENING_PACK_STATE.FADE_OUT_1:
			m_time+= Time.deltaTime;
			if( m_time >= 0.2f ){
				m_state = OPENING_PACK_STATE.MOVIE_WAIT;
				FadeManager.BlackIn();

				// A non-null card array selects the multiple-card effect. Otherwise the
				// GachaElectric01 scene is loaded and later m_data.monster is shown in a single
				// card window.
				if(m_StSeqResp_OPENING_PACK.m_data.array != null){
					StartCoroutine(ExeMultipleGachaScene(GachaSceneDef.Element.Electric));
				}else{
					StartCoroutine(ExeGachaScene("GachaElectric01"));
				}
			}
			break;
		case OPENING_PACK_STATE.MOVIE_WAIT:
			break;
		case OPENING_PACK_STATE.REQ_2:
			{
				IndicatorView.Start();
				ServerWebAccessMain.Wakeup();

				ServerWebRequest	req;
				req	= StartSequenceReq.callDelegate_MAKE_CASTLE( true, Delegate_MAKE_CASTLE, StartSequenceReq.errDelegate );
				ServerWebAccessMain.Request( req );

				m_state = OPENING_PACK_STATE.REQ_WAIT_2;
				m_time = 0;
			}
			break;
		case OPENING_PACK_STATE.REQ_WAIT_2:
			break;
		case OPENING_PACK_STATE.FADE_OUT_2:
			m_time+= Time.deltaTime;
			if( m_time >= 0.2f ){
				m_state = OPENING_PACK_STATE.END;
				SceneManager.LoadLevel("LoginBonus");
			}
			break;
		case OPENING_PACK_STATE.END:
			break;

		case OPENING_PACK_STATE.ERROR:
			{
				if( (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK) )
				{
					SceneManager.LoadLevel("title");
				}
			}
			break;
		}
	}

	public void TapPackButton()
	{
		if( m_state == OPENING_PACK_STATE.WAIT ){
			m_state = OPENING_PACK_STATE.REQ_1;
		}
	}

	public void TapOkButton()
	{
		if( m_state == OPENING_PACK_STATE.MOVIE_WAIT ){
			m_state = OPENING_PACK_STATE.REQ_2;
		}
	}

	CIResponse	Delegate_OPENING_PACK( ServerWebRequest req )
	{
		m_StSeqResp_OPENING_PACK = new  StSeqResponse_OPENING_PACK();
		StartSequenceReq.Parse_OPENING_PACK( req.stReturn, m_StSeqResp_OPENING_PACK );

		if( m_StSeqResp_OPENING_PACK.res_code != 0 ){
			m_state = OPENING_PACK_STATE.ERROR;
		} else {
			// The volume fades from 1 to 0 over 0.5 s while the screen blacks out.
			StartCoroutine(BGMVolumeFade(1, 0, 0.5f));
			m_state = OPENING_PACK_STATE.FADE_OUT_1;
			FadeManager.BlackOut();
		}

		IndicatorView.Stop();

		return m_StSeqResp_OPENING_PACK;
	}

	CIResponse	Delegate_MAKE_CASTLE( ServerWebRequest req )
	{
		m_StSeqResp_MAKE_CASTLE = new  StSeqResponse_MAKE_CASTLE();
		StartSequenceReq.Parse_MAKE_CASTLE( req.stReturn, m_StSeqResp_MAKE_CASTLE );

		if( m_StSeqResp_MAKE_CASTLE.res_code != 0 ){
			m_state = OPENING_PACK_STATE.ERROR;
		} else {
			m_state = OPENING_PACK_STATE.FADE_OUT_2;
			// With start_seq_opening_gacha_after set, no black out is started here. FADE_OUT_2
			// still waits 0.2 s before loading LoginBonus.
			if( !AppGlobal.start_seq_opening_gacha_after ){
				FadeManager.BlackOut();
			}
		}

		IndicatorView.Stop();

		return m_StSeqResp_MAKE_CASTLE;
	}

	private IEnumerator DoneGachaScene()
	{
		// In the multiple-card branch the coroutine waits until the window's status leaves NONE
		// and then destroys the window. The single-card branch goes on without waiting for the
		// window.
		if(m_StSeqResp_OPENING_PACK.m_data.array != null){
			
			GameObject	go = Instantiate (ResourceManager.Load ("SIM/Shop/Prefabs/ShopPackMultipleCardWindow")) as GameObject;
			ShopPackMultipleCardWindowScript windowScript = go.GetComponentInChildren<ShopPackMultipleCardWindowScript>();
			windowScript.OpenWindow (m_StSeqResp_OPENING_PACK.m_data.array, CloseMonsterWindow);

			//checkWindow
			BGMManager.Stop();
			// BGMVolumeFade sets the volume to 0 before its first yield, so BGM_010 restarts
			// silent and rises to 1 over 0.5 s.
			StartCoroutine(BGMVolumeFade(0, 1, 0.5f));
			BGMManager.Play(BGMManager.RequestID.BGM_010);
			AppUtil.ForceSetActiveRecursively( m_OKWindow, true );

			// The loop runs while the window is still open (no button pressed yet).
			while (windowScript.Status == ShopPackMultipleCardWindowScript.STATUS.NONE ) {
				yield return null;
			}

			Destroy(go);
			CloseMonsterWindow();

		}else{
			GameObject	go = Instantiate (m_MonsterCardWindowPrefab) as GameObject;
			m_CardWindow = go.GetComponent<MonsterCardWindowScript>();
			m_CardWindow.OpenWindow( m_StSeqResp_OPENING_PACK.m_data.monster, CloseMonsterWindow );

			//checkWindow
			BGMManager.Stop();
			StartCoroutine(BGMVolumeFade(0, 1, 0.5f));
			BGMManager.Play(BGMManager.RequestID.BGM_010);
			AppUtil.ForceSetActiveRecursively( m_OKWindow, true );
		}

		yield return new WaitForSeconds(0.5f);
	}

	IEnumerator ExeGachaScene(string scene)
	{
		m_PackWindow.SetActive(false);
		m_BGObj.SetActive(false);
		
		// The effect scene loads on top of the current one, and the loop yields each frame until
		// Unity reports the load has finished.
		Application.LoadLevelAdditive(scene);
		while(Application.isLoadingLevel){
			yield return null;
		}

		bool	bBlack = true;
		GameObject effectsceneroot = GameObject.Find("/_EffectRoot");
		// If no _EffectRoot object is found, the effect steps are skipped and the cards are shown
		// right away.
		if(effectsceneroot != null){
			
			{
				Camera Cam = effectsceneroot.GetComponentInChildren<Camera>();
				if(Cam != null){
					Cam.depth = 1;
				}
			}
			
			Animation[] anim = effectsceneroot.GetComponentsInChildren<Animation>();
			Animation MostLongestAnim = null;
			// Keeps the animation with the longest clip, taking the first one on ties. For
			// example, clips of 2.0, 3.5 and 3.5 s pick the first 3.5 s one, and its end marks the
			// end of the effect.
			for(int i = 0; i < anim.Length; i++){
				if(MostLongestAnim == null){
					MostLongestAnim = anim[i];
				}else{
					if(MostLongestAnim.clip.length < anim[i].clip.length){
						MostLongestAnim = anim[i];
					}
				}
			}
			
			// Waits for the effect to start playing, fades in from black over 0.5 s, and then
			// waits for the effect to finish.
			while(!MostLongestAnim.isPlaying)
			{
				yield return null;
			}

			if(bBlack) {
				bBlack = false;
				FadeManager.BlackIn(0.5f);
				yield return new WaitForSeconds(0.5f);
			}
			while(MostLongestAnim.isPlaying)
			{
				yield return null;
			}

			// The BGM fades out and the screen fades to white together over 0.5 s. The effect root
			// is destroyed after that wait, and the white fade-in then starts.
			StartCoroutine(BGMVolumeFade(1, 0, 0.5f));
			FadeManager.WhiteOut(0.5f);
			yield return new WaitForSeconds(0.5f);
			
			Destroy(effectsceneroot);
			effectsceneroot = null;
			
			FadeManager.WhiteIn(0.5f);
		}

		yield return StartCoroutine(DoneGachaScene());
	}

	IEnumerator ExeMultipleGachaScene(GachaSceneDef.Element EffectSecneElem)
	{
		m_PackWindow.SetActive(false);
		m_BGObj.SetActive(false);
		
		// The multiple-card effect is instantiated from a prefab rather than loaded as a scene, so
		// there is no loading loop.
		GameObject effectsceneroot = Instantiate(ResourceManager.Load("GachaEffect/Prefabs/GachaMultiple")) as GameObject;
		
		int numCard = m_StSeqResp_OPENING_PACK.m_data.array.Length;
		GachaSceneDef.CardDesc[] Cards = new GachaSceneDef.CardDesc[numCard];
		// Creates one CardDesc per returned card, each carrying only the rarity looked up from the
		// monster data by its id.
		for(int i = 0; i < numCard; ++i )
		{
			Cards[i] = new GachaSceneDef.CardDesc();
			
			int monster_id = m_StSeqResp_OPENING_PACK.m_data.array[i].monster.m_id;
			MonsterDataBase.Monster mns = AppGlobal.GetMonster(monster_id);
			Cards[i].m_Rarity = mns.rarity;
		}
		
		
		GachaMultipleCard scriptScene = effectsceneroot.GetComponent<GachaMultipleCard>();
		scriptScene.Init( EffectSecneElem, Cards);
		
		// One frame passes after Init before the camera and animations are inspected.
		yield return null;
		
		bool	bBlack = true;
		if(effectsceneroot != null){
			
			{
				Camera Cam = effectsceneroot.GetComponentInChildren<Camera>();
				if(Cam != null){
					Cam.depth = 6;
				}
			}
			
			// Inactive children are included, and animations without a clip are skipped.
			Animation[] anim = effectsceneroot.GetComponentsInChildren<Animation>(true);
			Animation MostLongestAnim = null;
			for(int i = 0; i < anim.Length; i++){
				if(anim[i].clip == null)continue;
				
				if(MostLongestAnim == null){
					MostLongestAnim = anim[i];
				}else{
					if(MostLongestAnim.clip.length < anim[i].clip.length){
						MostLongestAnim = anim[i];
					}
				}
			}
			
			while(!MostLongestAnim.isPlaying)
			{
				yield return null;
			}
			
			if(bBlack) {
				bBlack = false;
				FadeManager.BlackIn(0.5f);
				yield return new WaitForSeconds(0.5f);
			}
			while(MostLongestAnim.isPlaying)
			{
				yield return null;
			}
			
			// Waits a little over 1.05 s more after the longest animation ends before fading out.
			float	time = 0;
			while(time <= 1.05f)
			{
				yield return null;
				time += Time.deltaTime;
			}
			
			StartCoroutine(BGMVolumeFade(1, 0, 0.5f));
			FadeManager.WhiteOut(0.5f);
			yield return new WaitForSeconds(0.5f);
			
			Destroy(effectsceneroot);
			effectsceneroot = null;
			
			FadeManager.WhiteIn(0.5f);
		}

		yield return StartCoroutine(DoneGachaScene());
	}

	private void CloseMonsterWindow()
	{
	}

	private IEnumerator BGMVolumeFade(float StartVol, float EndVol,float fadetime)
	{
		float elapsedTime = 0.0f;

		BGMManager.SetVolume(StartVol);

		while(elapsedTime < fadetime)
		{
			elapsedTime += Time.deltaTime;
			// Clamping makes the last step land exactly on EndVol. With fadetime 0.5 and 0.2 s
			// frames, the fraction goes 0.4, 0.8, then 1.0. If fadetime is 0, the loop never runs
			// and only StartVol is set.
			elapsedTime = Math.Min(elapsedTime, fadetime);
			float vol = Mathf.Lerp(StartVol, EndVol, elapsedTime / fadetime);
			BGMManager.SetVolume(vol);
			yield return null;
		}
	}

}
