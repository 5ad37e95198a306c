/*
 * Drives Camera.main each frame from two camera parameter sets: m_tgt_data is loaded from
 * ActLoadData by camera id, and m_data eases toward it by m_tgt_data.rate. Update calls Exec,
 * which runs queued camera changes, timed or animation-ended switches, screen shake, right-stick
 * or auto yaw, target tracking and an optional additive camera animation. Exec then places the
 * camera behind the followed transform, pulled in by a sphere cast. SetCamera, SetForceCamera,
 * SetAddCamera and Shake only set state that later Exec calls consume. LateUpdate applies the
 * motion offset to this object while its own animation plays.
 */
using UnityEngine;

public class ActCamera : MonoBehaviour {

	public bool m_camera_new = true;
	public bool m_auto_camera = true;
	public ACT_CAMERA m_mode;
	public float CAMERA_DIST_MIN = 1.0f;
	public float PITCH_MIN = -5.0f;
	public float PITCH_MAX = 15.0f;
	public float CAMERA_SPEED = 80.0f;
	public float CAMERA_NEW_SPEED = 1.0f;
	public float CAMERA_NEW_MAX_SPEED = 120.0f;

	public int m_shake_time;
	public float m_shake_rate;
	public float m_counter;
	public float m_add_counter;
	/// <summary>
	/// Indexed by (int)m_add_mode to pick the animation clip that Exec or SetAddCamera plays on
	/// m_add_camera.
	/// </summary>
	public static string[] s_add_camera_name = {
		"ActMainCamera@camera_yure_15tate_lp_cam",
		"ActMainCamera@camera_yure_30tate_lp_cam",
	};
	public ACT_ADD_CAMERA m_add_mode;
	public float m_add_wait;
	public ACT_CHARA_TYPE m_add_chara_type;
	public int m_add_chara_index;
	public int m_change_wait;
	public ACT_CAMERA m_change_next;
	public bool m_y_lock_flag;
	public float m_add_ang_x;
	public float m_add_ang_y;
	public Vector3 m_mot_offset_pos;
	public float m_mot_offset_ang;
	public ActCameraData m_data;
	public ActCameraData m_tgt_data;

	public CActCharaBase m_target_chara;
	public ACT_CHARA_TYPE m_target_chara_type;
	public int m_target_chara_idx;
	public ACT_NODE m_target_chara_node;
	public CActCharaBase m_target_chara_lock;
	public ACT_CHARA_TYPE m_target_chara_type_lock;
	public int m_target_chara_idx_lock;
	public Vector3 m_target_door_pos;

	public float m_tgt_add_ang_y;

	public Vector3 m_tgt_pos;

	public float m_base_dist;

	public GameObject m_add_camera;
	public ActUIControllerScript UICtrl
	{
		set{ m_cUICtrl = value; }
		get{ return m_cUICtrl; }
	}

	public ActUIControllerScript m_cUICtrl;

	public Transform m_targetTransform;
	public Transform m_targetDoorTransform;
	public float m_targetDoorTime;
	public float m_targetUnlockTime;

	public float OITUKI_RATE_NORMAL = 1.0f;
	public float OITUKI_RATE_TARGET = 0.15f;

	private Vector3 m_CameraOffset = new Vector3(0.0f, 1.5f, 0.0f);
	public float ADD_KEY_ROT_Y = 0.5f;
	public float ASOBI_DIST = 0.5f;

	public float CAMERA_ADD_ANG_RATE = 0.9f;
	public float TARGET_UNLOCK_TIME = 0.3f;


	/// <summary>
	/// One row per shake type, indexed by (int)shake_type in Shake: column 0 is the shake length in
	/// Exec calls and column 1 is scaled by 0.002 into m_shake_rate. Example: row {4,5} gives 4
	/// frames at 0.01, so Exec offsets the camera by (0.04,0.04), (-0.03,-0.03), (-0.02,0.02),
	/// (0.01,-0.01), shrinking to nothing.
	/// </summary>
	public static int[,] s_act_camera_shake_tbl = new int[,]
{
	{  0,  0 },
	{  2, 10 },
	{  4,  5 },
	{  2, 15 },
	{  4, 10 },
	{  4, 20 },
};

	public static float ACT_CAMERA_MOTION_ADD_Z_SHIFT = -0.5f;

