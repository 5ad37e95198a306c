/*
 * Turns touch gestures into camera motion over the city. The translate object carries position and
 * rotation, and its child moved along local Z sets the viewing distance. Each frame Update ignores
 * input while the UI has control, Control is off or the city is not in its normal sub mode.
 * Otherwise it handles one gesture (double tap, scroll, pinch, swipe, or inertia), then runs any
 * bird view transition or double-tap glide. Last, CityCameraCollision keeps the position inside
 * the movable diamond. The bird view moves through IN, IDLE, OUT and END, interpolating from a
 * saved before pose to a target pose.
 */
using UnityEngine;

public class CityCamera : MonoBehaviour {
	/// <summary>
	/// Scroll subtracts this from the current distance, so at a distance of -30 the scroll divisor
	/// is exactly 1.
	/// </summary>
	private const float CAMERA_SETTING_LENGTH = -30.0f;
	/// <summary>
	/// A pinch delta below the negative of this, while a bird view check is pending, starts the
	/// bird view.
	/// </summary>
	private const float CHANGE_BIRD_VIEW_PINCH_SIZE = 2.0f;

	[System.Serializable]
	public class BirdViewSettings{
		public float m_Length;
		public float m_OffsetZ;
		public float m_AngleX;
	}

	/// <summary>
	/// Inertia after a scroll ends: the last step is multiplied by this each idle frame, so 1,
	/// 0.75, 0.56 and so on.
	/// </summary>
	public float m_TranslateAfterglowScale = 0.75f;
	public Vector3 m_TranslateScale = new Vector3(0.012f, 0, 0.01917f);
	public Vector3 m_DefaultCameraAngle = new Vector3(35, 45, 0);
	/// <summary>
	/// Index 0 is the minimum and index 1 the maximum, in degrees added to the default pitch or
	/// used as yaw.
	/// </summary>
	public float[] m_LimitAngleX = new float[]{-10, 35};
	public float[] m_LimitAngleY = new float[]{-30, 30};
	/// <summary>
	/// Distances are negative local Z, so near (-15) is greater than far (-30), and Clamp takes far
	/// as its minimum.
	/// </summary>
	public float m_LocalNear = -15;
	public float m_LocalFar = -30;
	public float m_ScrollScale = 0.1f;
	public float m_PinchScale = 0.1f;
	public GameObject m_TranslateObject;
	public GameObject m_MoveZCameraObject;
	public float m_DoubleTapMoveLength = 70.0f;
	/// <summary>
	/// SetMaxZoomOut picks one of the first three entries by opened floor.
	/// </summary>
	public BirdViewSettings[] m_BirdViewSetting;
	public bool m_CameraRotationMode = true;
	public Camera[] m_Camera3D;

	private CityCameraCollision m_CameraCollisionObject;
	private float m_DoubleTapToLength;
	/// <summary>
	/// Current distance along local Z, kept between m_LocalFar and m_LocalNear outside of bird
	/// view.
	/// </summary>
	private float m_BasicPointToCameraLength;
	private bool m_IsDoubleTapChange = false;
	private bool m_IsBirdViewChange = false;
	private bool m_CheckBirdViewChange = false;
	/// <summary>
	/// Set while pinching and cleared only by the inertia branch. While set, it blocks double tap
	/// zoom, scroll panning and the start of a bird view check.
	/// </summary>
	private bool m_Tap2Fingers = false;
	/// <summary>
	/// Last pan step, replayed with decay as inertia. It is zeroed whenever another input takes
	/// over, so drift cannot carry into it.
	/// </summary>
	private Vector3 m_PrevMoveLength = Vector3.zero;
	private float m_Cameralength;

	//鳥観図カメラ
	public float m_BirdViewChangeSecond = 0.3f;
	private float m_BirdViewChangePastSecond = 0;
	private float m_BirdViewBeforeLength = 0;
	private Vector3 m_BirdViewBeforePosition = Vector3.zero;
	private Quaternion m_BirdViewBeforeRotation = new Quaternion();
	private float m_BirdViewTargetLength = 0;
	private Vector3 m_BirdViewTargetPosition = Vector3.zero;
	private Quaternion m_BirdViewTargetRotation = new Quaternion();
	public enum BIRDVIEW_STATE : byte {
		IN = 0,
		IDLE,
		OUT,
		END,
	}
	private BIRDVIEW_STATE m_BirdViewState = BIRDVIEW_STATE.IDLE;

