/*
 * Builds the push-notification settings list. CoStart sets the KCID and language on CNetPushManage
 * and waits for m_NetAccess.Access to finish. On error it leaves for the Option scene without a
 * fade-in; otherwise each returned Push entry becomes a row from the prefab, and then the screen
 * fades in. TapApply writes each row's toggle into user prefs as one bit per notification type and
 * returns to Option. Each row's starting toggle state comes from those local prefs, not from the
 * parsed flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PushApplicationScript : MonoBehaviour
{
	public UIManager m_uiManager;

	public ArrowSliderScript m_Slider;
	public UIScrollList m_ScrollList;
	public GameObject m_PrefabSettingListItem;
	public SimpleSpriteSystemFont m_TextDesc;

	public enum NotifyType
	{
		EnemyWarning,
		ResourceFull,
		NoLogin,			// ログボ
	}

	private delegate void SetDelegate(int state);
	private delegate int GetDelegate();

	public ShopNetAccessScript m_NetAccess = null;

	//-------------------------
	// 通信管理.
	//-------------------------
	protected CNetPushManage		m_NetPushManage = new CNetPushManage();

	//-------------------------
	// サーバとやり取りする情報.
	//-------------------------
	public class PushManageResponse : CIResponse
	{
		/// <summary>
		/// A new response starts with res_code 0 and an empty error.
		/// </summary>
		public PushManageResponse()
		{
			this.res_code					= 0;
			this.error						= string.Empty;
		}
		/// <summary>
		/// Each entry must hold type, name, desc and flag keys; a missing key makes the dictionary
		/// indexer throw KeyNotFoundException.
		/// </summary>
		public void Parse(Dictionary<string, object> dict, out Push dst)
		{
			dst								= new Push();
			dst.type						= System.Convert.ToInt32(dict["type"]);
			dst.name						= System.Convert.ToString(dict["name"]);
			dst.desc						= System.Convert.ToString(dict["desc"]);
			dst.flag						= System.Convert.ToInt32(dict["flag"]);
		}
		public void Parse(Dictionary<string, object> dict)
		{
			// Without a "push" key the array stays null, and InitToggleButtonAll then adds no rows.
			if (true == dict.ContainsKey("push"))
			{
				// Entries are stored in the order the server lists them.
				List<object> list			= dict["push"] as List<object>;
				this.push					= new Push[list.Count];
				for (int i = 0; i < list.Count; i++)
				{
					Dictionary<string, object> d2 = list[i] as Dictionary<string, object>;
					this.Parse(d2, out this.push[i]);
				}
			}
		}

		public class Push
		{
			public int type;		//	プッシュ通知のコード
			public string name;		//	プッシュ通知名称
			public string desc;	//	プッシュ通知説明文
			public int flag;		//	ステータス
		}
		public Push[] push;			//	各プッシュ通知のステータス
	}
	/// <summary>
	/// Request wrapper used by ShopNetAccessScript. m_KCID and m_Language must be set before Access
	/// runs, because CreateRequest passes them to PushNotificationManage.callDelegate. Parse then
	/// fills the shared m_Response.
	/// </summary>
	public class CNetPushManage : Shop.INetAccessRequest
	{
		public string				m_KCID;
		public int					m_Language;
		protected PushManageResponse m_Response				= new PushManageResponse();
		public PushManageResponse ResponseData
		{
			get { return this.m_Response; }
		}

		public CNetPushManage()
		{
			return;
		}

		public override CIResponse GetCIResponse()
		{
			return this.m_Response;
		}
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return PushNotificationManage.callDelegate(true, dlgt, null, this.m_KCID, this.m_Language);
		}
		public override void Parse(Dictionary<string, object> dict)
		{
			this.m_Response.Parse(dict);
		}
	}

	//--------------------------------------------

	private IEnumerator CoStart() {
		m_NetPushManage.m_KCID = ServerComWork.UserPrefs.GetKCID();
		m_NetPushManage.m_Language = (int)ServerComWork.UserPrefs.GetLanguage();
		// Waits until the access coroutine has finished, so ResponseData is complete before it is
		// read.
		yield return StartCoroutine(m_NetAccess.Access(m_NetPushManage));
		if (m_NetPushManage.IsError()) {
			ToOption();
			yield break;
		}
		// The rows are built before the fade-in, so the list is complete when it becomes visible.
		InitToggleButtonAll();

		if (m_uiManager) {
			m_uiManager.LockInput();
		}
		FadeManager.SetBlack();
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);
		if (m_uiManager) {
			m_uiManager.UnlockInput();
		}
	}

	// Use this for initialization
	void Start()
	{
		StartCoroutine(CoStart());
	}

	void InitToggleButtonAll () {
		m_ScrollList.ClearList(true);
		for( int i=0; m_NetPushManage.ResponseData.push != null && i<m_NetPushManage.ResponseData.push.Length; i++ ) {
			InitToggleButton(m_NetPushManage.ResponseData.push[i]);
		}
		// The slider is adjusted once, after all rows are added, so it matches the final list
		// length.
		m_Slider.AdjustSlider();
	}
	
	void InitToggleButton(PushManageResponse.Push push) {
		GameObject obj = (GameObject)Instantiate(m_PrefabSettingListItem);
		// If the prefab cannot be instantiated, that entry simply gets no row.
		if (obj == null) {
			return;
		}

		PushListItem script = obj.GetComponentInChildren<PushListItem>();
		script.Init(push, TapDesc);

		m_ScrollList.AddItem(obj);
	}

	private IEnumerator WaitFadeOut( string next_scene ) {
		if (m_uiManager) {
			m_uiManager.LockInput();
		}
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		SceneManager.LoadLevel(next_scene);
	}

	void TapDesc(PushManageResponse.Push push) {
		// ProcessNewLine converts the description's line breaks for display before the text is
		// set.
		m_TextDesc.m_Text	= HTMLUtility.ProcessNewLine(push.desc);
		m_TextDesc.SetText();
	}
	
	void TapApply() {

		for(int i = 0; i < m_ScrollList.Count; i++) {
			// Passing true also finds the PushListItem on inactive children; the first one found
			// on the row is used.
			PushListItem script = m_ScrollList.GetItem(i).gameObject.GetComponentsInChildren<PushListItem>(true)[0];
			
			bool flag = (script.m_CheckButton.StateNum == script.m_CheckButton.GetStateIndex("ON")) ? true : false;
			// Each type maps to one bit of the stored mask. For example, type 2 gives 1 << 2 = 4,
			// so the toggle state is written to bit 2.
			ServerComWork.UserPrefs.SetPush(flag, 1 << script.m_Push.type);
		}

		ToOption();
	}

	void TapReturn() {
		ToOption();
	}

	void ToOption() {
		StartCoroutine( WaitFadeOut("Option"));
	}
}