	// Use this for initialization
	public void Start () {
		m_mode = ACT_CAMERA.NORMAL;
		m_shake_time = 0;
		m_shake_rate = 0.0f;
		m_add_mode = ACT_ADD_CAMERA.NONE;
		m_add_counter = 0.0f;
		m_add_wait = 0.0f;
		m_change_wait = 0;
		m_change_next = ACT_CAMERA.NONE;
		m_y_lock_flag = false;
		m_add_ang_x = 0.0f;
		m_add_ang_y = 0.0f;
		m_mot_offset_pos = Vector3.zero;
		m_mot_offset_ang = 0.0f;
		m_target_chara = null;
		m_target_chara_type = ACT_CHARA_TYPE.NONE;
		m_target_chara_idx = -1;
		m_target_chara_node = ACT_NODE.NONE;
		m_target_chara_lock = null;
		m_target_chara_type_lock = ACT_CHARA_TYPE.NONE;
		m_target_chara_idx_lock = -1;
		m_tgt_add_ang_y = 0.0f;
		m_tgt_pos = Vector3.zero;
		m_base_dist = 0.0f;
		m_targetDoorTime = 0.0f;
		m_targetUnlockTime = 0.0f;

		m_tgt_data = new ActCameraData();
		m_data = new ActCameraData();
		// m_data starts as a copy of the target, so the first frames have nothing to ease and
		// m_base_dist matches the loaded distance.
		m_tgt_data.Copy(ActLoadData.GetActCameraData(ACT_CAMERA.NORMAL));
		m_data.Copy(m_tgt_data);
		m_base_dist = m_data.dist;

		m_cUICtrl = GameObject.Find("UI Camera").GetComponent<ActUIControllerScript>();

		m_add_camera = GameObject.Find("AddCamera");
	}

	// Update is called once per frame
	void Update () {
		Exec(0);
	}

	// Update is called once per frame
	void LateUpdate () {
		// After the animation has moved this object, its pose is turned by m_mot_offset_ang about
		// Y and shifted by m_mot_offset_pos. Because mmot is on the left, the new position is
		// m_mot_offset_pos plus the yaw-rotated old position.
		if( ActLoadData.IsLoaded() && animation.isPlaying ) {
			Quaternion qlocal = transform.rotation;
			Quaternion qmot = Quaternion.Euler(0.0f,m_mot_offset_ang,0.0f);
			qlocal = qmot * qlocal;
			Matrix4x4 mlocal = Matrix4x4.TRS(transform.position,transform.rotation,Vector3.one);
			Matrix4x4 mmot = Matrix4x4.TRS(m_mot_offset_pos,qmot,Vector3.one);
			mlocal = mmot * mlocal;
			transform.position = mlocal.GetColumn(3);
			transform.rotation = qlocal;
		}
	}

