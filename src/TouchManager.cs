/*
 * Turns Unity touch input into per-frame gesture state: single and double taps, one-finger
 * scrolls, and two-finger pinches or swipes. Awake registers one instance, and every static
 * accessor reads that instance. Each Update clears the one-frame flags, and updateFingers sorts
 * the touches and sends them to the tap state machine, setScroll, updatePinch or updateSwipe.
 * State is then reset according to how many fingers are tracked. A ray camera lets IsValidatePoint
 * reject taps and scrolls on blocked points.
 */
using UnityEngine;
using System;

public class TouchManager : MonoBehaviour
{
	private const int NUM_FINGERS = 5;
	private const int NUM_TOUCHES = 2;
	/// <summary>
	/// Indices into Input.touches of at most two fingers that are down this frame (Began, Moved or
	/// Stationary), or -1 in an empty slot; ended touches are never tracked.
	/// </summary>
	protected int[] m_touchIndex;
	protected int m_touchCount = 0;
	/// <summary>
	/// These hold the lowest touch index that began, or ended or was cancelled, this frame, or -1
	/// if there is none.
	/// </summary>
	protected int m_beganIndex = -1;
	protected int m_endedIndex = -1;
	/// <summary>
	/// This flag is shared by all fingers. A Moved touch counts only after an earlier Moved frame
	/// has set it and more than 0.05 s of real time has passed. Any Began, Ended or Stationary
	/// touch clears it.
	/// </summary>
	protected bool m_preMoved = false;
	protected float m_lastMovedTime = 0f;
	protected Vector2[] m_touchPositionNow;
	protected Vector2[] m_touchPositionOld;

	protected static TouchManager m_instance = null;
	/// <summary>
	/// Tap states: 0 is idle, 1 means a finger is down after a first touch, and 2 means the finger
	/// has lifted and a second touch may follow.
	/// </summary>
	protected int m_checkTapPhase = 0;
	protected float m_tapTime = 0;
	
	protected bool m_isSingleTap = false;
	protected bool m_isDoubleTap = false;
	protected bool m_isEnable = true;

	protected Vector3 m_tapPosition1st;
	protected Vector3 m_tapPosition;
	
	protected bool m_isScrolling = false;
	protected Vector3 m_scrollDelta;
	protected Vector3 m_scrollPosition;
	protected Vector3 m_scrollOld;

	protected bool m_isPinching = false;
	protected float m_pinchPrev;
	protected float m_pinchNow;
	protected float m_pinchDelta;
	protected Vector3 m_pinchPosition0;
	protected Vector3 m_pinchPosition1;

	protected bool m_isSwiping = false;
	protected Vector3 m_swipeDelta;
	protected Vector3 m_swipePosition;

	/// <summary>
	/// These are in seconds, summed from Time.deltaTime, so the time scale affects them: lifting
	/// sooner than DOUBLE_TAP_TIME opens the double-tap wait, and holding past TIMEUP_TAP_TIME
	/// drops the tap.
	/// </summary>
	const float DOUBLE_TAP_TIME = 0.2f;
	const float TIMEUP_TAP_TIME = 0.3f;
	const float INFINIT_THRESHOLD = 9999f;
	const float INFINIT_POS = 10009f;

	/// <summary>
	/// Counts frames with two tracked fingers and no swipe; gestures are classified only from the
	/// fifth such frame.
	/// </summary>
	protected int m_twoFingerWaitCount = 0;
	protected int m_initTimer = 5;

	protected Camera m_rayCamera;

	/// <summary>
	/// A null camera makes IsValidatePoint accept every point.
	/// </summary>
	public static void SetRayCamera(Camera cam)
	{
		m_instance.m_rayCamera = cam;
	}

	public static int GetTouchCount() { return m_instance.m_touchCount; }

	public static bool IsSingleTap() { return m_instance.m_isSingleTap; }
	public static bool IsDoubleTap() { return m_instance.m_isDoubleTap; }
	public static Vector3 GetTapPosition() { return m_instance.m_tapPosition; }
	public static Vector3 GetTapPosition1st() { return m_instance.m_tapPosition1st; }

	public static bool IsScrolling() { return m_instance.m_isScrolling; }
	public static Vector3 GetScrollDeltaLength() { return m_instance.m_scrollDelta; }
	public static Vector3 GetScrollPosition() { return m_instance.m_scrollPosition; }
	public static Vector3 GetScrollOldPosition() { return m_instance.m_scrollOld; }

