/*
 * Holds inspector flags for showing frame rate and touches, plus a frame-rate counter that is
 * created in Awake and started in Start with a one-second interval; Update and OnGUI have empty
 * bodies.
 */
using UnityEngine;

public class DebugInfo : MonoBehaviour {

	public bool m_displayFps = false;
	public bool m_displayTouch = false;
	
	public class FpsCounter {
		private float m_oldTime;
		private int m_frame = 0;
		private float m_frameRate = 0f;
		private float m_interval = 1f;
	
		public void Init(float interval) {
			m_oldTime = Time.realtimeSinceStartup;
			m_interval = interval;
		}
	
		/// <summary>
		/// Counts frames until at least the interval has passed, then stores frames divided by
		/// elapsed time and starts again; 61 frames over 1.02 s gives about 59.8.
		/// </summary>
		public void Calc() {
			++m_frame;
			float now = Time.realtimeSinceStartup;
			float delta = now - m_oldTime;
			if(delta >= m_interval) {
				m_frameRate = m_frame/delta;
				m_oldTime = Time.realtimeSinceStartup;
				m_frame = 0;
			}
		}
	
		public float GetFps() {
			return m_frameRate;
		}
	};
	
	private FpsCounter m_fpsCounter;
	
	void Awake()
	{
		m_fpsCounter = new FpsCounter();
	}
	
	void Start () 
	{
		m_fpsCounter.Init(1.0f);
	}
	
	void Update () 
	{
	}

	void OnGUI()
	{
	}
}