	/// <summary>
	/// force 1 uses a rate of 1, so every m_data field jumps straight to its target in this call.
	/// Update passes 0, so fields move by m_tgt_data.rate of the remaining gap per frame, e.g. rate
	/// 0.1 closes 10% each call.
	/// </summary>
	public void Exec(int force)
	{
		float rate = m_tgt_data.rate;
		if( force == 1 ) {
			  rate = 1.0f;
		}
		
		// m_change_wait counts Exec calls, not seconds. When it reaches zero the queued id is
		// applied through SetForceCamera, which snaps instead of easing.
		if( m_change_next != ACT_CAMERA.NONE ) {
			if( m_change_wait > 0 ) {
				m_change_wait--;
			}else{
				SetForceCamera(m_change_next,Vector3.zero,0.0f);
				m_change_wait = 0;
				m_change_next = ACT_CAMERA.NONE;
			}
		}

		// A door target lasts m_targetDoorTime seconds, then the transform is dropped and
		// door_flag stays false unless the camera type is TARGET_KOTEI.
		if( m_targetDoorTime > 0.0f ) {
			m_targetDoorTime -= Time.deltaTime;
			if( m_targetDoorTime <= 0.0f ) {
				m_targetDoorTransform = null;
			}
		}

		bool door_flag = false;
		Vector3 door_pos = Vector3.zero;
		if( m_targetDoorTransform != null ) {
			door_flag = true;
			door_pos = m_targetDoorTransform.position;
		}

		// TARGET_KOTEI aims at the fixed pos_x/pos_y/pos_z from the camera data, in the same way
		// as a door.
		if( m_tgt_data.type == ACT_CAMERA_TYPE.TARGET_KOTEI ) {
			door_flag = true;
			door_pos = new Vector3(m_tgt_data.pos_x,m_tgt_data.pos_y,m_tgt_data.pos_z);
		}


		float yure_x = 0.0f, yure_y = 0.0f;
		// Sign pattern follows m_shake_time % 4, so the offset flips direction each frame while
		// its size falls with the remaining count.
		if( m_shake_time > 0 ) {
			int mod = m_shake_time % 4;
			switch(mod) {
			case 0:
				yure_x = m_shake_rate * m_shake_time;
				yure_y = m_shake_rate * m_shake_time;
				break;
			case 1:
				yure_x = m_shake_rate * m_shake_time;
				yure_y = -m_shake_rate * m_shake_time;
				break;
			case 2:
				yure_x = -m_shake_rate * m_shake_time;
				yure_y = m_shake_rate * m_shake_time;
				break;
			case 3:
				yure_x = -m_shake_rate * m_shake_time;
				yure_y = -m_shake_rate * m_shake_time;
				break;
			}
			m_shake_time--;
		}

		// Advances 30 units per second, so m_tgt_data.time is read in 30ths of a second, e.g. time
		// 60 switches to next_id after about 2 seconds.
		m_counter += Time.deltaTime * 30.0f;

		// MOTION cameras ignore time and switch to next_id only once this object's animation has
		// stopped.
		if( m_tgt_data.type == ACT_CAMERA_TYPE.MOTION ) {
			if( animation.isPlaying == false ) {
				SetCamera(m_tgt_data.next_id,0,Vector3.zero,0.0f);
			}
		}else
		if( m_tgt_data.time != 0 ) {
			if( m_counter >= m_tgt_data.time ) {
				SetCamera(m_tgt_data.next_id,0,Vector3.zero,0.0f);
			}
		}

		// ASOBI_DIST is a dead zone around m_base_dist. The measured value is the length of the
		// camera-to-target vector after m_data.height is added to its y. Example: base 5, measured
		// 6 is clamped to 5.5, and the target distance moves 5% toward 5.5. Measured 4.8 is used
		// as is.
		if( m_auto_camera && m_targetTransform != null ) {
			Vector3 target_pos = m_targetTransform.position;
			Vector3 camera_pos = Camera.main.transform.position;
			Vector3 target_vec = target_pos - camera_pos;
			target_vec.y += m_data.height;
			float xz_dist = target_vec.magnitude;
			float asobi_dist = ASOBI_DIST;
			if( xz_dist < m_base_dist - asobi_dist || xz_dist > m_base_dist + asobi_dist ) {
				xz_dist = ActDef.Clampf(xz_dist,m_base_dist - asobi_dist,m_base_dist + asobi_dist);
				m_tgt_data.dist += ( xz_dist - m_tgt_data.dist ) * 0.05f;
			}else{
				m_tgt_data.dist = xz_dist;
			}
			m_data.dist = m_tgt_data.dist;
		}

		// angle_x and angle_y ease toward the loaded angles plus the added yaw and pitch, so stick
		// or tracking changes are kept across camera switches.
		m_data.dist += ( m_tgt_data.dist - m_data.dist ) * rate;
		m_data.height += ( m_tgt_data.height - m_data.height ) * rate;
		m_data.yoko += ( m_tgt_data.yoko - m_data.yoko ) * rate;
		m_data.okuyuki += ( m_tgt_data.okuyuki - m_data.okuyuki ) * rate;
		m_data.fovy_deg += ( m_tgt_data.fovy_deg - m_data.fovy_deg ) * rate;
		m_data.angle_x += ( m_tgt_data.angle_x + m_add_ang_x - m_data.angle_x ) * rate;
		m_data.angle_y += ( m_tgt_data.angle_y + m_add_ang_y - m_data.angle_y ) * rate;
		m_data.angle_z += ( m_tgt_data.angle_z - m_data.angle_z ) * rate;

		if( m_cUICtrl ) {
			// && binds tighter than ||, so this branch runs for auto camera on non-TARGET types,
			// or whenever a door transform is set.
			if( m_auto_camera && m_tgt_data.type != ACT_CAMERA_TYPE.TARGET && m_tgt_data.type != ACT_CAMERA_TYPE.TARGET_LOCK || m_targetDoorTransform != null ) {

				Vector3 target_pos = Vector3.zero;
				if( door_flag ) {
					target_pos = door_pos;
				}else
				if( m_targetTransform != null ) {
					target_pos = m_targetTransform.position;
				}

				float dx = target_pos.x - transform.position.x;
				float dz = target_pos.z - transform.position.z;
				float angy = ActDef.RADtoDEG(ActDef.ActATan2(dx,dz));

				// If the aim yaw and m_add_ang_y lie on opposite sides of ±90, m_add_ang_y is
				// shifted by 360 so the blend takes the short way. Example: aim 170 with added
				// -170 becomes 190, a gap of -20 instead of 340.
				if( angy >= 0.0f ) {
					if( m_add_ang_y < -90.0f ) {
						m_add_ang_y = 360.0f + m_add_ang_y;
					}
				}else{
					if( m_add_ang_y > 90.0f ) {
						m_add_ang_y = m_add_ang_y - 360.0f;
					}
				}
				
				// Closes CAMERA_ADD_ANG_RATE of the yaw gap per frame. m_data.angle_y is then
				// shifted into the same half as m_add_ang_y before SetForceAngleCameraPos
				// overwrites it.
				float angc = (angy - m_add_ang_y) * CAMERA_ADD_ANG_RATE;
				m_add_ang_y += angc;
				if( m_add_ang_y >= 0.0f ) {
					if( m_data.angle_y < -90.0f ) {
						m_data.angle_y = 360.0f + m_data.angle_y;
					}
				}else{
					if( m_data.angle_y > 90.0f ) {
						m_data.angle_y = m_data.angle_y - 360.0f;
					}
				}
				SetForceAngleCameraPos(m_add_ang_y);

				// Outside door aiming, a stick x beyond ±0.5 adds yaw at xv*CAMERA_NEW_SPEED
				// degrees per second, clamped to ±CAMERA_NEW_MAX_SPEED.
				float xv = m_cUICtrl.m_cStickRight.transform.localPosition.x;
				if( ActDef.ActAbsF(xv) > 0.5f && door_flag == false ) {
					float add_y = xv * CAMERA_NEW_SPEED;
					add_y = ActDef.Clampf(add_y,-CAMERA_NEW_MAX_SPEED,CAMERA_NEW_MAX_SPEED);
					m_add_ang_y += add_y * Time.deltaTime;
					SetForceAngleCameraPos(m_add_ang_y);
				}
			}else{
				// Manual yaw: m_camera_new reads the right stick position as above, otherwise
				// AxisRight.x scaled by CAMERA_SPEED degrees per second.
				if( m_camera_new ) {
					float xv = m_cUICtrl.m_cStickRight.transform.localPosition.x;
					float add_y = xv * CAMERA_NEW_SPEED;
					add_y = ActDef.Clampf(add_y,-CAMERA_NEW_MAX_SPEED,CAMERA_NEW_MAX_SPEED);
					m_add_ang_y += add_y * Time.deltaTime;
				}else{
					m_add_ang_y += m_cUICtrl.AxisRight.x * Time.deltaTime * CAMERA_SPEED;
				}
			}
		}

		// By the braces, the else below pairs with the TARGET_LOCK test. The dead-target check
		// inside applies only to TARGET_LOCK, and TARGET is handled in its own branch.
		if( door_flag == false ) {
			if( m_tgt_data.type == ACT_CAMERA_TYPE.TARGET_LOCK ) {
				if( m_target_chara_lock != null && m_target_chara_lock.IsCalc() ) {
					float dx = m_target_chara_lock.m_model.m_pos.x - transform.position.x;
					float dz = m_target_chara_lock.m_model.m_pos.z - transform.position.z;
					m_add_ang_y = ActDef.RADtoDEG(ActDef.ActATan2(dx,dz));
					if( m_add_ang_y >= 0.0f ) {
					if( m_data.angle_y < -90.0f ) {
						m_data.angle_y = 360.0f + m_data.angle_y;
					}
				}else{
					if( m_data.angle_y > 90.0f ) {
						m_data.angle_y = m_data.angle_y - 360.0f;
					}
				}
			}
			// A target that stays not alive for TARGET_UNLOCK_TIME seconds is cleared and
			// ActMain.SetAutoTarget is called. The timer grows only while the target is not alive.
			if( m_target_chara != null && !m_target_chara.IsCalc_live() ) {
				if( m_targetUnlockTime >= TARGET_UNLOCK_TIME ) {
					m_target_chara_type = ACT_CHARA_TYPE.NONE;
					m_target_chara_idx = -1;
					m_target_chara_node = ACT_NODE.NONE;
					m_target_chara = null;
					ActMain.SetAutoTarget();
					m_targetUnlockTime = 0.0f;
				}else{
					m_targetUnlockTime += Time.deltaTime;
				}
			}
		}else
			if( m_tgt_data.type == ACT_CAMERA_TYPE.TARGET ) {
				if( m_target_chara != null ) {
					if( m_target_chara.IsCalc_live() && m_target_chara.m_no_target_flag == false ) {
						float dx = m_target_chara.m_model.m_pos.x - transform.position.x;
						float dz = m_target_chara.m_model.m_pos.z - transform.position.z;
						m_add_ang_y = ActDef.RADtoDEG(ActDef.ActATan2(dx,dz));
						if( m_add_ang_y >= 0.0f ) {
							if( m_data.angle_y < -90.0f ) {
								m_data.angle_y = 360.0f + m_data.angle_y;
							}
						}else{
							if( m_data.angle_y > 90.0f ) {
								m_data.angle_y = m_data.angle_y - 360.0f;
							}
						}
					}else{
						if( m_targetUnlockTime >= TARGET_UNLOCK_TIME ) {
							SetCamera(m_tgt_data.next_id,0,Vector3.zero,0.0f);
							m_target_chara_type = ACT_CHARA_TYPE.NONE;
							m_target_chara_idx = -1;
							m_target_chara_node = ACT_NODE.NONE;
							m_target_chara = null;
							ActMain.SetAutoTarget();
							m_targetUnlockTime = 0.0f;
						}else{
							m_targetUnlockTime += Time.deltaTime;
						}
					}
				}else{
					// With no target at all, the switch to next_id happens at once, and the unlock
					// timer and ActMain.SetAutoTarget are not touched.
					SetCamera(m_tgt_data.next_id,0,Vector3.zero,0.0f);
					m_target_chara_type = ACT_CHARA_TYPE.NONE;
					m_target_chara_idx = -1;
					m_target_chara_node = ACT_NODE.NONE;
				}
			}
		}

		Vector3 add_pos = Vector3.zero;
		Quaternion add_quat = Quaternion.identity;
		// m_add_wait also counts 30 units per second. Once the clip stops, add mode returns to
		// NONE and no further offset is taken.
		if( m_add_mode != ACT_ADD_CAMERA.NONE ) {
			if( m_add_wait > 0 ) {
				m_add_wait -= Time.deltaTime * 30.0f;
				if( m_add_wait <= 0.0f ) {
					m_add_camera.animation.Play(s_add_camera_name[(int)m_add_mode]);
				}
			}else{
				if( m_add_camera.animation.isPlaying == false ) {
					m_add_mode = ACT_ADD_CAMERA.NONE;
				}else{
					add_pos = m_add_camera.transform.position;
					add_quat = m_add_camera.transform.rotation;
					// The yaw is turned by 180 before its Euler angles are added to the main
					// rotation. The z of add_pos is not used below.
					add_quat = Quaternion.Euler(add_quat.eulerAngles.x,add_quat.eulerAngles.y-180.0f,add_quat.eulerAngles.z);
				}
			}
		}


		// The offset's y holds height, shake and the additive offset. Its z is okuyuki only.
		m_CameraOffset.Set(m_data.yoko+yure_x+add_pos.x,m_data.height+yure_y+add_pos.y,m_data.okuyuki);
		Camera.main.transform.rotation = Quaternion.Euler(m_data.angle_x + add_quat.eulerAngles.x,m_data.angle_y + add_quat.eulerAngles.y,m_data.angle_z + add_quat.eulerAngles.z);
		Camera.main.fieldOfView = m_data.fovy_deg;

		if(m_targetTransform)
		{
			Vector3 target_pos = m_targetTransform.position;
			target_pos += m_CameraOffset;

			// Desired position lies dist back along the view from the offset target. A 0.5-radius
			// sphere cast on layer 18 from the target backward finds anything in between.
			Vector3 atpos = target_pos - Camera.main.transform.forward * m_data.dist;
			float atpos_y = atpos.y;
			RaycastHit hit;
			int	mask = 1<<18;
			if(Physics.SphereCast(target_pos,0.5f,-Camera.main.transform.forward, out hit,m_data.dist,mask))
			{
				// Pulled in to the hit distance but never closer than CAMERA_DIST_MIN, e.g. a hit
				// at 0.6 with the default 1.0 gives 1.0.
				atpos = target_pos - Camera.main.transform.forward * Mathf.Max(CAMERA_DIST_MIN,hit.distance);
				// With m_y_lock_flag, the camera keeps its unobstructed height, and the pitch is
				// recomputed from the height gap over the horizontal distance so it still looks at
				// the target.
				if( m_y_lock_flag ) {
					float dx = target_pos.x - atpos.x;
					float dz = target_pos.z - atpos.z;
					float dy = ActDef.ActAbsF(target_pos.y - atpos_y);
					float dist_xz = ActDef.ActSqrt(dx*dx+dz*dz);
					float camera_dist_angle_x = ActDef.RADtoDEG(ActDef.ActATan2(dy,dist_xz));
					Camera.main.transform.rotation = Quaternion.Euler(camera_dist_angle_x,m_data.angle_y,m_data.angle_z);
					atpos.y = atpos_y;
				}
			}
			m_tgt_pos = atpos;

			// Moves this fraction of the gap per frame: 1.0 snaps for normal cameras, while 0.15
			// trails for TARGET and TARGET_LOCK.
			float oituki_rate = OITUKI_RATE_NORMAL;
			if( m_tgt_data.type == ACT_CAMERA_TYPE.TARGET || m_tgt_data.type == ACT_CAMERA_TYPE.TARGET_LOCK ) {
				oituki_rate = OITUKI_RATE_TARGET;
			}
			Camera.main.transform.position += ( m_tgt_pos - Camera.main.transform.position ) * oituki_rate;
			Vector3 pos = Camera.main.transform.position;
			pos.Set(Camera.main.transform.position.x,m_tgt_pos.y,Camera.main.transform.position.z);
		}

	}