	public static bool IsPinching() { return m_instance.m_isPinching; }
	public static float GetPinchDeltaLength() { return m_instance.m_pinchDelta; }
	public static Vector3 GetPinchPosition0() { return m_instance.m_pinchPosition0; }
	public static Vector3 GetPinchPosition1() { return m_instance.m_pinchPosition1; }
	
	public static bool IsSwiping() { return m_instance.m_isSwiping; }
	public static Vector3 GetSwipeDeltaLength() { return m_instance.m_swipeDelta; }
	public static Vector3 GetSwipePosition() { return m_instance.m_swipePosition; }

	private bool m_bFacilityMoving;
	private string mDebugString = string.Empty;
	
	public static void Enable() {
		m_instance.m_isEnable = true;
	}

	/// <summary>
	/// Resetting as well as disabling means no tap, scroll, pinch or swipe stays set while input is
	/// off.
	/// </summary>
	public static void Disable() {
		m_instance.m_isEnable = false;
		m_instance.init();
	}

	public static void Init() {
		m_instance.init();
	}
	
	public static void SetFacilityMoving(bool moving) {
		m_instance.m_bFacilityMoving = moving;
	}

	//----------------------------------------------------
	protected void init() {

		resetTouchIndex();
		m_touchPositionOld = new Vector2[NUM_TOUCHES];
		m_touchPositionNow = new Vector2[NUM_TOUCHES];
		m_touchPositionOld[0] = new Vector2(0f, 0f);
		m_touchPositionOld[1] = new Vector2(0f, 0f);
		m_touchPositionNow[0] = new Vector2(0f, 0f);
		m_touchPositionNow[1] = new Vector2(0f, 0f);

		m_checkTapPhase = 0;
		m_tapTime = 0;
		m_isSingleTap = false;
		m_isDoubleTap = false;
		m_tapPosition = Vector3.zero;
		
		m_isScrolling = false;
		m_scrollDelta = Vector3.zero;
		m_scrollPosition = Vector3.zero;
		m_scrollOld = new Vector3(INFINIT_POS, INFINIT_POS, 0);
		
		m_isPinching = false;
		m_pinchPrev = 0f;
		m_pinchNow = 0f;
		m_pinchDelta = 0f;
		
		m_isSwiping = false;
		m_swipeDelta = Vector3.zero;
		m_swipePosition = Vector3.zero;
		
		m_twoFingerWaitCount = 0;
		m_initTimer = 5;

		Input.ResetInputAxes ();
	}

	protected void addTouchIndex(int idx) {
		// Touches after the second are dropped, so m_touchCount never exceeds NUM_TOUCHES.
		if (m_touchCount < NUM_TOUCHES) {
			m_touchIndex[m_touchCount++] = idx;
		}
	}

	protected void resetTouchIndex() {
		m_touchCount = 0;
		for (int i=0; i<NUM_TOUCHES; i++) {
			m_touchIndex[i] = -1;
		}
	}

	protected bool calcTwoFingerDotProduct(out float val) {
		Touch touch0 = Input.touches[m_touchIndex[0]];
		Touch touch1 = Input.touches[m_touchIndex[1]];
		TouchPhase ph0 = touch0.phase;
		TouchPhase ph1 = touch1.phase;
		val = 0f;
		// Uses the stored position change of touches 0 and 1. For example, deltas (3,0) and (2,1)
		// give 6, so the fingers move the same way, while (3,0) and (-2,0) give -6.
		if (ph0 == TouchPhase.Moved && ph1 == TouchPhase.Moved) {
			Vector2 v0 = new Vector2(m_touchPositionNow[0].x - m_touchPositionOld[0].x,
			                         m_touchPositionNow[0].y - m_touchPositionOld[0].y);
			Vector2 v1 = new Vector2(m_touchPositionNow[1].x - m_touchPositionOld[1].x,
			                         m_touchPositionNow[1].y - m_touchPositionOld[1].y);
			val = v0.x*v1.x + v0.y*v1.y;
			return true;
		} else {
			return false;
		}
	}

