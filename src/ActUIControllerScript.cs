/*
 * Turns touches on this UI camera into pad input and screen overlays for the action scene.
 * PressStick and PressTargetButton start a stick drag or target press. Each Update then keeps or
 * drops that state by looking for a touch within a radius of the control. KeyPushCheck moves the
 * left stick. StickMoveLmit turns stick offsets into axes, which are merged with the keyboard axes
 * into ActDef.SetControler. ButtonPushCheck refreshes the held attack buttons and tells a
 * target-button tap from a long press. The remaining tap handlers forward to ActMain and close
 * tutorial balloons, and the placement methods project player markers and chat balloons from world
 * positions onto the screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.ObjectModel;

public class ActUIControllerScript : MonoBehaviour
{
	public GameObject m_cStickLeft;
	public GameObject m_StickLeftFrame;
	public GameObject m_cStickRight;
	public GameObject m_Controller;
	public GameObject m_AttackBtn;
	public GameObject m_AttackBtnFrame;
	public GameObject[]	m_AttackBtnList;
	public GameObject	m_TgtButton;

	public UIManager m_UIManager;

	/*************************************************
	* インターフェイス
	*************************************************/
	
	public Vector2 AxisLeft{
		get {return m_vAxisLeft;}
	}
	public Vector2 AxisRight{
		get {return m_vAxisRight;}
	}
	public GameObject TargetObject {
		get { return m_cTargetObject; }
		set { m_cTargetObject = value; }
	}


	/*************************************************
	* 内部処理
	*************************************************/
	private GameObject	m_cTargetObject = null;
	private bool		m_bRevertFogState = false;
	/// <summary>
	/// Local-space stick distance that gives a full axis of 1. StickMoveLmit clamps the stick here
	/// and treats offsets up to 10% of it (10 units) as a dead zone.
	/// </summary>
	private float		c_fStickRange 	= 100f;
	private Vector2		m_vAxisLeft 	= Vector2.zero;
	private Vector2		m_vAxisRight 	= Vector2.zero;
	/// <summary>
	/// World position of the finger driving the stick. KeyPushCheck accepts a touch only within
	/// STICK_GAP_RADIUS of it, so a touch farther away counts as a release.
	/// </summary>
	private Vector3		m_oldStickPos 	= Vector3.zero;
	/// <summary>
	/// Set by PressStick and cleared by KeyPushCheck once no touch qualifies. While it is false,
	/// the stick is not updated from touches.
	/// </summary>
	private bool		m_bDragStart	= false;

	/// <summary>
	/// Seconds the target button has been held. It is compared to TGT_LONG_PUSH_TIME in
	/// ButtonPushCheck.
	/// </summary>
	public float		m_long_push_timer = 0f;
	/// <summary>
	/// Set by PressTargetButton. It stays set until ButtonPushCheck settles the press as a tap or a
	/// long press.
	/// </summary>
	public bool			m_tgt_push_flag = false;
	/// <summary>
	/// Double-tap window for TapCharacterController. It counts down in ButtonPushCheck and a second
	/// tap counts only while it is above zero.
	/// </summary>
	public float		m_tap_timer = 0f;

	//-----------------------------
	// キャラ状態表示
	//-----------------------------
	[SerializeField]
	protected PackedSprite[] spritePlayerMakers = new PackedSprite[4];	// キャラマーカー。
	[SerializeField]
	protected ActChatBalloon[] objectChatBalloons = new ActChatBalloon[4];	// キャラのチャットバルーン。
	/// <summary>
	/// Offsets above this transform for friend balloons. CalcTranslateChatBalloon(int) indexes the
	/// table with the UI slot minus one, so only slots 1 to 3 map to an entry.
	/// </summary>
	protected static readonly ReadOnlyCollection<float> posY2D_FriendBalloons =
		Array.AsReadOnly(
			new float[]{
				 200.0f,	// 【2～3参加時バックアップ】プレイヤー２。
				 120.0f,	// 【2～3参加時バックアップ】プレイヤー３。
				  40.0f,	// 【2～3参加時バックアップ】プレイヤー４。
			});



	//*******************************************
	//初期化処理
	//*******************************************
	void Awake ()
	{
		// Clearing nothing lets this camera draw over the frame already rendered. Untagging it
		// stops Camera.main, used in Start, from resolving to this camera.
		Camera myCamera = GetComponent<Camera> ();
		if (myCamera) {
			// カメラのクリアフラグを変更
			myCamera.clearFlags = CameraClearFlags.Nothing;
			myCamera.tag = "Untagged";
		}
	
		if (m_UIManager != null)
			m_UIManager.LockInput();
	}

	//------------------------
	// Use this for initialization
	//------------------------
	void Start ()
	{
		// マーカー表示のリセット。
		foreach ( PackedSprite sprite_marker in spritePlayerMakers ){
			// Every slot of both arrays must be assigned, because each element is dereferenced
			// here. SetActivePlayerMaker and OpenChatBalloon show them again later.
			sprite_marker.gameObject.SetActive(false);
		}
		// チャットバルーンのリセット。
		foreach ( ActChatBalloon chatballoon in objectChatBalloons ){
			chatballoon.gameObject.SetActive(false);
		}
		Camera myCamera = GetComponent<Camera> ();
		myCamera.orthographicSize = AppGlobal.GetStandardOrthographicSize ();

		// Falls back to lookups by hierarchy path under this object's own name when the inspector
		// fields are empty.
		if ( m_cStickLeft == null )
			m_cStickLeft = GameObject.Find(name + "/Controller/Circle/Stick");

		if ( m_cStickRight == null )
			m_cStickRight = GameObject.Find(name + "/BG");

		// Hands this controller to the ActCamera on the main camera, if that component is present.
		ActCamera cActCam = Camera.main.GetComponent<ActCamera>();
		if (cActCam)
			cActCam.UICtrl = this;

		StartCoroutine(ExecuteButtonDisable());
	}

	/// <summary>
	/// Polls once per frame until the attack button has a BoxCollider, then disables that collider
	/// once. If no collider is ever added, the coroutine keeps waiting.
	/// </summary>
	IEnumerator ExecuteButtonDisable ()
	{
		BoxCollider bc = null;
		while((bc = m_AttackBtn.GetComponent<BoxCollider>()) == null) {
			yield return null;
		}

		bc.enabled = false;
	}


	//------------------------
	// Update is called once per frame
	//------------------------
	void Update ()
	{
		// KeyPushCheck runs first so that StickMoveLmit reads and clamps the stick position set
		// from this frame's touch.
		KeyPushCheck ();

		m_vAxisLeft  = StickMoveLmit (m_cStickLeft);
		m_vAxisRight = StickMoveLmit (m_cStickRight);

		Vector3 vMove = new Vector3(Input.GetAxis ("Horizontal"), 0, Input.GetAxis ("Vertical"));

		// Keyboard and stick are added, not chosen between, and stick y drives z. For example,
		// keyboard x of 1 plus stick x of 1 sends 2 on x.
		vMove += new Vector3 (AxisLeft.x, 0f, AxisLeft.y);
		ActDef.SetControler(new Vector3(vMove.x, 0f, vMove.z));

		ButtonPushCheck ();
	}

	void OnPreRender ()
	{
		// Fog is switched off only while this camera renders. OnPostRender puts the saved value
		// back, so other cameras still render with it.
		m_bRevertFogState = RenderSettings.fog;

		RenderSettings.fog = false;
	}
	void OnPostRender ()
	{
		RenderSettings.fog = m_bRevertFogState;
	}


	void KeyPushCheck ()
	{
		if (m_bDragStart) {
			bool push_on = false;
			Camera myCamera = GetComponent<Camera> ();
			if (Input.touchCount != 0) {
				Vector3 pos = m_StickLeftFrame.transform.position;
				if (ActMain.CTLPRM != null) {
					float radius = ActMain.CTLPRM.STICK_RADIUS;
					float push_pos_def = 0f;
					// Finds the touch nearest the stick frame among those closer than
					// STICK_RADIUS, with -1 meaning none. With a radius of 50 and touches at
					// distances 30 and 20, the second touch wins.
					int t_no = -1;
					// タッチした座標からだいたいの位置を割り出す。
					for (int i = 0; i < Input.touchCount; i++) {
						// タッチの位置
						var ray = myCamera.ScreenPointToRay(Input.GetTouch(i).position);
						// The ray origin is used as the touch's world position, so it can be
						// compared with transform positions.
						Vector3 tap_pos = ray.origin;
						// タッチ座標と開始座標の差
						Vector3 dis = tap_pos - pos;
						// ドラッグ開始地点に近いか
						if (t_no == -1 || push_pos_def > dis.magnitude) {
							// 有効範囲内か
							if (dis.magnitude < radius) {
								t_no = i;
								push_pos_def = dis.magnitude;
							}
						}
					}
					if (t_no != -1) {
						var ray = myCamera.ScreenPointToRay(Input.GetTouch(t_no).position);
						Vector3 tap_pos = ray.origin;
						// The chosen touch must also stay within STICK_GAP_RADIUS of the last
						// stick position. A finger that jumps farther is treated as lifted.
						Vector3 dis = (m_oldStickPos - tap_pos);
						// 最低押し込み量を超えていた場合動かす
						if (dis.magnitude < ActMain.CTLPRM.STICK_GAP_RADIUS) {
							// スティック位置更新
							UpdateStickLeft (tap_pos);
							push_on = true;
						}
					}
				}
			}
			// 移動中に指がどこいっちゃった状態になったら == 指が画面から離れた状態。タップする前にスティックを戻す。
			if (!push_on) {
				// On release the stick snaps back to the centre, so StickMoveLmit returns zero
				// from the next read.
				m_bDragStart = false;
				m_cStickLeft.transform.localPosition = Vector3.zero;
			}
		}
	}

	// ボタンの処理
	void ButtonPushCheck ()
	{
		// Pad slots 4 to 7 match m_AttackBtnList 0 to 3. push is one-shot: a TapAttack handler's
		// push survives only until this loop runs.
		for (int i = 4; i <= 7; i++) {
			ActDef.m_act_pad.push[i] = false;

			// ボタンを押してた時の保持処理
			if (ActDef.m_act_pad.now [i]) {
				bool push_on = false;
				Camera myCamera = GetComponent<Camera> ();

				// タッチ全探査
				if (Input.touchCount != 0) {
					// ボタンが押されているかの状態
					ActDef.m_act_pad.now [i] = true;
					// ボタンの位置
					Vector3 pos = m_AttackBtnList [i - 4].transform.position;
					ActControlParam cfg_prm = ActMain.CTLPRM;
					if (cfg_prm != null) {
						float radius = cfg_prm.BUTTON_RADIUS;
						float push_pos_def = 0f;
						int t_no = -1;
						// タッチした座標からだいたいの位置を割り出す。
						for (int ii = 0; ii < Input.touchCount; ii++) {
							// タッチの位置
							var ray = myCamera.ScreenPointToRay(Input.GetTouch(ii).position);
							Vector3 tap_pos = ray.origin;
							// タッチ座標とボタンの差
							Vector3 dis = tap_pos - pos;
							// ボタンから近いか
							if (t_no == -1 || push_pos_def > dis.magnitude) {
								// 有効範囲内か
								if (dis.magnitude < radius) {
									t_no = ii;
									push_pos_def = dis.magnitude;
								}
							}
						}
						if (t_no != -1) {
							push_on = true;
						}
					}
				}

				// ボタンのタッチが離れているかどうか
				if (!push_on)
					ActDef.m_act_pad.now [i] = false;
			}
		}

		// Runs the same nearest-touch search around the target button using TGT_BUTTON_RADIUS,
		// where t_no of -1 means the finger is gone.
		if (m_tgt_push_flag) {
			// ボタンの処理
			Camera myCamera = GetComponent<Camera> ();
			Vector3 pos = m_TgtButton.transform.position;
			float push_pos_def = 0f;
			int t_no = -1;
			// タッチ全探査
			if (Input.touchCount != 0) {
				if (ActMain.CTLPRM != null) {
					float radius = ActMain.CTLPRM.TGT_BUTTON_RADIUS;
					// タッチした座標からだいたいの位置を割り出す。
					for (int ii = 0; ii < Input.touchCount; ii++) {
						// タッチの位置
						var ray = myCamera.ScreenPointToRay(Input.GetTouch(ii).position);
						Vector3 tap_pos = ray.origin;
						// タッチ座標とボタンの差
						Vector3 dis = tap_pos - pos;
						// ボタンから近いか
						if (t_no == -1 || push_pos_def > dis.magnitude) {
							// 有効範囲内か
							if (dis.magnitude < radius) {
								t_no = ii;
								push_pos_def = dis.magnitude;
							}
						}
					}
				}
			}

			ActControlParam cfg_prm = ActMain.CTLPRM;
			if (cfg_prm != null) {
				// ボタンのタッチが離れているかどうか
				if (t_no != -1) {
					// While the button is held the timer accumulates. Once it reaches
					// TGT_LONG_PUSH_TIME, the long press clears the target and ends the press
					// without a tap. Lifting the finger earlier counts as a tap. If CTLPRM is
					// null, the press is never settled.
					m_long_push_timer += Time.deltaTime;
					if (m_long_push_timer >= cfg_prm.TGT_LONG_PUSH_TIME) {
						// 長押し終了
						m_tgt_push_flag = false;
						m_long_push_timer = 0f;
						// ターゲットクリアさせる
						ActMain.ResetTarget();

						// Balloon 9 closes only after TapTargetButton has set
						// m_lock_long_draw_flag, meaning a tap has come before this long press.
						if ( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
						     ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING)
						{
							if ( ActMain.m_ui != null && ActMain.m_ui.m_lock_long_draw_flag ){
								if ( ActMain.m_ui.m_tut_fukidashi[9] != null ){
									ActMain.m_ui.m_tut_fukidashi[9].SetExit();
								}
							}
						}
					}
				}
				else
				{
					// A release before the long-press time is handled as an ordinary target tap.
					TapTargetButton();
					m_tgt_push_flag = false;
					m_long_push_timer = 0f;
				}
			}
		}

		// Counts down the double-tap window that TapCharacterController opens.
		if ( m_tap_timer > 0) {
			m_tap_timer -= Time.deltaTime;
		}

	}

	// ------------------------- スティック移動処理
	void UpdateStickLeft (Vector3 tap_pos)
	{
		// Converts the world tap position into the stick's local offset: relative to the
		// controller, with z dropped, minus the frame's local position.
		Vector3 pos = m_Controller.transform.position;
		Vector3 wpos = tap_pos-pos;
		Vector3 move = new Vector3(wpos.x, wpos.y, 0);
		move -= m_StickLeftFrame.transform.localPosition;
		m_cStickLeft.transform.localPosition = move;
		// Stored for the STICK_GAP_RADIUS check on the next frame.
		m_oldStickPos = tap_pos;
	}

	// ------------------------- スティック稼働範囲チェック
	Vector2 StickMoveLmit (GameObject cStick)
	{
		// Offsets beyond 100 return the unit direction and are pulled back to 100. Offsets between
		// 10 and 100 return offset/100. Anything smaller, or a null stick, returns zero. For
		// example, (120,160) gives (0.6,0.8) and moves the stick to (60,80). (60,80) also gives
		// (0.6,0.8). (5,5) gives zero.
		Vector2 vAxisTemp = Vector2.zero;
		
		if (cStick) {
			float fRange = cStick.transform.localPosition.magnitude;
			if (fRange > c_fStickRange) {
				Vector3 vStick = cStick.transform.localPosition;
				vStick.Normalize ();
				vAxisTemp = new Vector2 (vStick.x, vStick.y);
				vStick *= c_fStickRange;
				cStick.transform.localPosition = vStick;
			}
			else if (fRange > c_fStickRange * 0.1f) {
				Vector3 vStick = cStick.transform.localPosition;
				vStick /= c_fStickRange;
				vAxisTemp = new Vector2 (vStick.x, vStick.y);
			}
			else {
				vAxisTemp = Vector2.zero;
			}
		}
		return vAxisTemp;
	}

	/*************************************************
	* コールバック
	*************************************************/
	// 左スティックのドラッグが行われた時の処理
	void PressStick ()
	{
		// Starts the drag even if no touch lies on the frame. KeyPushCheck then decides on the
		// next frame whether it continues.
		m_bDragStart = true;

		// 左アナログまわり
		Camera myCamera = GetComponent<Camera> ();
		for (int i = 0; i < Input.touchCount; i++)
		{
			// スティック左のフレームバウンディングボックス
			Vector3 vTapPos = Input.GetTouch(i).position;
			Vector3 tap_pos = myCamera.ScreenToWorldPoint (vTapPos);
			var btn = m_StickLeftFrame.GetComponent<UIButton> ();
			Vector3 pos = m_StickLeftFrame.transform.position;
			// The accepted box spans plus or minus the button's width and height around the frame
			// centre, so it is twice the button's size.
			Vector3 check_pos = tap_pos - pos;
			// 範囲チェック（メンテナンス用タップで干渉しないように少し余裕とる）
			if (check_pos.x >= -btn.width && check_pos.x <= btn.width &&
				check_pos.y <= btn.height && check_pos.y >= -btn.height)
			{
				m_oldStickPos = tap_pos;
				UpdateStickLeft (tap_pos);
				// Only the first touch inside the box drives the stick.
				break;
			}
		}

		if ( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
		     ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING)
		{
			if ( ActMain.m_ui != null && ActMain.m_ui.m_tut_fukidashi[0] != null){
				ActMain.m_ui.m_tut_fukidashi[0].SetExit();
			}
		}
	}
	// スキル１PUSH
	void TapAttack1 ()
	{
		// ButtonClear runs before this button's push and now are set. ButtonPushCheck later clears
		// push and keeps now only while a touch stays on the button.
		ActDef.m_act_pad.ButtonClear ();
		ActDef.m_act_pad.push[(int)ACT_PAD.BTN_A1] = true;
		ActDef.m_act_pad.now[(int)ACT_PAD.BTN_A1] = true;

		if ( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
		     ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING)
		{
			if ( ActMain.m_ui != null && ActMain.m_ui.m_tut_fukidashi[1] != null){
				ActMain.m_ui.m_tut_fukidashi[1].SetExit();
			}
		}
	}
	// スキル２PUSH
	void TapAttack2 ()
	{
		ActDef.m_act_pad.ButtonClear ();
		ActDef.m_act_pad.push[(int)ACT_PAD.BTN_A2] = true;
		ActDef.m_act_pad.now[(int)ACT_PAD.BTN_A2] = true;

		// The tutorial balloon and end slot depend on the own player's skill set type. Type 0 uses
		// balloon 2 and slot 1. Other types use balloon 5 and slot 4. Skills 3 and 4 follow the
		// same pattern, shifted by one and by two.
		if ( ActMain.m_player != null ){
			if ( ActMain.m_player[ActDef.m_self_id].m_skill_set_type == 0)
			{
				if ( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
				     ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING)
				{
					if ( ActMain.m_ui != null && ActMain.m_ui.m_tut_fukidashi[2] != null){
						ActMain.m_ui.m_tut_fukidashi[2].SetExit();
						ActMain.m_ui.m_skill_tutorial_end[1] =true;
					}
				}
			}
			else {
				if ( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
				     ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING)
				{
					if ( ActMain.m_ui != null && ActMain.m_ui.m_tut_fukidashi[5] != null){
						ActMain.m_ui.m_tut_fukidashi[5].SetExit();
						ActMain.m_ui.m_skill_tutorial_end[4] =true;
					}
				}
			}
		}
	}
	// スキル３PUSH
	void TapAttack3 ()
	{
		ActDef.m_act_pad.ButtonClear ();
		ActDef.m_act_pad.push[(int)ACT_PAD.BTN_A3] = true;
		ActDef.m_act_pad.now[(int)ACT_PAD.BTN_A3] = true;


		if ( ActMain.m_player != null ){
			if ( ActMain.m_player[ActDef.m_self_id].m_skill_set_type == 0)
			{
				if ( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
				     ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING)
				{
					if ( ActMain.m_ui != null && ActMain.m_ui.m_tut_fukidashi[3] != null){
						ActMain.m_ui.m_tut_fukidashi[3].SetExit();
						ActMain.m_ui.m_skill_tutorial_end[2] =true;
					}
				}
			}
			else {
				if ( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
				     ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING)
				{
					if ( ActMain.m_ui != null && ActMain.m_ui.m_tut_fukidashi[6] != null){
						ActMain.m_ui.m_tut_fukidashi[6].SetExit();
						ActMain.m_ui.m_skill_tutorial_end[5] =true;
					}
				}
			}
		}
	}
	// スキル４PUSH
	void TapAttack4 ()
	{
		ActDef.m_act_pad.ButtonClear ();
		ActDef.m_act_pad.push[(int)ACT_PAD.BTN_A4] = true;
		ActDef.m_act_pad.now[(int)ACT_PAD.BTN_A4] = true;

		if ( ActMain.m_player != null ){
			if ( ActMain.m_player[ActDef.m_self_id].m_skill_set_type == 0)
			{
				if ( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
				     ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING)
				{
					if ( ActMain.m_ui != null && ActMain.m_ui.m_tut_fukidashi[4] != null){
						ActMain.m_ui.m_tut_fukidashi[4].SetExit();
						ActMain.m_ui.m_skill_tutorial_end[3] =true;
					}
				}
			}
			else {
				if ( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
				     ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING)
				{
					if ( ActMain.m_ui != null && ActMain.m_ui.m_tut_fukidashi[7] != null){
						ActMain.m_ui.m_tut_fukidashi[7].SetExit();
						ActMain.m_ui.m_skill_tutorial_end[6] =true;
					}
				}
			}
		}
	}

	// Exitボタンを押した時
	void TapButtonExit ()
	{
		ActMain.OpenDialogCheckMySecede ();

		if ( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
		     ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING)
		{
			if ( ActMain.m_ui != null && ActMain.m_ui.m_tut_fukidashi[11] != null){
				ActMain.m_ui.m_tut_fukidashi[11].SetExit();
			}
		}
	}

	// スキルセットチェンジを押した時
	void TapSkillChange ()
	{
		ActMain.SetSkillChange ();

		if ( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
		     ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING)
		{
			if ( ActMain.m_ui != null && ActMain.m_ui.m_tut_fukidashi[12] != null){
				ActMain.m_ui.m_tut_fukidashi[12].SetExit();
			}
		}
	}

	// デバッグメニューを押した時
	void TapDebugMenu ()
	{
		// Each tap flips the debug menu component between enabled and disabled.
		bool enable = GetComponent<DebugMenuScript> ().enabled;
		GetComponent<DebugMenuScript> ().enabled = !enable;
	}

	// キャラとして活動中に画面をタップした時
	void TapCharacterController ()
	{
		Vector3 tap_pos = TouchManager.GetTapPosition1st();
		ActMain.TapScreen (tap_pos);

		if ( ActMain.m_camera != null ){
			if ( ActMain.m_camera.m_mode != ACT_CAMERA.TARGET_LOCK && ActMain.m_camera.m_mode != ACT_CAMERA.TARGET ){
				// Outside target camera modes, the first tap opens a CAMERA_FRONT_DOUBLE_TAP_TIME
				// window and a tap inside it calls SetCameraFront. The window is not reset by that
				// call, so further taps before it runs out also call SetCameraFront.
				if ( m_tap_timer > 0){
					ActMain.SetCameraFront ();
				}
				else if ( ActMain.CTLPRM != null ){
					m_tap_timer = ActMain.CTLPRM.CAMERA_FRONT_DOUBLE_TAP_TIME;
				}
			}
		}
	}

	public void SetTouchFlag(bool flag)
	{
		// Enables or disables every BoxCollider found on this object and its active children.
		var col = GetComponentsInChildren<BoxCollider> ();

		foreach (var el in col) {
			el.enabled = flag;
		} 
	}

	// ダイアログ内：私の復活【復活する】が押された場合。
	void TapMyRevive_REVIVE ()
	{
		ActMain.CloseDialogMyRevivalTry ();
	}
	// ダイアログ内：私の復活【復活までまつ】が押された場合。
	void TapMyRevive_WAIT ()
	{
		ActMain.CloseDialog ();
	}
	// ダイアログ内：私の復活【ここで抜ける】が押された場合。
	void TapMyRevive_END ()
	{
		ActMain.CloseDialogMySecede ();
	}
	// ダイアログ内：他プレイヤーの復活中に【復活介助する】が押された場合。
	void TapFriendRevive_REVIVE ()
	{
		ActMain.CloseDialogFriendRevivalTry ();
	}
	// ダイアログ内：他プレイヤーの復活中に【そのまま待つ】が押された場合。
	void TapFriendRevive_WAIT ()
	{
		ActMain.CloseDialog ();
	}
	// ダイアログ内：他プレイヤーの復活中に【復活介助しない】が押された場合。
	void TapFriendRevive_END ()
	{
		ActMain.CloseDialog ();
	}
	// ダイアログ内：じゃまですよ。
	void TapDiscontinuation_OK ()
	{
		ActMain.SetPlayerExit ();
	}
	// ダイアログ内：わかりました。
	void TapDiscontinuation_CANCEL ()
	{
		ActMain.CloseDialog ();
	}

	// 復活することを宣言したいなぁ
	void TapReviveButton ()
	{
		ActMain.OpenDialogMyRevival ();
	}
	// 2501 2P
	void TapReviveFriendButton_2 ()
	{
		// The index passed is the player number minus one, so 2P gives 1.
		ActMain.OpenDialogFriendRevival (1);
	}
	// 2502 3P
	void TapReviveFriendButton_3 ()
	{
		ActMain.OpenDialogFriendRevival (2);
	}
	// 2503 4P
	void TapReviveFriendButton_4 ()
	{
		ActMain.OpenDialogFriendRevival (3);
	}

	// チャットを開こう
	void TapChatOpenButton ()
	{
		ActMain.OpenDialogSimpleChat ();

		if ( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
		     ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING)
		{
			if ( ActMain.m_ui != null && ActMain.m_ui.m_tut_fukidashi[10] != null){
				ActMain.m_ui.m_tut_fukidashi[10].SetExit();
			}
		}
	}
	// チャットを閉じよう
	void TapChatCloseButton ()
	{
		ActMain.CloseDialog ();
	}
	// チャットが押された時
	void TapChatButton_1 ()
	{
		ActMain.PushChatButton (ACT_CHAT_ID.CHAT_1);
	}
	void TapChatButton_2 ()
	{
		ActMain.PushChatButton (ACT_CHAT_ID.CHAT_2);
	}
	void TapChatButton_3 ()
	{
		ActMain.PushChatButton (ACT_CHAT_ID.CHAT_3);
	}
	void TapChatButton_4 ()
	{
		ActMain.PushChatButton (ACT_CHAT_ID.CHAT_4);
	}
	void TapChatButton_5 ()
	{
		ActMain.PushChatButton (ACT_CHAT_ID.CHAT_5);
	}

	// ターゲットボタンが押された時
	// ターゲットが押された時の処理
	void TapTargetButton() {
		// 自動でターゲッティング
		if( ActMain.m_camera != null && ActMain.m_camera.m_target_chara != null ){
			// 他プレイヤーを狙わせる
			ActMain.SetAutoTargetInScreen();
		}
		else {
			// 他プレイヤーを狙わせる
			ActMain.SetAutoTarget();
		}

		if ( ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.JOB ||
		     ActDef.act_load_param.tutrial_mode == ACT_TUTRIAL_MODE.KING)
		{
			if ( ActMain.m_ui != null && ActMain.m_ui.m_tut_fukidashi[8] != null){
				ActMain.m_ui.m_tut_fukidashi[8].SetExit();
			}
			// In tutorial mode, the first tap raises m_lock_long_draw_flag for 1.0.
			// ButtonPushCheck needs this flag before a long press can close balloon 9.
			if ( ActMain.m_ui != null && ActMain.m_ui.m_lock_long_draw_flag == false ){
				ActMain.m_ui.m_lock_long_draw_flag = true;
				ActMain.m_ui.m_lock_long_draw_time = 1.0f;
			}
		}
	}
	void PressTargetButton() {
		// ボタンが押されたかを判定
		m_tgt_push_flag = true;
		m_long_push_timer = 0;
	}
	void TapTgtButton_1() {
		// Button 1 clears the target, while buttons 2 to 4 target players 1 to 3.
		ActMain.ResetTarget();
	}
	void TapTgtButton_2() {
		ActMain.SetTargetPlayer(1);
	}
	void TapTgtButton_3() {
		ActMain.SetTargetPlayer(2);
	}
	void TapTgtButton_4() {
		ActMain.SetTargetPlayer(3);
	}

	// ErrorMessageなダイアログが押された時。
	void TapErrorButton ()
	{
		ActMain.CloseDialog ();
	}


	/*______ キャラの 2D画面上位置算出 ______*/
	protected Vector3 CalcPosScreen3D (out Vector3 _pos_2d, Vector3 _pos_base, float _default_z, float _width, float _height, float _offset_x)
	{
		// Projects a point 2.1 units above the base. The raw screen position goes out through
		// _pos_2d before _offset_x is added.
		Vector3 pos = new Vector3 (_pos_base.x, _pos_base.y + 2.1f, _pos_base.z);
		float camera_y_dis = (pos - ActMain.m_camera.transform.position).magnitude;
		Vector3 pos_2d = CActMainUI.GetScreenPos (pos);
		_pos_2d = pos_2d; // OUTPUT.

		pos_2d.x += _offset_x;
		// 2D座標計算。Ｘ値はそのまま使用。
		float x;
		float y;
		// Ｚが正 = 画面内にあるときは、Ｕ値をそのまま使用。
		if ( pos_2d.z > 0 ){
			// In front of the camera, y rises by 2 for each unit of camera distance beyond 20 and
			// is clamped to plus or minus _height around this transform. For example, a distance
			// of 25 turns y 100 into 110.
			y = ActDef.Clampf ( pos_2d.y + ( (camera_y_dis - 20) * 2 ), this.transform.position.y - _height, this.transform.position.y + _height);
		}
		// Ｚが負 = 画面外にあるときは、Ｘ値を反対にする。
		else {
			// Behind the camera the projection is mirrored, so x is flipped and y is pinned to the
			// lower edge.
			pos_2d.x = - pos_2d.x;
			y = this.transform.position.y - _height;
		}
		// x is clamped to plus or minus _width around this transform's x.
		x = this.transform.position.x + ActDef.Clampf (pos_2d.x, -_width, _width);
		return new Vector3 ( x, y, _default_z);
	}

	/*______ キャラマーカー用の 2D画面上位置算出 ______*/
	public Vector3 SetActivePlayerMaker (int _index_player, Vector3 _pos_base)
	{
		// Shows the marker for this player and places it at the projected position, within a 450
		// by 280 range and at its own z.
		GameObject player_maker_object = spritePlayerMakers[_index_player].gameObject;
		player_maker_object.SetActive(true);
		Vector3 pos_out;
		player_maker_object.transform.position =
			CalcPosScreen3D ( out pos_out, _pos_base, player_maker_object.transform.position.z, 450f, 280f, 0 );
		return player_maker_object.transform.position;
	}
	public void SetNonActivePlayerMaker (int _index_player)
	{
		spritePlayerMakers[_index_player].gameObject.SetActive(false);
	}

	/*______ チャットバルーン ______*/
	public void OpenChatBalloon (int _index_player, ACT_CHAT_ID _enum_chat_id)
	{
		string message = ActChatInput.GetChatMessage (_enum_chat_id);
		objectChatBalloons[_index_player].Open (message);
	}
	public void CalcTranslateChatBalloon (int _index_player, Vector3 _pos_base, Vector3 _pos_cursor_2d)
	{
		// Only active balloons are moved. They are placed like markers, but within a 380 by 270
		// range and shifted 50 units in x.
		Transform transform = objectChatBalloons[_index_player].transform;
		if ( transform.gameObject.activeSelf ){
			Vector3 pos_out;
			transform.position =
				CalcPosScreen3D ( out pos_out, _pos_base, transform.position.z, 380f, 270f, 50f );

			float cursor_x = _pos_cursor_2d.x;
			if ( pos_out.z <= 0 ){
				// Behind the camera 50 is added to the cursor x. At 380 or more the balloon is
				// mirrored, so a cursor at 340 behind the camera becomes 390 and the scale is -1.
				cursor_x += 50f;
			}
			float scale_x;
			if ( cursor_x >= 380f ){
				scale_x = -1;
			}
			else {
				scale_x = 1;
			}
			objectChatBalloons[_index_player].SetScale ( scale_x, 1 );
		}
	}
	public void CalcTranslateChatBalloon (int _index_player)
	{
		Transform transform = objectChatBalloons[_index_player].transform;
		if ( transform.gameObject.activeSelf ){
			int player_ui_index = CActMainUI.GetPlayerUiIndex (_index_player) - 1;
			// Uses a fixed column 260 units left of this transform. UI slots 1 to 3 give heights
			// of 200, 120 and 40.
			transform.position = new Vector3 ( this.transform.position.x - 260, this.transform.position.y + posY2D_FriendBalloons[player_ui_index], transform.position.z);
		}
	}

}