	/// <summary>
	/// Sets yaw and places the camera at once with the same sphere cast as Exec, without easing.
	/// Values of 360 or more lose 360 once, and negative values are kept.
	/// </summary>
	public void SetForceAngleCameraPos(float add_ang_y)
	{
		m_add_ang_y = add_ang_y;
		if( m_add_ang_y >= 360.0f ) {
			m_add_ang_y -= 360.0f;
		}
		m_data.angle_y = m_add_ang_y;
		Camera.main.transform.rotation = Quaternion.Euler(m_data.angle_x,m_data.angle_y,m_data.angle_z);

		if(m_targetTransform)
		{
			Vector3 target_pos = m_targetTransform.position;
			target_pos += m_CameraOffset;

			Vector3 atpos = target_pos - Camera.main.transform.forward * m_data.dist;
			float atpos_y = atpos.y;
			Vector3 forward = Camera.main.transform.forward;
			RaycastHit hit;
			int	mask = 1<<18;
			if(Physics.SphereCast(target_pos,0.5f,-forward, out hit,m_data.dist,mask))
			{
				atpos = target_pos - forward * Mathf.Max(CAMERA_DIST_MIN,hit.distance);
				if( m_y_lock_flag ) {
					float dx = target_pos.x - atpos.x;
					float dz = target_pos.z - atpos.z;
					float dy = ActDef.ActAbsF(target_pos.y - atpos_y);
					float dist_xz = ActDef.ActSqrt(dx*dx+dz*dz);
					float camera_dist_angle_x = ActDef.RADtoDEG(ActDef.ActATan2(dy,dist_xz));
					Camera.main.transform.rotation = Quaternion.Euler(camera_dist_angle_x,m_data.angle_y,m_data.angle_z);
					atpos.y = atpos_y;
				}
			}
			m_tgt_pos = atpos;
			Camera.main.transform.position = m_tgt_pos;
		}
	}