	protected void updateFingers() {

		int i;
		resetTouchIndex();
		m_beganIndex = m_endedIndex = -1;

		int touchCount = Input.touchCount;
		int movedIndex = -1;
	
		for (i=0; i<Input.touchCount; i++) {
			Touch touch = Input.touches[i];
			
			switch (touch.phase) {
			case TouchPhase.Began:
				addTouchIndex(i);
				if (m_beganIndex < 0 || m_beganIndex > i) m_beganIndex = i;
				if (i < NUM_TOUCHES) {
					// Storing the position here lets the shift below copy it into Old too, so a
					// new or ending touch starts with zero movement instead of a jump.
					m_touchPositionNow[i] = touch.position;
				}
				m_preMoved = false;
				break;
				
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				if (m_endedIndex < 0 || m_endedIndex > i) m_endedIndex = i;
				if (i < NUM_TOUCHES) {
					m_touchPositionNow[i] = touch.position;
				}
				m_preMoved = false;
				break;
				
			case TouchPhase.Moved:
				addTouchIndex(i);
				// While SetFacilityMoving(true) is in effect, every Moved touch counts at once,
				// without the 0.05 s delay.
				if (!m_bFacilityMoving) {
					if (m_preMoved) {
						if ((Time.realtimeSinceStartup - m_lastMovedTime) > 0.05f) {
							if (movedIndex < 0 || movedIndex > i) movedIndex = i;
						}
					} else {
						m_preMoved = true;
						m_lastMovedTime = Time.realtimeSinceStartup;
					}
				} else {
					if (movedIndex < 0 || movedIndex > i) movedIndex = i;
				}
				break;
				
			case TouchPhase.Stationary:
				addTouchIndex(i);
				m_preMoved = false;		// ignore
				break;
			}
			if (i < NUM_TOUCHES) {
				// ダブルタップ判定用に指が最大２本の時のみ座標を保存する
				m_touchPositionOld[i] = m_touchPositionNow[i];
				m_touchPositionNow[i] = touch.position;
			}
		}
		
		// Finger control. Single, Drag, Double and Pinch
		// ------------------------------------------------------------------------
		
		// wait menu scroll (small move)
		if (touchCount == 1 && movedIndex >= 0) {
			// One touch on screen with a counted move makes this frame a scroll: any pending tap
			// is dropped, and tap and two-finger handling are skipped.
			endCheckTap();
			setScroll();
			return;
		}

		// TAP Check
		if (m_checkTapPhase > 0 || touchCount == 1) {
			// This runs with one touch on screen or while a tap is pending, so the wait for a
			// second tap goes on after the finger lifts.
			updateTap(m_beganIndex, m_endedIndex, movedIndex);
		}

		// 2 Fingers
		if (m_touchCount == 2) {
			if (m_isSwiping) {
				updateSwipe();
			} else if (m_twoFingerWaitCount++ > 3) {
				Touch touch0 = Input.touches[m_touchIndex[0]];
				Touch touch1 = Input.touches[m_touchIndex[1]];
				TouchPhase ph0 = touch0.phase;
				TouchPhase ph1 = touch1.phase;
				if (ph0 == TouchPhase.Moved && ph1 == TouchPhase.Moved) {
					float dotProduct = 0f;
					// Only a new gesture can become a swipe; once pinching, frames stay with
					// updatePinch. A dot product of zero or less also means a pinch.
					if (!m_isPinching && calcTwoFingerDotProduct(out dotProduct) && dotProduct > 0f) {
						m_isPinching = false;
						updateSwipe();
					} else {
						updatePinch();
					}
				}
			}
		}
	}
	
	protected void setTapPosition(int fingerIndex, ref Vector3 v) {

		Touch touch = Input.touches[fingerIndex];
		v.x = touch.position.x;
		v.y = touch.position.y;
		v.z = 0;
	}

	protected void endCheckTap() {
		m_checkTapPhase = 0;
		m_tapTime = 0;
	}

	protected void setSingleTap(int fingerIndex) {

		setTapPosition(fingerIndex, ref m_tapPosition);

		if (!IsValidatePoint(m_tapPosition)) {
			endCheckTap();
			return;
		}
		m_isSingleTap = true;
		
		endCheckTap();
	}

	protected void setSingleTap(ref Vector3 v) {

		if (!IsValidatePoint (v)) {
			endCheckTap ();
			return;
		}

		m_tapPosition = v;
		m_isSingleTap = true;
		
		endCheckTap();
	}

