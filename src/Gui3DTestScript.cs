/*
 * Model and effect viewer with touch and mouse camera control. Start reads the Model/files and
 * Effect/files text lists into two scroll lists and two name-to-path maps. Tapping an entry
 * replaces the single displayed object and frames the camera on it. A press records the start
 * point and the current camera orientation; Update then turns the drag offset into an orbit around
 * m_vLookAtPos, and two fingers pinch the orbit distance. A top menu slides in on any touch or
 * click and slides out after 60 seconds without one.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gui3DTestScript : MonoBehaviour
{
	/// <summary>
	/// Length of the finger arrays; only slots 0 and 1 are used, slot 0 for a drag and both for a
	/// pinch.
	/// </summary>
	private const int fingerMax = 10;
	private bool m_bCharViewSwitch = false;
	private bool m_bEffectViewSwitch = false;
	/// <summary>
	/// Inverse camera rotation at press time; drag rotation is applied on top of it, so each drag
	/// continues from the current view.
	/// </summary>
	private Quaternion m_qDragView = Quaternion.identity;
	private Vector3 m_vLookAtPos = Vector3.zero;
	private float m_fCameraDist = 10.0f;
	/// <summary>
	/// Largest bounding extent of the shown mesh; pinching stops the camera at 0.75 times this
	/// distance.
	/// </summary>
	private float m_fModelBoundingSphereRadius = 1.0f;
	private string m_sMotionName = string.Empty;

	string[] m_sMotionNameTable =
	{
		"act01",
		"act02",
		"act03",
		"act04",
		"act05",
		"act06",
		"act07",
		"act08",
		"act09",
		"act10",
		"act11",
		"act12",
		"act13",
		"didle_ao",
		"didle_ut",
		"down",
		"emo1",
		"emo2",
		"emo3",
		"emo4",
		"emo5",
		"emo6",
		"escape",
		"fear",
		"fuk_ao_lp",
		"fuk_b_st",
		"fuk_b_st02",
		"fuk_dwn_ao",
		"fuk_dwn_ut",
		"fuk_f_st",
		"fuk_ut_lp",
		"guard",
		"guard01_ed",
		"guard01_it",
		"guard01_lp",
		"guard02_ed",
		"guard02_it",
		"guard02_lp",
		"guard03_ed",
		"guard03_it",
		"guard03_lp",
		"g_imp_n",
		"g_imp_y",
		"idle",
		"numb_st",
		"numb_lp",
		"numb_ed",
		"kab_hit_ao",
		"kab_hit_ao2",
		"kab_hit_ut",
		"kab_hit_ut2",
		"oki_ao",
		"oki_ut",
		"rebirth",
		"run",
		"run_b",
		"run_l",
		"run_r",
		"sleep_st",
		"sleep_lp",
		"sleep_ed",
		"stun",
		"stun_st",
		"stun_lp",
		"stun_ed",
		"smn_st",
		"smn_ed",
		"use01",
		"use02",
		"walk_b",
		"walk_f",
		"walk_l",
		"walk_r",
		"yab_dw_d",
		"yab_dw_l",
		"yab_up_d",
		"yab_up_l",
		"yab_zuza",
		"yab_kb01",
		"yab_kb02",
		"yaf_dw_d",
		"yaf_dw_l",
		"yaf_up_d",
		"yaf_up_l",
		"yaf_zuza",
		"yaf_kb01",
		"yaf_kb02",
	};

	private Dictionary<string, string> m_sModelName;
	private Dictionary<string, string> m_sEffectName;
	private GameObject m_currentObject;
	public GameObject m_cListItem;
	public UIScrollList m_cCharScrollList;
	public UIScrollList m_cEffectScrollList;
	private int[] m_iLastFingerId;
	private Vector2[] m_vFingerDownPos;
	private Vector2 m_vPosition;
	/// <summary>
	/// Only width and height are set, each to half the screen. UpdatePosition divides by half of
	/// these, so a drag of a quarter of the screen maps to full deflection.
	/// </summary>
	private Rect m_rTouchZone;
	private bool m_bTapFlag;
	private bool m_bMouseDragFlag;
	private int m_iMotionNo;
	private float m_fFloatMenuTime;
	private int m_iFloatMenuMode;
	private Rect m_sMotionDrawRect;
	private GameObject m_TopMenu;

	public float EFFECT_SPEED = 1.0f;
	public float EFFECT_SCALE = 1.0f;

	void OnGUI()
	{
		if (m_sMotionName.Length != 0)
		{
			GUI.Label( m_sMotionDrawRect, "MotionName=" + m_sMotionName);
		}
	}

	// Use this for initialization
	void Start ()
	{
		Application.targetFrameRate = 60;

		m_sMotionDrawRect = new Rect(Screen.width/2 - 100 , Screen.height - 16, 200, 32);

		m_iLastFingerId = new int[fingerMax];
		m_vFingerDownPos = new Vector2[fingerMax];

		m_vPosition = Vector2.zero;
		m_rTouchZone.width = (float)(Screen.width / 2);
		m_rTouchZone.height = (float)(Screen.height / 2);

		Debug.Log(m_rTouchZone.ToString());

		string[] FilesName = {"Model/", "Effect/"};
		m_sModelName = new Dictionary<string, string>();
		m_sEffectName = new Dictionary<string, string>();
		int nIndex = 0;
		// nIndex follows the order of FilesName: index 0 fills the character list and index 1 the
		// effect list. It advances even when a list fails to load, so the two lists stay matched.
		foreach(string filename in FilesName)
		{
			string load_name = filename + "files";
			Object obj = ResourceManager.Load(load_name, typeof(TextAsset));
			if (obj)
			{
				TextAsset files = Instantiate(obj) as TextAsset;
				if (files)
				{
					char[] LineSep = {'\r', '\n'};
					string[] asset_files = files.text.Split(LineSep);
					foreach (string file in asset_files)
					{
						if (file.Length != 0)
						{
							// The display name is the text after the last slash, e.g. Model/a/b001
							// gives b001. It is the dictionary key, so two paths ending in the
							// same name make Add throw.
							string show_name = file.Remove(0, file.LastIndexOf('/')+1);
							switch (nIndex)
							{
							case 0:
								m_cCharScrollList.CreateItem(m_cListItem, show_name);
								m_sModelName.Add(show_name, file);
								break;
							case 1:
								m_cEffectScrollList.CreateItem(m_cListItem, show_name);
								m_sEffectName.Add(show_name, file);
								break;
							}
						}
					}
					Destroy(files);
				}
			}
			nIndex++;
		}
		m_cCharScrollList.gameObject.SetActive(m_bCharViewSwitch);
		m_cEffectScrollList.gameObject.SetActive(m_bEffectViewSwitch);

		m_TopMenu = GameObject.Find("TopMenu");
	}

	void OnDestroy()
	{
		if (m_currentObject)
		{
			Destroy(m_currentObject);
			m_currentObject = null;
		}
	}

	void ResetJoystick()
	{
		// Resets only the two slots the touch code uses; -1 marks a slot as free, so the next
		// touch claims it.
		for (int i = 0; i < 2; i++)
		{
			m_iLastFingerId[i] = -1;
			m_vFingerDownPos[i] = Vector2.zero;
		}
		m_vPosition = Vector2.zero;
	}

	void Update()
	{
		FloatMenuUpdate();
		int count = Input.touchCount;
		if (m_bTapFlag)
		{
			if ( count == 1)
			{
				for (int i = 0; i < count; i++)
				{
					Touch touch = Input.GetTouch(i);
					if (m_iLastFingerId[0] == -1)
					{
						m_iLastFingerId[0] = touch.fingerId;
						m_vFingerDownPos[0] = touch.position;
					}
					else if (m_iLastFingerId[0] == touch.fingerId)
					{
						UpdatePosition(touch.position);
					}
				}
			}
			else if (count >= 2)
			{
				bool bMove = true;
				for (int i = 0; i < 2; i++)
				{
					Touch touch = Input.GetTouch(i);
					// A changed finger id in either slot means a new pair: store the start points,
					// skip this frame's pinch and take the current camera distance as the pinch
					// base.
					if (m_iLastFingerId[i] != touch.fingerId)
					{
						m_iLastFingerId[i] = touch.fingerId;
						m_vFingerDownPos[i] = touch.position;
						bMove = false;
						m_fCameraDist = Vector3.Distance(m_vLookAtPos, Camera.main.transform.position);
					}
				}

				// ピンチ
				if (bMove)
				{
					float zero = Vector2.Distance(m_vFingerDownPos[1], m_vFingerDownPos[0]);
					float flast = Vector2.Distance(Input.GetTouch(1).position, Input.GetTouch(0).position);
					zero = Mathf.Max(1f, zero);
					flast = Mathf.Max(1f, flast);
					// Ratio of the start spread to the current spread, each floored at 1 pixel so
					// neither can be zero. Fingers moving from 100 to 200 pixels apart give 0.5,
					// halving a distance of 10 to 5.
					float pinchRate = zero / flast;
					float cameraDist = pinchRate * m_fCameraDist;
					cameraDist = Mathf.Max(m_fModelBoundingSphereRadius * 0.75f, cameraDist);
					Camera.main.transform.position = m_vLookAtPos + Camera.main.transform.forward * cameraDist;
				}
			}
			else if (count == 0)
			{
				m_bTapFlag = false;
				ResetJoystick();
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			m_bMouseDragFlag = false;
			ResetJoystick();
		}
		else if (m_bMouseDragFlag)
		{
			UpdatePosition((Vector2)Input.mousePosition);
		}
		else
		{
			// does nothing
		}

		if (m_bTapFlag || m_bMouseDragFlag)
		{
			Quaternion qRotate = Quaternion.identity;
			// Vertical offset tilts about X and horizontal offset turns about Y, each by up to 180
			// degrees at full deflection, before the press-time view is applied.
			qRotate *= Quaternion.AngleAxis(m_vPosition.y * 180.0f, Vector3.right);
			qRotate *= Quaternion.AngleAxis(-m_vPosition.x * 180.0f, Vector3.up);
			qRotate *= m_qDragView;

			var rotationMatrix = new Matrix4x4();
			rotationMatrix.SetTRS(Vector3.zero, qRotate, Vector3.one);
			// The third matrix row serves as the view axis. The camera is placed at its existing
			// distance behind the look-at point along that axis, so dragging orbits without
			// changing distance.
			var forward = new Vector3(rotationMatrix.m20, rotationMatrix.m21, rotationMatrix.m22);
			Camera.main.transform.rotation = Quaternion.Inverse(qRotate);

			float distance = Vector3.Distance(m_vLookAtPos, Camera.main.transform.position);
			Camera.main.transform.position = m_vLookAtPos - forward * distance;
		}
	}
	void UpdatePosition(Vector2 vPos) 
	{ 
		Vector2 vNewPosition = new Vector2(); 
  
		// Offset from the press point in quarter-screen units, clamped to -1..1. On a 1000-wide
		// screen, a 125-pixel move right gives 125 / 250 = 0.5.
		vNewPosition.x = ( vPos.x - m_vFingerDownPos[0].x ) / (m_rTouchZone.width/2); 
		vNewPosition.y = ( vPos.y - m_vFingerDownPos[0].y ) / (m_rTouchZone.height/2); 
  
		m_vPosition.x = Mathf.Clamp(vNewPosition.x, -1.0f, 1.0f); 
		m_vPosition.y = Mathf.Clamp(vNewPosition.y, -1.0f, 1.0f); 
	} 

	void Button1Tap()
	{
		m_bCharViewSwitch ^= true;
		m_cCharScrollList.gameObject.SetActive(m_bCharViewSwitch);
		m_bEffectViewSwitch = false;
		m_cEffectScrollList.gameObject.SetActive(m_bEffectViewSwitch);
	}

	void EffectListButtonTap()
	{
		m_bEffectViewSwitch ^= true;
		m_cEffectScrollList.gameObject.SetActive(m_bEffectViewSwitch);
		m_bCharViewSwitch = false;
		m_cCharScrollList.gameObject.SetActive(m_bCharViewSwitch);
	}

	void ListItemTap()
	{
		if (m_cCharScrollList)
		{
			// The tapped entry's label is the key into m_sModelName; the old object is destroyed
			// first, so only one object is shown.
			IUIObject uiObj = m_cCharScrollList.LastClickedControl;
			UIListItem item = uiObj as UIListItem;
			if (m_currentObject)
			{
				Destroy(m_currentObject);
				m_currentObject = null;
			}
			string medelName = m_sModelName[((UIButton)item).Text];
			if (medelName.Length != 0)
			{
				Object obj = ResourceManager.Load(medelName);
				if (obj)
				{
					m_currentObject = Instantiate(obj) as GameObject;
					if (m_currentObject.GetComponent<Animation>())
					{
						string name = "idle";
						AnimationState state = m_currentObject.animation[name];
						if (state)
						{
							m_currentObject.animation.Play(name);
						}
						ModelCenter();
						Debug.Log("ListItem Tap " + ((UIButton)item).Text);
					}
				}
			}
		}
	}

	void EffectListitemTap()
	{
		if( m_cEffectScrollList )
		{
			IUIObject uiObj = m_cEffectScrollList.LastClickedControl;
			UIListItem item = uiObj as UIListItem;
			if (m_currentObject)
			{
				Destroy(m_currentObject);
				m_currentObject = null;
			}
			string EffectName = m_sEffectName[((UIButton)item).Text];
			Debug.Log("EffectListItem Tap " + EffectName);
			Object obj = ResourceManager.Load(EffectName);
			m_currentObject = Instantiate(obj) as GameObject;
			// EFFECT_SCALE scales the transform and each particle system's start size, start speed
			// and gravity. EFFECT_SPEED sets the speed of every animation state and the playback
			// speed of every particle system.
			m_currentObject.transform.localScale = new Vector3(EFFECT_SCALE, EFFECT_SCALE, EFFECT_SCALE);
			ParticleSystem[] particle = m_currentObject.GetComponentsInChildren<ParticleSystem>();
			Animation[] animation = m_currentObject.GetComponentsInChildren<Animation>();
			foreach(ParticleSystem pt in particle)
			{
				pt.startSize *= EFFECT_SCALE;
				pt.startSpeed *= EFFECT_SCALE;
				pt.gravityModifier *= EFFECT_SCALE;
			}

			foreach(Animation anime in animation)
			{
				foreach(AnimationState state in anime)
				{
					state.speed = EFFECT_SPEED;
				}
			}

			foreach(ParticleSystem par in particle)
			{
				par.playbackSpeed = EFFECT_SPEED;
			}

			ModelCenter();
		}
	}

	void Button2Tap()
	{
		ModelCenter();
	}

	void Button3Tap()
	{
		if (m_currentObject)
		{
			// Plays the motion at the current index on layer 1 if the model has it, and shows its
			// index and name even when it is missing. It then advances, wrapping to 0 after the
			// last entry.
			string motion_name = m_sMotionNameTable[m_iMotionNo];
			AnimationState state = m_currentObject.animation[motion_name];
			if (state)
			{
				state.layer = 1;
				m_currentObject.animation.Play(motion_name);
			}
			m_sMotionName = string.Format("No{0} {1}", m_iMotionNo, motion_name);
			if (++m_iMotionNo >= m_sMotionNameTable.Length)
			{
				m_iMotionNo = 0;
			}
		}
	}

	private void TapPress()
	{
		ResetJoystick();

		if (Input.touchCount != 0)
		{
			m_bTapFlag = true;
		}
		else if (Input.GetMouseButtonDown(0))
		{
			m_bMouseDragFlag = true;
			m_vFingerDownPos[0] = (Vector2)Input.mousePosition;
		}
		m_qDragView = Quaternion.Inverse(Camera.main.transform.rotation);
	}

	void ModelCenter()
	{
		if (m_currentObject)
		{
			if (m_currentObject.GetComponent<Animation>())
			{
				m_currentObject.animation.Sample();
			}
			SkinnedMeshRenderer[] smr = m_currentObject.GetComponentsInChildren<SkinnedMeshRenderer>();
			int nCnt = 0;
			// Each skinned mesh resets the look-at point, radius and camera, so the last
			// renderer's bounds win. The camera faces +Z from 1.5 radii in front of the centre.
			foreach (SkinnedMeshRenderer mesh in smr)
			{
				Vector3 center = mesh.bounds.center;
				Vector3 extents = mesh.bounds.extents;
				m_fModelBoundingSphereRadius = Mathf.Max(Mathf.Max(extents.x, extents.y), extents.z);
				m_vLookAtPos = new Vector3(center.x, center.y, center.z);
				m_fCameraDist = m_fModelBoundingSphereRadius * 1.5f;	// スタート距離をスフィアの1.5倍
				Camera.main.transform.rotation = Quaternion.identity;
				Camera.main.transform.position = new Vector3(center.x, center.y, center.z - m_fCameraDist);
				Debug.Log("center=" + center + " extents=" + extents + "r=" + m_fModelBoundingSphereRadius);
				nCnt++;
			}
		}
		Debug.Log("test");
	}

	//-------------------------------------
	//タッチもしくはクリックでトップメニューを表示してフェードアウトの時間をセット.
	//メニュー操作が無くフェードアウトの時間が過ぎたらメニューを隠す.
	//-------------------------------------

	void FloatMenuIn()
	{
		// Any touch or click rearms the 60-second timer; MenuIn plays only when the menu is not
		// already in mode 2.
		m_fFloatMenuTime = 60.0f;
		if (m_iFloatMenuMode != 2)
		{
			m_iFloatMenuMode = 2;
			m_TopMenu.animation.Play("MenuIn");
			Debug.Log("FloatMenuIn");
		}
	}

	void FloatMenuUpdate()
	{
		m_fFloatMenuTime -= Time.deltaTime;
		// When the timer runs out, MenuOut plays once; mode 1 blocks replays while the timer keeps
		// counting below zero.
		if (m_fFloatMenuTime < 0 && m_TopMenu && (m_iFloatMenuMode != 1))
		{
			m_iFloatMenuMode = 1;
			m_TopMenu.animation.Play("MenuOut");
		}
		if (Input.touchCount != 0)
		{
			FloatMenuIn();
		}
		else if (Input.GetMouseButtonDown(0))
		{
			FloatMenuIn();
		}
	}

	void ButtonProfTap()
	{
		PerformanceScript ps;
		ps = GetComponent<PerformanceScript>();
		if ( ps )
		{
			ps.ProfileDisplayFlag = !ps.ProfileDisplayFlag;
		}
	}

	private void OnDrawGizmos()
	{
		// Draws a 21-by-21 unit grid of editor gizmo lines on the XZ plane, from -10 to 10.
		for (int i = -10; i <= 10; i++)
		{
			Gizmos.DrawLine(new Vector3(i, 0, -10), new Vector3(i, 0, 10));
		}
		for (int i = -10; i <= 10; i++)
		{
			Gizmos.DrawLine(new Vector3(-10, 0, i), new Vector3(10, 0, i));
		}
	}
}