	/// <summary>
	/// Loads the camera id and starts its motion clip only if cmt_id is not NONE. Exec(1) then
	/// snaps m_data to the new target in the same call.
	/// </summary>
	public void SetForceCamera(ACT_CAMERA id, Vector3 offset_pos, float offset_ang)
	{
		m_tgt_data.Copy(ActLoadData.GetActCameraData(id));
		m_base_dist = m_tgt_data.dist;
		m_mode = id;
		m_counter = 0.0f;
		m_mot_offset_pos = offset_pos;
		m_mot_offset_ang = offset_ang;
		SetForceAngleCameraPos(m_add_ang_y);

		if(m_tgt_data.type == ACT_CAMERA_TYPE.MOTION && m_tgt_data.cmt_id != ACT_CAM_MOT_ID.NONE )
		{
			string tNAME = ActLoadData.GetMotionName(m_tgt_data.cmt_id);
			animation.Play(tNAME);
		}
		Exec(1);
	}

	/// <summary>
	/// With wait 0, the data is applied but not snapped, so Exec eases into it. A nonzero wait
	/// queues the id for Exec, which later applies it through SetForceCamera.
	/// </summary>
	public void SetCamera(ACT_CAMERA id, int wait, Vector3 offset_pos, float offset_ang)
	{
		if( wait == 0 ) {
			m_tgt_data.Copy(ActLoadData.GetActCameraData(id));
			m_base_dist = m_tgt_data.dist;
			m_mode = id;
			m_counter = 0.0f;
			m_mot_offset_pos = offset_pos;
			m_mot_offset_ang = offset_ang;
			SetForceAngleCameraPos(m_add_ang_y);
			if(m_tgt_data.type == ACT_CAMERA_TYPE.MOTION )
			{
				string tNAME = ActLoadData.GetMotionName(m_tgt_data.cmt_id);
				animation.Play(tNAME);
			}
		}else{
			m_change_wait = wait;
			m_change_next = id;
		}
	}

