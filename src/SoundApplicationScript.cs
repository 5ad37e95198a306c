/*
 * Sound settings screen with a toggle and a slider each for master, SE and BGM volume. After one
 * frame, CoStart loads the saved volumes into the sliders and the managers and sets UPDATE. From
 * then on, Update copies the slider values into BGMManager and SEManager every frame, so changes
 * are heard at once. TapSetting stores and saves the slider values, while TapBack restores the
 * managers from the stored values without saving. Both fade to the Option scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundApplicationScript : MonoBehaviour {
	
	public enum SOUND_STATE {
		START,
		UPDATE,
		END,
	};
	
	/// <summary>
	/// The defaults, 0.5 for each slider, are used by TapDefault and by switching a toggle back on.
	/// </summary>
	private const float DEFAULT_MASTER_SLIDER_POS = 0.50f;		//!< マスターのスライダ初期値
	private const float DEFAULT_SE_SLIDER_POS		= 0.50f;		//!< SEのスライダ初期値
	private const float DEFAULT_BGM_SLIDER_POS	= 0.50f;		//!< BGMのスライダ初期値

	public UIManager m_uiManager;

	public UIStateToggleBtn m_SoundMasterToggleButton;
	public UIStateToggleBtn m_SoundSeToggleButton;
	public UIStateToggleBtn m_SoundBgmToggleButton;

	public UISlider m_SoundMasterSlider;
	public UISlider m_SoundSeSlider;
	public UISlider m_SoundBgmSlider;

	/// <summary>
	/// Update only writes volumes in UPDATE, so nothing is written during the first-frame wait or
	/// after TapBack sets END.
	/// </summary>
	private SOUND_STATE m_state = SOUND_STATE.START;
	
	
	//---------------
	// コルーチン用
	//---------------
	private IEnumerator CoStart() {
		
		// １フレーム待ってから初期化(しないと最初の SE が鳴らない)
		yield return null;
		m_state = SOUND_STATE.START;
		
		// スライダー位置を初期化
		InitSliderPos();
		m_state = SOUND_STATE.UPDATE;
		
		if (m_uiManager) {
			m_uiManager.LockInput();
		}

		FadeManager.SetBlack();
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);
		if (m_uiManager) {
			m_uiManager.UnlockInput();
		}
	}
	
	public float GetMasterSliderValue(){
		return m_SoundMasterSlider.Value;
	}
	
	public float GetSESliderScrollValue() {
		return m_SoundSeSlider.Value;
	}
	
	public float GetBGMSliderScrollValue() {

		return m_SoundBgmSlider.Value;
	}
	
	/// <summary>
	/// Toggle state 1 counts as on; every other state counts as off.
	/// </summary>
	public bool IsMasterToggleButtonOn() {
		if (m_SoundMasterToggleButton.StateNum == 1) {
			return true;
		}
		return false;
	}
	
	public bool IsSeToggleButtonOn() {
		if (m_SoundSeToggleButton.StateNum == 1) {
			return true;
		}
		return false;
	}
	
	public bool IsBgmToggleButtonOn() {
		if (m_SoundBgmToggleButton.StateNum == 1) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// When the toggle reads as on, the slider drops to 0; otherwise it goes to 0.5. For example, a
	/// master slider at 0.8 becomes 0, and tapping again restores 0.5, not 0.8. Update then applies
	/// the new value on the next frame.
	/// </summary>
	public void TapMaster() {
		if (IsMasterToggleButtonOn() == true) {
			m_SoundMasterSlider.Value = 0f;
		} else {
			m_SoundMasterSlider.Value = DEFAULT_MASTER_SLIDER_POS;
		}
		
		GameObject seobj = SEManager.GetSEInstance("SE_00_SELECT");
		if (seobj != null) {
			seobj.audio.Play();
		}		
	}
	
	public void TapSe() {
		if (IsSeToggleButtonOn() == true) {
			m_SoundSeSlider.Value = 0f;
		} else {
			m_SoundSeSlider.Value = DEFAULT_SE_SLIDER_POS;
		}
		
        GameObject seobj = SEManager.GetSEInstance("SE_00_SELECT");
        if (seobj != null) {
		    seobj.audio.Play();
		}		
	}
	
	public void TapBgm() {
		if (IsBgmToggleButtonOn() == true) {
			m_SoundBgmSlider.Value = 0f;
		} else {
			m_SoundBgmSlider.Value = DEFAULT_BGM_SLIDER_POS;
		}
        GameObject seobj = SEManager.GetSEInstance("SE_00_SELECT");
        if (seobj != null) {
		    seobj.audio.Play();
		}
	}
	
	/// <summary>
	/// ResetVolume must run before END is set and the fade starts, so the managers go back to the
	/// stored volumes and Update no longer overwrites them with slider values.
	/// </summary>
	public void TapBack() {
		ResetVolume();
	
		m_state = SOUND_STATE.END;
		
		GameObject seobj = SEManager.GetSEInstance("SE_00_CANCEL");
		if (seobj != null) {
			seobj.audio.Play();
		}

		StartCoroutine(WaitFadeOut("Option"));
	}

	/// <summary>
	/// SetVolume updates both the prefs and the managers, and Save then persists the prefs before
	/// the scene changes.
	/// </summary>
	public void TapSetting() {
		SetVolume();

		GameObject seobj = SEManager.GetSEInstance("SE_00_SELECT");
        if (seobj != null) {
		    seobj.audio.Play();
		} 

		ServerComWork.UserPrefs.Save();

		StartCoroutine(WaitFadeOut("Option"));
	}

	/// <summary>
	/// Moves the sliders and the managers to the defaults only; nothing is stored until TapSetting.
	/// </summary>
	public void TapDefault() {
		ResetAllSliderPos();

		GameObject seobj = SEManager.GetSEInstance("SE_00_SELECT");
		if (seobj != null) {
			seobj.audio.Play();
		}
	}
	
	
	private IEnumerator WaitFadeOut( string next_scene ) {
		if (m_uiManager) {
			m_uiManager.LockInput();
		}
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		SceneManager.LoadLevel(next_scene);
	}
	
	/// <summary>
	/// The master slider sets the master volume of both managers.
	/// </summary>
	private void SetVolume(){
		ServerComWork.UserPrefs.SetVolumeMaster (m_SoundMasterSlider.Value);
		ServerComWork.UserPrefs.SetVolumeSE     (m_SoundSeSlider.Value);
		ServerComWork.UserPrefs.SetVolumeBGM    (m_SoundBgmSlider.Value);
		
		BGMManager.SetBGMVolume		(m_SoundBgmSlider.Value);
		BGMManager.SetMasterVolume	(m_SoundMasterSlider.Value);
		SEManager.SetSEVolume		(m_SoundSeSlider.Value);
		SEManager.SetMasterVolume	(m_SoundMasterSlider.Value);
	}
	
	/// <summary>
	/// Only the managers are reset; the sliders keep their positions until the scene is left.
	/// </summary>
	private void ResetVolume(){
		
		BGMManager.SetBGMVolume		(ServerComWork.UserPrefs.GetVolumeBGM());
		BGMManager.SetMasterVolume	(ServerComWork.UserPrefs.GetVolumeMaster());
		SEManager.SetSEVolume		(ServerComWork.UserPrefs.GetVolumeSE());
		SEManager.SetMasterVolume	(ServerComWork.UserPrefs.GetVolumeMaster());
	}
	
	/// <summary>
	/// Sliders and managers both start from the stored values, so the first UPDATE frame changes
	/// nothing.
	/// </summary>
	private void InitSliderPos(){
		m_SoundMasterSlider.Value = ServerComWork.UserPrefs.GetVolumeMaster();
		m_SoundSeSlider.Value     = ServerComWork.UserPrefs.GetVolumeSE();
		m_SoundBgmSlider.Value    = ServerComWork.UserPrefs.GetVolumeBGM();
		
		BGMManager.SetBGMVolume		(m_SoundBgmSlider.Value);
		BGMManager.SetMasterVolume	(m_SoundMasterSlider.Value);
		SEManager.SetSEVolume		(m_SoundSeSlider.Value);
		SEManager.SetMasterVolume	(m_SoundMasterSlider.Value);
	}
	
	private void ResetAllSliderPos(){
		
		m_SoundMasterSlider.Value = DEFAULT_MASTER_SLIDER_POS;
		m_SoundSeSlider.Value     = DEFAULT_SE_SLIDER_POS;
		m_SoundBgmSlider.Value    = DEFAULT_BGM_SLIDER_POS;
		
		
		BGMManager.SetBGMVolume		(m_SoundBgmSlider.Value);
		BGMManager.SetMasterVolume	(m_SoundMasterSlider.Value);
		SEManager.SetSEVolume		(m_SoundSeSlider.Value);
		SEManager.SetMasterVolume	(m_SoundMasterSlider.Value);
	}
	
	// Use this for initialization
	void Start () {
		// CoStart runs its one-frame wait before any slider or volume is set.
		m_state = SOUND_STATE.START;
		
		StartCoroutine(CoStart());
	}
	
	// Update is called once per frame
	void Update () {
		if (m_state == SOUND_STATE.UPDATE) {
			BGMManager.SetBGMVolume		(m_SoundBgmSlider.Value);
			BGMManager.SetMasterVolume	(m_SoundMasterSlider.Value);
			SEManager.SetSEVolume		(m_SoundSeSlider.Value);
			SEManager.SetMasterVolume	(m_SoundMasterSlider.Value);
		}
	}
}