	protected void setDoubleTap(int fingerIndex) {

		setTapPosition(fingerIndex, ref m_tapPosition);
		
		if (!IsValidatePoint (m_tapPosition)) {
			endCheckTap ();
			return;
		}
		
		m_isDoubleTap = true;
		endCheckTap();
	}

	protected void updateTap(int beganIndex, int endedIndex, int movedIndex) {
		
		switch (m_checkTapPhase) {
		case 0:
			if (beganIndex >= 0) {
				m_checkTapPhase++;
				m_tapTime = 0;
				setTapPosition(beganIndex, ref m_tapPosition1st);
			} else if (movedIndex >= 0) {
			}
			break;

		case 1:
			m_tapTime += Time.deltaTime;
			if (endedIndex >= 0) {
				// For example, lifting after 0.12 s moves to phase 2, lifting after 0.25 s gives a
				// single tap at once at the lift point, and holding past 0.3 s drops the tap.
				if (m_tapTime < DOUBLE_TAP_TIME) {
					// 指を上げた：ダブルタップ判定へ移行
					m_checkTapPhase++;
					m_tapTime = 0;
				} else if (m_tapTime < TIMEUP_TAP_TIME) {
					setSingleTap(endedIndex);
				}
			}
			if (m_tapTime > TIMEUP_TAP_TIME) {
				endCheckTap();
			}
			break;

		case 2:
			m_tapTime += Time.deltaTime;
			// A second touch within 0.2 s of the lift is a double tap at that touch. Otherwise,
			// after 0.2 s a single tap is reported at the first touch, so a quick tap arrives one
			// window late.
			if (beganIndex >= 0 && m_tapTime < DOUBLE_TAP_TIME) {
				setDoubleTap(beganIndex);
			}
			if (m_tapTime >= DOUBLE_TAP_TIME) {
				setSingleTap(ref m_tapPosition1st);
			}
			break;
		default:
			break;
		}
	}

	protected void updatePinch()
	{
		Touch t0 = Input.touches[m_touchIndex[0]];
		Touch t1 = Input.touches[m_touchIndex[1]];
		
		TouchPhase phase0 = t0.phase;
		TouchPhase phase1 = t1.phase;
		
		// A finger that began or ended breaks the pinch, and the distances are cleared so the next
		// pinch starts fresh.
		if ((phase0 != TouchPhase.Moved && phase0 != TouchPhase.Stationary) ||
		    (phase1 != TouchPhase.Moved && phase1 != TouchPhase.Stationary))
		{
			m_pinchPrev = m_pinchNow = m_pinchDelta = 0f;
			m_isPinching = false;
			return;
		}
		
		m_pinchDelta = 0f;
		Vector3 p0,p1;
		p0 = new Vector3 (t0.position.x, t0.position.y, 0);
		p1 = new Vector3 (t1.position.x, t1.position.y, 0);
		
		// 開始時 (初期化)
		if (!m_isPinching)
		{
			// On the first pinch frame prev equals now, so the delta is zero. After that, fingers
			// going from 100 to 110 px apart give +10, and closing them gives a negative value.
			m_pinchNow = (p1 - p0).magnitude;
		}
		
		m_pinchPrev = m_pinchNow;
		m_pinchNow = (p1 - p0).magnitude;
		m_pinchDelta = m_pinchNow - m_pinchPrev;
		
		m_pinchPosition0 = p0;
		m_pinchPosition1 = p1;
		
		m_isPinching = true;
	}

	protected void updateSwipe()
	{
		Touch t0 = Input.touches[m_touchIndex[0]];
		Touch t1 = Input.touches[m_touchIndex[1]];
		
		TouchPhase phase0 = t0.phase;
		TouchPhase phase1 = t1.phase;
		
		// 終了/固定
		if ((phase0 != TouchPhase.Moved && phase0 != TouchPhase.Stationary) ||
		    (phase1 != TouchPhase.Moved && phase1 != TouchPhase.Stationary))
		{
			m_isSwiping = false;
			return;
		}
		
		m_isSwiping = true;
		
		var swipe_touch = Input.touches[m_touchIndex[0]];
		// 1本目のみ使う
		m_swipeDelta = new Vector3(swipe_touch.deltaPosition.x, swipe_touch.deltaPosition.y, 0);
		m_swipePosition = new Vector3(swipe_touch.position.x, swipe_touch.position.y, 0);
	}
	