	/// <summary>
	/// Records which character owns the additive camera. A wait of 0 or less plays the clip now,
	/// otherwise Exec counts m_add_wait down.
	/// </summary>
	public void SetAddCamera(ACT_ADD_CAMERA id, int wait, ACT_CHARA_TYPE chara_type, int chara_index)
	{
		m_add_mode = id;
		m_add_counter = 0.0f;
		m_add_wait = wait;
		m_add_chara_type = chara_type;
		m_add_chara_index = chara_index;
		if( wait <= 0 ) {
			m_add_camera.animation.Play(s_add_camera_name[(int)m_add_mode]);
		}
	}

	/// <summary>
	/// Clears add mode only for the owning character. A clip already playing on m_add_camera is not
	/// stopped, Exec just stops reading it.
	/// </summary>
	public void ResetAddCamera(ACT_CHARA_TYPE chara_type, int chara_index)
	{
		if( m_add_chara_type == chara_type && m_add_chara_index == chara_index ) {
			m_add_counter = 0.0f;
			m_add_mode = ACT_ADD_CAMERA.NONE;
			m_add_counter = 0.0f;
			m_add_wait = 0.0f;
			m_add_chara_type = ACT_CHARA_TYPE.NONE;
			m_add_chara_index = -1;
		}
	}

	/// <summary>
	/// A debug HIT_CAMERA_SHAKE that is not NONE overrides every requested type. Types outside
	/// NONE..NUM leave any current shake running.
	/// </summary>
	public void Shake(ACT_CAMERA_SHAKE shake_type)
	{
		if( ActMain.DBGPRM.HIT_CAMERA_SHAKE != ACT_CAMERA_SHAKE.NONE ) {
			shake_type = ActMain.DBGPRM.HIT_CAMERA_SHAKE;
		}
		if( shake_type <= ACT_CAMERA_SHAKE.NONE || shake_type >= ACT_CAMERA_SHAKE.NUM ) {
			return;
		}
		m_shake_time = s_act_camera_shake_tbl[(int)shake_type,0];
		m_shake_rate = s_act_camera_shake_tbl[(int)shake_type,1] * 0.002f;
	}
}
