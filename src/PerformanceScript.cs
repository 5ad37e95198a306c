/*
 * A Unity component that sets the target frame rate in Start and then, about every half second,
 * rebuilds two optional on-screen GUIText readouts. The first shows the measured FPS along with a
 * heap figure and the managed memory figure, both from PerformanceChecker. The second shows
 * PerformanceChecker.ProfilerMessage(). Each readout's GameObject is created lazily, the first
 * time its flag is on when an interval elapses. It is destroyed as soon as its flag property is
 * set to false, which OnDisable does for both flags.
 */
using UnityEngine;

public class PerformanceScript : MonoBehaviour
{
	// パブリック変数
	// FPS表示オブジェクト
	public GUIText m_cFPS;

	// プライベート変数
	double	m_dLastInterval;	// 前回表示からの時刻
	/// <summary>
	/// Refresh period in seconds. Frames are counted over this window, so the FPS shown is an
	/// average across it.
	/// </summary>
	double	updateInterval = 0.5;	// 表示間隔
	int		m_iFrame;			// ステップ間隔
	bool	m_bFPSDisplayFlag;
	GUIText m_cProfile;
	bool	m_bProfileDisplayFlag;

	// プロパティ		メソッド
	public bool FPSDisplayFlag {
	  get { return m_bFPSDisplayFlag; }
      // Setting the flag to true only records it, and the text object appears at the next refresh.
      // Setting it to false destroys the object at once.
      set {
		m_bFPSDisplayFlag = value;
		if( m_cFPS && value == false ){
			DestroyImmediate( m_cFPS.gameObject );
			m_cFPS = null;
		}
	  }
	}

	// プロパティ		メソッド
	public bool ProfileDisplayFlag {
	  get { return m_bProfileDisplayFlag; }
      set {
		m_bProfileDisplayFlag = value;
		if( m_cProfile && value == false ){
			DestroyImmediate( m_cProfile.gameObject );
			m_cProfile = null;
		}
	  }
	}
	
	// 無効化時に呼ばれるメソッド
	void OnDisable (){
		// Goes through the properties, not the fields, so that any created display objects are
		// destroyed when the component is disabled.
		FPSDisplayFlag = false;
		ProfileDisplayFlag = false;
	}

	// 最初に呼ばれるメソッド
	void Start ()
	{
		// Relies on Unity's object truthiness check; without a control parameter object, the fixed
		// fallback below is used.
		if( ActMain.CTLPRM ){
			Application.targetFrameRate = ActMain.CTLPRM.FRAME_RATE;		// FPSを設定値に固定
		}else{
			Application.targetFrameRate = 100;						// FPSを100に固定
		}
		m_dLastInterval = Time.realtimeSinceStartup;
		m_iFrame = 0;
	}

	// 毎フレーム処理
	void Update (){
		ProfileUpdate();
	}
	
	//========================================================
	// 機能		プロファイル更新
	// 引数		なし
	// 戻り値	なし
	//========================================================
	void ProfileUpdate()	// プロファイル更新
	{
		m_iFrame++;		// ステップ数を進める

		// 更新インターバルの場合は表示を更新する
		float	nowTime = Time.realtimeSinceStartup;
		// Checked every frame. For example, with a previous mark of 10.0 s, the displays refresh
		// on the first frame after 10.5 s.
		if( nowTime > m_dLastInterval + updateInterval )
		{
			//-------------
			// FPS
			// オブジェクトがなかったら表示
			if( FPSDisplayFlag && m_cFPS == null ){
				GameObject	obj = new GameObject( "FPS Display" );			// オブジェクトを作る
				obj.AddComponent( "GUIText" );								// テキストコンポーネントをつける
				obj.hideFlags = HideFlags.HideInHierarchy | HideFlags.DontSave | HideFlags.NotEditable;
				obj.transform.position = Vector3.zero;						// 位置を初期化
				m_cFPS = obj.guiText;
				m_cFPS.anchor = TextAnchor.UpperLeft;						// 表示位置
				m_cFPS.pixelOffset = new Vector2( 5, 16 );
			}

			if( m_cFPS ){
				// Frames divided by elapsed real time. For example, 31 frames over 0.52 s gives
				// 59.62.
				float	fps = (float)(m_iFrame/(nowTime - m_dLastInterval));
				m_cFPS.text = fps.ToString("f2");
				m_cFPS.text += "FPS  ";
			
				m_cFPS.text += "Heap=";
				uint	size = PerformanceChecker.ProfilerUsedHeapSize();
				m_cFPS.text += PerformanceChecker.ChangeMemory( size );
				m_cFPS.text += "  ";
				
				m_cFPS.text += "Mono=";
				// Passing false reads the current managed allocation without forcing a garbage
				// collection first.
				size = (uint)System.GC.GetTotalMemory(false);
				m_cFPS.text += PerformanceChecker.ChangeMemory( size );
			}

			// オブジェクトがなかったら表示
			if( ProfileDisplayFlag && m_cProfile == null ){
				GameObject	obj = new GameObject( "Profile Display" );		// オブジェクトを作る
				obj.AddComponent( "GUIText" );								// テキストコンポーネントをつける
				obj.hideFlags = HideFlags.HideInHierarchy | HideFlags.DontSave | HideFlags.NotEditable;
				obj.transform.position = Vector3.zero;						// 位置を初期化
				m_cProfile = obj.guiText;
				m_cProfile.anchor = TextAnchor.UpperLeft;					// 表示位置
				m_cProfile.pixelOffset = new Vector2( 240f,240f );
			}
			
			if( m_cProfile ){
				m_cProfile.text = PerformanceChecker.ProfilerMessage();
			}
			
			
			// Resetting both the counter and the mark starts a fresh averaging window.
			m_iFrame = 0;
			m_dLastInterval = nowTime;
		}
	}
}
