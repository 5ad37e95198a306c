/*
 * A Unity component that, once per update interval of real time, writes the frame rate, Unity's
 * used heap and the managed heap size to a GUIText it creates when first needed. It appends a
 * low-memory marker when BundleInfo reports a warning. Turning the display flags off, disabling
 * the component or destroying it removes any text objects immediately. Start disables the
 * component and queues its GameObject for destruction.
 */
using UnityEngine;

//------------------------------------------------------------------------
//Performance checker profiler (FPS, memory usage ...)
//------------------------------------------------------------------------
public class PerformanceChecker : MonoBehaviour
{
	//------------------------------------------------------------------------
	//変数
	//------------------------------------------------------------------------
	bool	m_bFPSDisplayFlag		= true;			//!< FPS表示フラグ
	bool	m_bProfileDisplayFlag;					//!< プロファイル表示フラグ
    /// <summary>
    /// Seconds of real time between display refreshes; the frame count is averaged over this
    /// window.
    /// </summary>
    double	updateInterval			= 0.5;			//!< フレームを取得した時間
	GUIText	m_cFPS;									//!< FPS
	GUIText	m_cProfile;								//!< Profile

	/// <summary>
	/// realtimeSinceStartup at the last refresh; it starts at 0, so the first refresh comes once
	/// half a second has passed since startup.
	/// </summary>
	double	m_dLastInterval;						//!< 最近取得した時間
	/// <summary>
	/// Frames counted since the last refresh; the counter is reset to 0 at each refresh.
	/// </summary>
	int		m_iFrame;								//!< Frame数

	//------------------------------------------------------------------------
	//プロファイラメッセージ取得
	//------------------------------------------------------------------------
	public static string ProfilerMessage()
	{
		// Always returns an empty string.
		return string.Empty;
	}

	//------------------------------------------------------------------------
	//使用ヒープサイズ取得
	//------------------------------------------------------------------------
	public static uint ProfilerUsedHeapSize()
	{
		// Reads Unity's profiler figure for the used heap, unlike the GC figure that the display
		// also shows.
		return UnityEngine.Profiler.usedHeapSize;
	}

	//------------------------------------------------------------------------
	//FPS表示のアクセサ
	//------------------------------------------------------------------------
	public bool FPSDisplayFlag
	{
		set{
			// Turning the flag off destroys the text object at once. Turning it on only sets the
			// flag, and ProfileUpdate creates the text at the next refresh.
			m_bFPSDisplayFlag = value;
			// 指定無し回すか
			if (null != m_cFPS && false == value) {
				DestroyImmediate(m_cFPS.gameObject);
				m_cFPS = null;
			}
		}
		get{ return m_bFPSDisplayFlag; }
	}

	//------------------------------------------------------------------------
	//プロファイル表示のアクセサ
	//------------------------------------------------------------------------
	public bool ProfileDisplayFlag
	{
		set{
			// Turning the flag off destroys any existing profile text object at once.
			m_bProfileDisplayFlag = value;
			// 指定無し回すか
			if (null != m_cProfile && false == value) {
				DestroyImmediate(m_cProfile.gameObject);
				m_cProfile = null;
			}
		}
		get{ return m_bProfileDisplayFlag; }
	}
	
	//------------------------------------------------------------------------
	//DirectorのDestroy時。
	//------------------------------------------------------------------------
	void OnDisable()
	{
		// 生成されてるか判断し、
		if (null != m_cFPS) {
			// 削除
			DestroyImmediate(m_cFPS.gameObject);
			// Nulling the field lets the null checks skip a second destroy when OnDestroy later
			// runs the setters.
			m_cFPS = null;
		}
		if (null != m_cProfile) {
			// 削除
			DestroyImmediate(m_cProfile.gameObject);
			m_cProfile = null;
		}
	}

	//------------------------------------------------------------------------
	//Director削除時
	//------------------------------------------------------------------------
	void OnDestroy()
	{
		// Any text objects still alive are destroyed through the setters. After OnDisable has run,
		// the fields are already null, so this only clears the flags.
		FPSDisplayFlag		= false;
		ProfileDisplayFlag	= false;
	}

	//------------------------------------------------------------------------
	//GameObjectを開放
	//------------------------------------------------------------------------
	void Start()
	{
		// enabled = false stops Update right away, while Destroy only takes effect at the end of
		// the frame.
		enabled = false;
		Destroy(gameObject);
	}