	private bool m_Control = true;
	/// <summary>
	/// Turning control off also drops any pending inertia, so the camera does not keep drifting
	/// once input is restored.
	/// </summary>
	public bool Control {
		get{ return m_Control; }
		set{
			m_Control = value;
			if(!m_Control){
				m_PrevMoveLength = Vector3.zero;
			}
		}
	}
	private Vector3 m_CameraAngle = Vector3.zero;
	//----------------------------------------------
	City m_City = null;

	void Awake(){
		m_City = FindObjectOfType(typeof(City)) as City;
		m_CameraCollisionObject = m_TranslateObject.GetComponent<CityCameraCollision>();
	}
	// Use this for initialization
	void Start () {
		m_Tap2Fingers = false;
		m_PrevMoveLength = Vector3.zero;
		m_BasicPointToCameraLength = m_LocalFar;
		m_MoveZCameraObject.transform.localPosition = new Vector3(0, 0, m_LocalFar);
		// Replaces the serialized array with every Camera found under this object, so the near
		// clip update reaches all of them.
		m_Camera3D = new Camera[GetComponentsInChildren<Camera>().Length];
		int index = 0;
		foreach(Camera cam in GetComponentsInChildren<Camera>()){
			m_Camera3D[index++] = cam;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Input is ignored and inertia cleared while the UI or a non-normal city sub mode owns the
		// touches.
		if(SimUI.IsControlled() || !Control){
			m_PrevMoveLength = Vector3.zero;
			return;
		}
		if(m_City){
			if(m_City.SubMode != City.EXEC_SUB_MODE.ESM_NORMAL){
				m_PrevMoveLength = Vector3.zero;
				return;
			}
		}

        // During a bird view transition, all gesture branches below are skipped, and the state
        // machine further down handles input.
        if (m_IsBirdViewChange){

        }
		//ダブルタップでいくつかの高さで視点が切り替わる処理
		else if(TouchManager.IsDoubleTap()){
			if(!m_Tap2Fingers){
				// Toggles the target: from exactly far it heads to near, and from any other
				// distance it heads to far.
				m_DoubleTapToLength = (m_BasicPointToCameraLength == m_LocalFar)? m_LocalNear : m_LocalFar;
				SetCameraAngle(0, 0);
				m_IsDoubleTapChange = true;
			}
			m_PrevMoveLength = Vector3.zero;
		}

		else if(TouchManager.IsScrolling()){
			Vector3 vec = TouchManager.GetScrollDeltaLength();
			// In rotation mode a scroll rotates at half speed; otherwise it pans, unless the
			// gesture began as a pinch.
			if(m_CameraRotationMode){			
				vec *= 0.5f;
				AddCameraAngle(-vec.y, vec.x);
			}
			else if(!m_Tap2Fingers){
				if(vec.x != 0 || vec.y != 0){
					Scroll(vec);
				}
			}
		}
		//ピンチジャスチャーでのズーム処理
		else if(TouchManager.IsPinching()){
			//視点移動モードの場合はピンチで見下ろし視点へ
			if(m_CheckBirdViewChange){
				// A pending check (set on an earlier pinch frame at far distance) becomes a bird
				// view on a pinch-in stronger than 2. A pinch-out above 1 cancels it.
				if(TouchManager.GetPinchDeltaLength() < -CHANGE_BIRD_VIEW_PINCH_SIZE){
					//基本カメラとの差が大きい場合はピンチアウトを行わない
					if(SetMaxZoomOut()){
						m_IsBirdViewChange = true;
						m_BirdViewState = BIRDVIEW_STATE.IN;
					}
					m_CheckBirdViewChange = false;
				}
				else if(TouchManager.GetPinchDeltaLength() > 1.0f){
					//画面を拡大中の場合は見下し視点変更を行わない
					m_CheckBirdViewChange = false;
				}
			}
			//ピンチインを行った際、視占移動モードへ
			else if(m_City != null && CityAreaEx.IsValid && !m_Tap2Fingers && 
				m_BasicPointToCameraLength == m_LocalFar){
				// Only arms the check. The pinch delta is tested from the next pinch frame, since
				// this branch and the one above are exclusive.
				m_CheckBirdViewChange = true;
			}

			if(!m_IsBirdViewChange){
				//ズーム処理
				m_BasicPointToCameraLength += TouchManager.GetPinchDeltaLength() * m_PinchScale;
				// For example, -20 plus a delta of 100 times 0.1 gives -10, which is clamped to
				// -15.
				m_BasicPointToCameraLength = Mathf.Clamp(m_BasicPointToCameraLength, m_LocalFar, m_LocalNear);
				m_MoveZCameraObject.transform.localPosition = new Vector3(0, 0, m_BasicPointToCameraLength);
			}
			//z移動減衰を無くす
			m_Tap2Fingers = true;
			m_PrevMoveLength = Vector3.zero;
		}

		//スワイプでのカメラ回転処理
		else if(TouchManager.IsSwiping()){
			Vector3 vec = TouchManager.GetSwipeDeltaLength();
			vec *= 0.5f;
			AddCameraAngle(-vec.y, vec.x);
		}
		//減衰処理
		else if(!TouchManager.IsSingleTap()){
			// No gesture this frame: decay and apply the stored pan step, and reset the two-finger
			// and bird view check flags.
			m_PrevMoveLength *= m_TranslateAfterglowScale;
			m_TranslateObject.transform.localPosition += m_PrevMoveLength;
			m_Tap2Fingers = false;
			m_CheckBirdViewChange = false;
		}

		//鳥観図モードの場合の処理
		if(m_IsBirdViewChange){
			// Elapsed time counts from SetBirdViewSettings, which resets it to zero.
			m_BirdViewChangePastSecond += Time.deltaTime;
			switch(m_BirdViewState){
			case BIRDVIEW_STATE.IN:
			case BIRDVIEW_STATE.OUT:
				//規定時間を超えた場合は、強制的に視点変更を終了させる
				if(m_BirdViewChangePastSecond >= m_BirdViewChangeSecond){
					m_BasicPointToCameraLength = m_BirdViewTargetLength;
					m_MoveZCameraObject.transform.localPosition =
						new Vector3(0, 0, m_BasicPointToCameraLength);
					m_TranslateObject.transform.localPosition = m_BirdViewTargetPosition;
					m_TranslateObject.transform.localRotation = m_BirdViewTargetRotation;

					// IN settles into IDLE for as long as the bird view lasts. OUT goes to END,
					// which hands back to the double-tap glide.
					m_BirdViewState = 
						(m_BirdViewState == BIRDVIEW_STATE.IN)? BIRDVIEW_STATE.IDLE : BIRDVIEW_STATE.END;
					//カメラ角度を修正
					Vector3 angle = m_BirdViewTargetRotation.eulerAngles;
					SetCameraAngle(angle.x - m_DefaultCameraAngle.x,
					               angle.y);
				}
				//規定時間を超えていない場合は規定秒に移行させる
				else{
					// Fraction of the transition, for example 0.15 s of 0.3 s gives 0.5. Distance
					// and position are lerped, and rotation is slerped.
					float p = m_BirdViewChangePastSecond / m_BirdViewChangeSecond;
					m_MoveZCameraObject.transform.localPosition = 
						new Vector3(0, 0, (m_BirdViewTargetLength - m_BirdViewBeforeLength) * p + m_BirdViewBeforeLength);
					m_TranslateObject.transform.localPosition = m_BirdViewBeforePosition;
					m_TranslateObject.transform.localPosition += 
					(m_BirdViewTargetPosition - m_BirdViewBeforePosition) * p;
					m_TranslateObject.transform.localRotation =  
					Quaternion.Slerp(m_BirdViewBeforeRotation, m_BirdViewTargetRotation, p);
				}
				m_CameraCollisionObject.SetCameraHeight();
				break;
			//鳥観図状態でのアイドル
			case BIRDVIEW_STATE.IDLE:
				//タッチしたときにもとに戻る
				if(TouchManager.IsSingleTap() || TouchManager.IsDoubleTap()){
					// A tap returns toward the tapped ground point. If that point cannot be
					// resolved, the state stays IDLE.
					ReturnNormalSettings(TouchManager.GetTapPosition());
				}
				//閾値以上をズームアウトした際、視点を下げる
				else if(TouchManager.IsPinching()){
					if(TouchManager.GetPinchDeltaLength() > 2.0f){
						ReturnNormalSettings(
						(TouchManager.GetPinchPosition0() + TouchManager.GetPinchPosition1()) * 0.5f);
					}
				}
				//スワイプによりカメラアングル変更
				else if(TouchManager.IsSwiping()){
					Vector3 vec = TouchManager.GetSwipeDeltaLength();
					vec *= 0.5f;
					AddCameraAngle(-vec.y, vec.x);
				}
				break;
			//鳥観図モードで終了する場合(ピンチの閾値監視に盛り込むためにチェックフレームへ送る)
			case BIRDVIEW_STATE.END:
				// Hands over to the double-tap glide toward far, which runs from the next frame
				// now that the bird view flag is off.
				m_DoubleTapToLength = m_LocalFar;
				m_IsBirdViewChange = false;
				m_IsDoubleTapChange = true;
				//カメラアングル変更に影響させないようにする
				m_PrevMoveLength = Vector3.zero;
				
				//鳥観図状態からもとに戻った際は建物と地面を有効に
				m_City.SetBirdViewCameraSetting(false);
				break;
			}
		}
		//ダブルタップ、ピンチアウトによる視点変更
		else if(m_IsDoubleTapChange){
			//座標を変更
			float toLength = m_DoubleTapMoveLength * Time.deltaTime;
			// The glide moves 70 units per second by default, so -15 to -30 takes about 0.21 s,
			// and the last step snaps to the limit.
			if(m_DoubleTapToLength == m_LocalFar){
				toLength = m_BasicPointToCameraLength - toLength;
				if(toLength <= m_LocalFar){
					toLength = m_LocalFar;
					m_IsDoubleTapChange = false;
				}
			}
			else{
				toLength = m_BasicPointToCameraLength + toLength;
				if(toLength >= m_LocalNear){
					toLength = m_LocalNear;
					m_IsDoubleTapChange = false;
				}
			}
			m_MoveZCameraObject.transform.localPosition = new Vector3(0, 0, toLength);
			m_BasicPointToCameraLength = toLength;
		}
		CheckScrollLimit();
		//カメラ高度修正
		m_CameraCollisionObject.CheckInDiamond();

		//カメラから一定の距離で3dオブジェクトが消える対応
		foreach(Camera cam in m_Camera3D){
			// The near plane follows half the distance: at -30 it is 15, and at -15 it is 7.5.
			cam.nearClipPlane = m_MoveZCameraObject.transform.localPosition.z * -0.5f;
		}
	}

	/// <summary>
	/// Inputs above 180 are treated as negative angles. Both axes are clamped, then the default
	/// pitch is added back. Yaw is used as is.
	/// </summary>
	public void SetCameraAngle(float x, float y){
		if(x > 180){ x -= 360; }
		m_CameraAngle.x = Mathf.Clamp(x, m_LimitAngleX[0], m_LimitAngleX[1]);
		if(y > 180){ y -= 360; }
		m_CameraAngle.y = Mathf.Clamp(y, m_LimitAngleY[0], m_LimitAngleY[1]);
		
		m_TranslateObject.transform.localRotation = 
			Quaternion.Euler(m_DefaultCameraAngle.x + m_CameraAngle.x , m_CameraAngle.y, 0);
	}

	public void AddCameraAngle(float x, float y){
		SetCameraAngle(m_CameraAngle.x + x, m_CameraAngle.y + y);
	}

	public void Scroll(Vector3 vec){
		Vector3 pos = vec;
		pos.x *= -m_TranslateScale.x * AppGlobal.GetScreenSizeRatio().x;
		pos.z = pos.y * -m_TranslateScale.z * AppGlobal.GetScreenSizeRatio().y;
		pos.y = 0;
		// The screen-space step is mapped onto the ground and turned by the current yaw, then
		// divided down when zoomed in. For example, at -15 it is divided by 15 × 0.1 + 1 = 2.5.
		pos = Quaternion.Euler(0, m_CameraAngle.y, 0) * pos;
		//倍率リミット
		pos /= ((m_BasicPointToCameraLength - CAMERA_SETTING_LENGTH) * m_ScrollScale + 1) ;
		m_TranslateObject.transform.localPosition += pos;
		m_PrevMoveLength = pos;
	}

	public void SetPosition(Vector3 pos){
		m_TranslateObject.transform.localPosition = pos;
		m_PrevMoveLength = Vector3.zero;
	}

	//カメラの移動限界値
	public void CheckScrollLimit(){
		m_CameraCollisionObject.CheckInDiamond();
	}

	//見下し視点へ
	public void SetZoomoutAndUpward(){
		// Resets to the far distance and the maximum pitch, with yaw zeroed, immediately and
		// without a transition.
		m_BasicPointToCameraLength = m_LocalFar;
		m_MoveZCameraObject.transform.localPosition = new Vector3(0, 0, m_BasicPointToCameraLength);

		m_CameraAngle.x = m_LimitAngleX[1];
		m_CameraAngle.y = 0;
		
		m_TranslateObject.transform.localRotation = 
			Quaternion.Euler(m_DefaultCameraAngle.x + m_CameraAngle.x , m_CameraAngle.y, 0);
	}

	//見下ろし視点へ変更
	public bool SetMaxZoomOut(){

		//変更が行われない場合はスルー
		if(!m_City.SetBirdViewCameraSetting(true)){ return false; }

		//鳥観図へのズーム変更
		int index = Mathf.Clamp(CityAreaEx.GetOpenedLastFloor() - 1, 0, 2);
		// Opened floor 1 or lower uses entry 0, floor 2 uses entry 1, and floor 3 or higher uses
		// entry 2.
		BirdViewSettings settings = m_BirdViewSetting[index];
		
		SetBirdViewSettings( settings );
		m_PrevMoveLength = Vector3.zero;

		return true;
	}

	//見下ろし設定へ位置変更(中のみ)
	public void SetBirdViewSettings(BirdViewSettings settings){
		// The stored positive length is negated into local Z. The pose is only recorded here;
		// Update performs the motion.
		SetBirdViewSettings(-settings.m_Length, new Vector3(0, 0, settings.m_OffsetZ), 
		                                     Quaternion.Euler(settings.m_AngleX, 0, 0));
	}

	public void SetBirdViewSettings(float length, Vector3 pos, Quaternion q){
		// Records the current pose as the start point, so the interpolation begins from wherever
		// the camera is now.
		m_BirdViewBeforeLength = m_BasicPointToCameraLength;
		m_BirdViewBeforePosition = m_TranslateObject.transform.localPosition;
		m_BirdViewBeforeRotation = m_TranslateObject.transform.localRotation;

		m_BirdViewTargetLength = length;
		m_BirdViewTargetPosition = pos;
		m_BirdViewTargetRotation = q;

		m_BirdViewChangePastSecond = 0;
	}

	public void ReturnNormalSettings(Vector3 tap_screen){
		Vector3 tmppos;
		// The screen point is resolved to a ground position through CityArea. Nothing changes when
		// that fails.
		bool ret = m_City.gameObject.GetComponent<CityArea>().GetPositionFromScreen(tap_screen, out tmppos);

		if(ret){
			// The resolved point is turned -45° about Y to match the rotated frame used by the
			// movable diamond.
			Quaternion q = Quaternion.Euler(0, -45, 0);
			SetBirdViewSettings(m_LocalFar, q * tmppos, m_TranslateObject.transform.localRotation);
			m_BirdViewState = BIRDVIEW_STATE.OUT;
		}
	}
}