	protected void setScroll() {

		Touch t0 = Input.touches [m_touchIndex [0]];
		// The old point comes from touch 0's stored history and the current point from the tracked
		// finger; for example, (100,200) to (112,195) gives a delta of (12,-5,0).
		m_scrollOld = new Vector3(m_touchPositionOld[0].x, m_touchPositionOld[0].y, 0);
		m_scrollPosition = new Vector3(t0.position.x, t0.position.y, 0);

		if (!IsValidatePoint (m_scrollPosition)) {
			return;
		}

		// 感度調整
		float scroll_comparison_sensitivity = 1.0f;
		m_scrollDelta = new Vector3(
			(t0.position.x - m_scrollOld.x) * scroll_comparison_sensitivity, 
			(t0.position.y - m_scrollOld.y) * scroll_comparison_sensitivity,
			0);
		
		m_isScrolling = true;
	}
	
	protected void updateForTouchDevice() {
	
		// full-操作
		m_isSingleTap = m_isDoubleTap = m_isScrolling = false;
		
		// Tap and scroll flags are cleared first so each lasts one frame, while pinch and swipe
		// state carries over between frames.
		updateFingers();
		switch (m_touchCount) {
		case 0 :
			m_isPinching = false;
			m_isSwiping = false;
			m_twoFingerWaitCount = 0;
			break;
		case 1 :
			m_isPinching = false;
			m_isSwiping = false;
			m_twoFingerWaitCount = 0;
			break;
		case 2 :
			m_checkTapPhase = 0;
			break;
		default :
			m_checkTapPhase = 0;
			m_isPinching = false;
			m_isSwiping = false;
			m_twoFingerWaitCount = 0;
			break;
		}
	}

	public bool IsValidatePoint(Vector3 spos)
	{
		if (m_rayCamera == null) {
			return true;
		}
		// The ray origin is moved back 200 units along its direction, and only colliders on layer
		// 13 are tested; a hit marks the point as blocked.
		Ray ray = m_rayCamera.ScreenPointToRay(spos);
		ray.origin += ray.direction * (-200.0f);
		RaycastHit lRaycastHit;
		bool isCollision = Physics.Raycast(ray,out lRaycastHit,float.PositiveInfinity,1<<13);
		return !isCollision;
	}

	void Awake() {
		
		// The static methods use this instance, and a later instance's Awake replaces it.
		m_instance = this;
		
		m_touchIndex = new int[NUM_TOUCHES];
		init ();
	}
	
	// Update is called once per frame
	void Update () {

		if (!m_isEnable) {
			return;
		}

		// ゲームスタートしてしばらく画面に焦点があたっていないと、inputが動作しない問題
		if (m_initTimer > 0) {
			// Pre-decrement: frames go on while the timer drops from 5 to 1, only the frame where
			// it reaches 0 is skipped, and after that it stays at 0.
			if (--m_initTimer <= 0) {
				return;
			}
		}
		
		updateForTouchDevice();
	}
	
	void OnDestroy() {
		// Static accessors called after this throw NullReferenceException.
		m_instance = null;
	}
	
	/// <summary>
	/// Calls DebugPrint.Draw once for each active touch, then eleven more times.
	/// </summary>
	public static void DebugDisp(float xx, float yy) {
		float size = DebugPrint.GetFontSize() + 2f;
		float basex = xx, basey = yy;
		
		xx -= 200;
		for (int i=0; i<Input.touchCount; i++) {
			DebugPrint.Draw();
			yy += size;
		}
		xx = basex; yy = basey;
		
		DebugPrint.Draw();
		yy += size;
		DebugPrint.Draw();
		yy += size;
		DebugPrint.Draw();
		yy += size;
		DebugPrint.Draw();
		yy += size;
		DebugPrint.Draw();
		yy += size;
		DebugPrint.Draw();
		yy += size;
		DebugPrint.Draw();
		yy += size;
		DebugPrint.Draw();
		yy += size;
		DebugPrint.Draw();
		yy += size;
		DebugPrint.Draw();
		yy += size;
		DebugPrint.Draw();
		yy += size;
	}
}
