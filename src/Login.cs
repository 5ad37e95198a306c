/*
 * Login scene built on LoginSequencer. It builds the server header before base setup, starts the
 * login sequence, and reacts to the base state each frame. CONNECTED loads a scene chosen from the
 * start sequence; INPUT_NAME shows a name field and pauses base updates until NameOK_cb; ERROR
 * goes to NameEntry once the dialog closes with OK.
 */
using UnityEngine;
using ServerDataDefine;

public class Login : LoginSequencer
{
	public GameObject m_nameObject;

	protected enum SubState
	{
		MAIN,
		INPUT_NAME,
	};

	/// <summary>
	/// start_seq の値: StartSequenceReq.GetLoginNextScene sends these to the same scenes.
	/// </summary>
	public class LOGIN_START_SEQUENCE
	{
		public const int WAIT_LIST_LV10	= (int)MLStartSeq.StSeq.CREATE_HOME;
		public const int WAIT_LIST_BC	= (int)MLStartSeq.StSeq.CREATE_CASTLE;
	}

	protected UITextField m_nameText;
	protected SubState m_subState;

	/// <summary>
	/// Passes the typed name on and hides the field; returning to MAIN lets base.Update run again.
	/// </summary>
	public void NameOK_cb() {
		SetUserName(m_nameText.Text);
		m_subState = SubState.MAIN;
		AppUtil.ForceSetActiveRecursively(m_nameObject, false);
	}

	public override void Awake() {
		// バスネーム無しで通信してしまうと要因が多岐に渡るのでここで用意する
		ServerComWork.CreateHeader();
		// ServerComWorkがセットアップした後に呼ばれるように
		base.Awake(); 
		m_nameText = m_nameObject.GetComponent<UITextField>();
	}

	public override void Start() {
		FadeManager.BlackIn(.2f);
		AppUtil.ForceSetActiveRecursively(m_nameObject, false);
		m_subState = SubState.MAIN;
		base.Start();
		StartSequence();
	}
	
	// Update is called once per frame
	public override void Update() {
		switch (m_subState) {
		case SubState.MAIN:
			base.Update();
			switch(m_state) {
			// Unless the start sequence matches one of the two constants, the next scene is
			// AppGlobal.firstScene.
			case State.CONNECTED:
				string nextScene = AppGlobal.firstScene;
				switch(GetLoginStartSequence())//LoginSequencer.cs
				{
				case Login.LOGIN_START_SEQUENCE.WAIT_LIST_LV10:
					// バトルレベル10解放未
					nextScene = "HomeSelect";
					break;
				case Login.LOGIN_START_SEQUENCE.WAIT_LIST_BC:
					// ビギニングコース未
					nextScene = "JobSelect";
					break;
				default:
					break;
				}
				SceneManager.LoadLevel(nextScene);
				break;

			// Switching to SubState.INPUT_NAME stops base.Update from being called until the name
			// is confirmed.
			case State.INPUT_NAME:
				AppUtil.ForceSetActiveRecursively(m_nameObject, true);
				m_subState = SubState.INPUT_NAME;
				break;

			case State.ERROR:
				if (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK) {
					SceneManager.LoadLevel("NameEntry");
				}
				break;
			}
			break;
		
		case SubState.INPUT_NAME:
			break;
		}
	}
}
