/*
 * Lowers the frame rate after a period without touch input and restores it when input returns. In
 * normal mode Update measures the frame rate and accumulates idle real time; after five minutes
 * idle it enters economy mode, which saves the current target frame rate and vSync count, turns
 * vSync off and targets half the measured rate. Any touch, onInput or onAction switches back,
 * restoring the saved settings and restarting both measurements. While onAction(true) is in
 * effect, idle time never triggers economy mode.
 */
using UnityEngine;

public class EconomyMode : MonoBehaviour {
	#region Constants
	//! Interval to update the fps calculation (in seconds)
	private double updateInterval = 1.0; // procDetail.minor.fps::通常時測定fps間隔(秒単位)
	#endregion
	
	enum Mode {
		Normal,
		Economy,
	};
	private Mode	m_Mode;

	// 節電モード移行時間(秒単位)
	private const double ModeChangeSecond = (60 * 5.0);	// procDetail.major.notice::5分

	// 通常モード時のFPS
	private float		m_FPS = 30.0f;	// procDetail.minor.fps::通常時(30)

	// 通常モード時の測定用変数
	private double		m_dLastInterval;
	private int			m_iFrame;

	// 無操作時間計測用変数
    private double		m_prevTime;			// 前フレーム時間
    private double		m_TimeNoInput;		// 操作無し時間

	// 節電モードを抑制するか.
	private bool		m_bSuppressEconomyMode;

	// 節電モード移行前の設定
	private int			m_OriginalFPS; // VSYNC解除前の値
	private int			m_OriginalVSync;	// VSYNC解除前の値

	// Singleton
	protected static EconomyMode m_instance = null;
	
	private void ModeChange(Mode mode){
		// Switching to the current mode is a no-op, so repeated touches in normal mode do not
		// restart the FPS measurement.
		if( m_Mode == mode ){
			return;
		}

		// The old mode is left before the field changes, so its saved settings are restored before
		// the new mode's setup runs.
		switch(m_Mode){
		case Mode.Normal:
			break;
		case Mode.Economy:
			ExitEconomyMode();
			break;
		}

		m_Mode = mode;

		switch(m_Mode){
		case Mode.Normal:
			EnterNormalMode();
			break;
		case Mode.Economy:
			EnterEconomyMode();
			break;
		}
	}

	/*!
	@param[in] bSuppress 真なら節電モードを抑制する.
	*/
	private void SuppressEconomyMode(bool bSuppress){
		m_bSuppressEconomyMode = bSuppress;
	}
	
	//! 操作を無しの時間をリセットする.
	private void TimerReset(){
		m_TimeNoInput = 0.0;
	}
	
	/*!
	@brief 操作.
	*/
	public static void onInput(){
		// Requires an instance whose Awake has run.
		m_instance.OnInput();
	}
	private void OnInput(){
		// 操作した場合は通常へ.
		TimerReset();
		ModeChange(Mode.Normal);
	}
	
	/*!
	@brief 動作状態設定.
	*/
	public static void onAction(bool bEnter){
		m_instance.OnAction(bEnter);
	}
	private void OnAction(bool bEnter){
		SuppressEconomyMode(bEnter);
		ModeChange(Mode.Normal);
	}
	
	/*================================================================================*/
	// Use this for initialization
	void Awake(){
		m_instance = this;
	}
	void Start(){
		InitFPS();
		InitTime();
	}

	/*================================================================================*/
	// FPSカウントの初期化.
	private void InitFPS(){
		m_dLastInterval = Time.realtimeSinceStartup;
		m_iFrame = 0;
	}

	// FPS更新.
	private void UpdateFPS(){
		++m_iFrame;
		double now = Time.realtimeSinceStartup;
		if(now > m_dLastInterval + updateInterval){
			// Frames divided by elapsed real time, e.g. 31 frames over 1.02 s gives about 30.4.
			m_FPS = (float)(m_iFrame/(now-m_dLastInterval));
			m_iFrame = 0;
			m_dLastInterval = now;
		}
	}
	
	/*================================================================================*/
	// 時間計測の初期化.
	private void InitTime(){
		m_prevTime = Time.realtimeSinceStartup;
		m_TimeNoInput = 0;
	}
	
	// 時間確認.
	private void UpdateTime(){
		// Uses realtimeSinceStartup, so idle time keeps growing regardless of Time.timeScale.
		double time = Time.realtimeSinceStartup - m_prevTime;
		m_TimeNoInput += time;
		m_prevTime = Time.realtimeSinceStartup;
	}
	
	/*================================================================================*/
	// 更新
	void Update () {
		// 割り込み処理.
		if(Input.touchCount > 0){
			OnInput();
		}
		
		// In economy mode nothing is measured; only a touch, onInput or onAction leaves it.
		switch(m_Mode){
		case Mode.Normal:
			UpdateNormalMode();
			break;
		}
	}

	// 通常モード開始.
	void EnterNormalMode(){
		// FPS計算前の初期化.
		InitFPS();
		// 時間計測前の初期化.
		InitTime();
	}

	private void UpdateNormalMode(){
		// 従来モード.
		// 操作しなくても常時更新かかってる.
		UpdateFPS();
		// 時間.
		UpdateTime();
		
		if(m_bSuppressEconomyMode){
			// 動作モードによっては節電させない.
			return;
		}

		if(m_TimeNoInput >= ModeChangeSecond){
			// 無操作時間で移行.
			ModeChange(Mode.Economy);
		}
	}

	// 節電モード開始.
	private void EnterEconomyMode(){
		// Example: a measured 59.8 fps gives a target of 29, since the cast truncates 29.9.
		m_OriginalFPS = Application.targetFrameRate;	// procDetail.minor.targetFrameRate::保持
		m_OriginalVSync = QualitySettings.vSyncCount;	// procDetail.minor.vSyncCount::保持

		// VSYNC解除.
		QualitySettings.vSyncCount = 0;		// procDetail.minor.vSyncCount::解除

		// VSYNC解除してターゲットFPSへ.
		Application.targetFrameRate = (int)(m_FPS * 0.5f);	// procDetail.minor.targetFrameRate::FPSを半分にした値
	}

	private void ExitEconomyMode(){
		Application.targetFrameRate = m_OriginalFPS;	// procDetail.minor.targetFrameRate::復元
		QualitySettings.vSyncCount = m_OriginalVSync;	// procDetail.minor.vSyncCount::復元
	}
}