	//------------------------------------------------------------------------
	//フレームレート計算
	//------------------------------------------------------------------------
	void Update()
	{
		ProfileUpdate();
	}

	//------------------------------------------------------------------------
	//単位変換
	//@ param size サイズ
	//@ return char* 単位付き文字列
	//------------------------------------------------------------------------
	static public string ChangeMemory( uint size )
	{
		// Picks the largest unit the size strictly exceeds. For example, 1536 gives "1.50KByte",
		// and exactly 1024 stays "1024Byte". The "F" format uses the current culture's decimal
		// digits.
		string	strCnv = string.Empty;

		// GByte
		if ( size > ( 1024 * 1024 * 1024 )) {
			// 1024 * 1024 * 1024 still fits in an int, so the threshold does not overflow.
			strCnv += ((float)size / (1024 * 1024 * 1024)).ToString("F") + "GByte";
		}
		// Mbyte
		else if ( size > ( 1024 * 1024 )) {
			strCnv += ((float)size / (1024 * 1024)).ToString("F") + "MByte";
		}
		// Kbyte
		else if ( size > 1024 ) {
			strCnv += ((float)size / 1024).ToString("F") + "KByte";
		}
		// Byte
		else {
			// Sizes of 1024 or less are printed as whole bytes with no decimals.
			strCnv += size + "Byte";
		}

		return strCnv;
	}

	//------------------------------------------------------------------------
	//プロファイル制御
	//------------------------------------------------------------------------
	void ProfileUpdate()
	{
		// フレーム
		m_iFrame++;

		//現在時間を算出
		double timeNow = Time.realtimeSinceStartup;

		// 前回の時間を取得して、時間経過していたら。
		if (timeNow > m_dLastInterval + updateInterval) {
			// ポインタが無く
			if (m_bFPSDisplayFlag && null == m_cFPS) {
				// GameObject生成
				GameObject obj = new GameObject("FPS Display");
				// The object is hidden and not saved with the scene. It copies this object's
				// layer, so cameras cull it the same way.
				obj.AddComponent("GUIText");
				obj.hideFlags = HideFlags.HideAndDontSave;
				obj.transform.position = Vector3.zero;
				obj.layer = gameObject.layer;
				// GUIText取得
				m_cFPS = obj.guiText;
				// 左上
				m_cFPS.anchor = TextAnchor.UpperLeft;
				// The text is anchored at its upper-left corner and shifted 5 pixels right and 16
				// pixels up.
				m_cFPS.pixelOffset = new Vector2( 5, 16 );
			}
			// ポインタがあり、
			if (m_cFPS) {
				// 描画を表示
				float frameRate = (float)(m_iFrame / (timeNow - m_dLastInterval));
				// The frame rate is frames divided by the real seconds since the last refresh. For
				// example, 30 frames over 0.5 s gives "60.00FPS".
				m_cFPS.text = frameRate.ToString("f2") + "FPS  ";

				// The first figure is Unity's used heap, and the second is the managed size from
				// the GC, without forcing a collection.
				uint	mem		= (uint)UnityEngine.Profiler.usedHeapSize;
				m_cFPS.text		+= "Heap=";
				m_cFPS.text		+= ChangeMemory(mem);
				m_cFPS.text		+= "  ";

				// mon表示
				m_cFPS.text		+= "Mono=";
				mem = (uint)System.GC.GetTotalMemory(false);
				m_cFPS.text		+= ChangeMemory(mem);

                // reveiceMemoryWarningログ表示
                if (BundleInfo.IsReceiveMemoryWarning())
                {
                    // " LowMem" is appended whenever BundleInfo reports a received memory warning.
                    m_cFPS.text += " LowMem";
                }
			}

			// 最終Frame
			m_iFrame = 0;
			// 開始時間を取得
			m_dLastInterval = timeNow;
		}
	}

	public static void PrintMemoryPerformance( string text )
	{
		// Builds the same Heap and Mono text as the display line, using ChangeMemory for each
		// figure.
		uint	mem		= UnityEngine.Profiler.usedHeapSize;
		text			+= "Heap=";
		text			+= ChangeMemory(mem);
		text			+= "  ";

		// mon表示
		text			+= "Mono=";
		mem				= (uint)System.GC.GetTotalMemory(false);
		text			+= ChangeMemory(mem);

	}
}
