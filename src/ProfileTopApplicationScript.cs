/*
 * Drives the profile top screen. CoStart settles which user to show and gets the profile either
 * from a prefetch or from a server request. On error it leaves for the city screen; otherwise it
 * fills the screen through InitItems behind locked input and a fade. Tap handlers either send a
 * navigation message through UICommon with input locked, or prefetch another profile scene and
 * fade out into it. Comment edits are trimmed by ProcessComment and sent to the server only when
 * they differ from the stored baseline.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class ProfileTopApplicationScript : MonoBehaviour
{
	protected enum EXEC_MODE : byte
	{
		EM_NORMAL = 0,		// 通常。
		EM_SERVER_REQUEST,	// サーバへのリクエスト中。
		EM_ERROR,			// エラー中。
		EM_MAX
	};
	
	protected EXEC_MODE m_Mode;
	public ProfileNetAccessScript m_NetAccess;
	public UIManager m_uiManager;

	protected GameObject m_OuterUI;
	public ProfileTopWindowItemScript m_ItemScript;
	public UIScrollList m_ScrollList;
	public ArrowSliderScript m_ArrowSlider;
	public string m_PrevUserComment;
    public SystemTextFieldScript m_EditComment;
    public UIButton m_Historica;
    public UIButton m_CPCheck;

    /// <summary>
    /// WaitPrefetch replaces this object wholesale with the prefetched result, so later reads of
    /// ResponseData may come from either path.
    /// </summary>
    protected ProfileNS.CNetUserProfileRequest m_NetUserProfileRequest = new ProfileNS.CNetUserProfileRequest();
    protected ProfileNS.CNetUserProfileCommentSetRequest m_NetUserCommentRequest = new ProfileNS.CNetUserProfileCommentSetRequest();
	
	//--------------------------------------------------------------------------------
	// 事前取得データが完成するまで待つ
	private IEnumerator WaitPrefetch()
	{
		while(CommonPrefetch.Mode==CommonPrefetch.EXEC_MODE.BUSY){	// 処理中。
			yield return null;	// 次のフレームまで待機。
		}

		// 投げた人を受ける。
		m_NetUserProfileRequest = CProfileTopPrefetch.s_Result;

		// 投げた人をクリアする。
		CommonPrefetch.Reset();
	}

	//--------------------------------------------------------------------------------
	// コルーチン開始
	private IEnumerator CoStart()
	{
		FadeManager.SetBlack();

		// ユーザIDを受け取る。
		AppGlobal.RecvUserIDForProfile(ref ProfileContextScript.s_UserID);
		if(ProfileContextScript.s_UserID == -1)
		{
			AppGlobal.SetUserIDForProfile(ServerComWork.userID);
			AppGlobal.RecvUserIDForProfile(ref ProfileContextScript.s_UserID);
		}
		// クリアする。
		AppGlobal.SetUserIDForProfile(-1);


		// 事前ロードがあるときは、それを受け取る。なければサーバにリクエスト
		if(CommonPrefetch.Mode!=CommonPrefetch.EXEC_MODE.IDLE){
			yield return StartCoroutine(WaitPrefetch());
		}
		// 通常
		else if(m_NetAccess){
			m_NetUserProfileRequest.Init(ProfileContextScript.s_UserID);
			yield return StartCoroutine(m_NetAccess.Access(m_NetUserProfileRequest));
		}
		// On error the screen fades in and goes to the city through TapCity, without building any
		// items.
		if(m_NetUserProfileRequest.IsError()){
			// エラー時
			FadeManager.BlackIn(0);
			this.TapCity();
			yield break;
		}

		// Input stays locked from here until the 0.2 second fade-in has finished.
		if(m_uiManager){
			m_uiManager.LockInput();
		}

		// 現在の街表示/非表示 情報を一時保存
		ProfileContextScript.s_TownShow = (m_NetUserProfileRequest.ResponseData.m_data.town_visible == 0) ? false : true;
		// アイテム初期化
		InitItems();

		// フェードイン
		FadeManager.BlackIn(0.2f);
        yield return new WaitForSeconds(0.2f);

        if (m_uiManager)
        {
            m_uiManager.UnlockInput();
        }
    }
	
	//--------------------------------------------------------------------------------
	// アイテム初期化
	private void InitItems()
	{
		// The history button is hidden when the profile has no history books, whether the array is
		// null or empty.
		if(m_NetUserProfileRequest.ResponseData.m_data.history_books==null || m_NetUserProfileRequest.ResponseData.m_data.history_books.Length<=0)
		{
			m_Historica.gameObject.SetActive(false);
		}

		if(m_ItemScript){
			m_ItemScript.Set(m_NetUserProfileRequest.ResponseData.m_data);
		}

		// On the user's own profile, mail is hidden and the comment input, settings and CP check
		// are shown. On another user's profile, mail is shown and those three are hidden. The
		// profile item button is shown in both cases.
		if(ProfileContextScript.IsShowMyProfile())
        {//自分
			if(m_ItemScript.m_ButtonMail ){
				m_ItemScript.m_ButtonMail.SetActive(false);
			}
			if(m_ItemScript.m_InputComment){
				m_ItemScript.m_InputComment.SetActive(true);
			}
			if(m_ItemScript.m_ButtonProfileItem){
				m_ItemScript.m_ButtonProfileItem.SetActive(true);
			}
			if(m_ItemScript.m_ButtonProfileSettings){
				m_ItemScript.m_ButtonProfileSettings.SetActive(true);
			}
            if (m_CPCheck != null)
            {
                m_CPCheck.gameObject.SetActive(true);
            }
        }
        else
        {//他人
            if (m_ItemScript.m_ButtonMail)
            {
                m_ItemScript.m_ButtonMail.SetActive(true);
            }
            if (m_ItemScript.m_InputComment)
            {
                m_ItemScript.m_InputComment.SetActive(false);
            }
            if (m_ItemScript.m_ButtonProfileItem)
            {
                m_ItemScript.m_ButtonProfileItem.SetActive(true);
            }
            if (m_ItemScript.m_ButtonProfileSettings)
            {
                m_ItemScript.m_ButtonProfileSettings.SetActive(false);
            }

            if (m_CPCheck != null)
            {
                m_CPCheck.gameObject.SetActive(false);
            }
		}
		// Trimming the loaded comment and saving it as the baseline means the change delegate
		// sends only real edits, not the initial text.
		m_EditComment.Text = this.ProcessComment(m_EditComment.Text);
		m_PrevUserComment = m_EditComment.Text;
	}

	//--------------------------------------------------------------------------------
	// Start
	private void Start()
	{
		//--------------------------------
		// BGM再生リクエスト
		BGMManager.Play(BGMManager.RequestID.BGM_010);

		StartCoroutine(CoStart());

		if(m_EditComment){
			m_EditComment.SetValueChangedDelegate(ProfileTopUserCommentChanged_dlgt);
		}
	}
	
	//--------------------------------------------------------------------------------
	// 『メニュー』ボタンタップ
	// 対象が、外部に出ているかどうかの判定フラグを見てる
	private void TapMenu()
	{
		// 外部画面が出ていたら反応しない
		if(m_OuterUI!=null){
			return;
		}
		
		// メニュー処理保持
		UICommon common = GetComponent<UICommon>();
		if(common){
			common.SendMessage("PushOtherButton");
		}
		
		// 外部画面の有無判定
		m_OuterUI = FindObjectOfType(typeof(GenericWindow)) as GameObject;
		if(m_OuterUI==null){
			return;
		}
	
		return;
	}
	//--------------------------------------------------------------------------------
	// 『都市画面へ』ボタンタップ
	private void TapCity()
	{
		UICommon common = GetComponent<UICommon>();
		if(common){
			if(m_uiManager){
				// Input is locked before the navigation message is sent, so no further taps land
				// during the scene change.
				m_uiManager.LockInput();
			}
			common.SendMessage("PushCityButton");
		}
	}
	//--------------------------------------------------------------------------------
	// 『地図へ』ボタンタップ
	private void TapMap()
	{
		UICommon common = GetComponent<UICommon>();
		if(common){
			if(m_uiManager){
				m_uiManager.LockInput();
			}
			common.SendMessage("PushMapButton");
		}
	}
	//--------------------------------------------------------------------------------
	// 兵力画出へ
	private void TapUnit()
	{
		UICommon common = GetComponent<UICommon>();
		if(common){
			if(m_uiManager){
				m_uiManager.LockInput();
			}
			common.SendMessage("PushUnitButton");
		}
	}
	//--------------------------------------------------------------------------------
	// プロフィールアイテム画面へ
    private void TapProfileItem()
    {
        StartCoroutine(WaitFadeOut("ProfileItem"));
    }
	//--------------------------------------------------------------------------------
	// 領地へ
    private void TapProfielTerritory()
    {
        // The shown user's ID is handed over through AppGlobal, the same channel CoStart reads,
        // before the territory scene loads.
        AppGlobal.SetUserIDForProfile(ProfileContextScript.s_UserID);
		StartCoroutine(WaitFadeOut("ProfileTerritory"));
	}
	//--------------------------------------------------------------------------------
	// 同盟へ
	private void TapAlliance()
	{
		UICommon common = GetComponent<UICommon>();
		if(common){
			if(m_uiManager){
				m_uiManager.LockInput();
			}
			// The alliance ID is passed on only when profile data exists, but the alliance message
			// is sent either way.
			if(m_NetUserProfileRequest.ResponseData.m_data!=null){
                AppGlobal.SetAllianceID(m_NetUserProfileRequest.ResponseData.m_data.alliance_id, "ProfileTop");
			}
			common.SendMessage("PushAllianceButton");
		}
	}
	//--------------------------------------------------------------------------------
	// メールへ
	private void TapMail()
	{
		UICommon common = GetComponent<UICommon>();
		if(common){
			if(m_uiManager){
				m_uiManager.LockInput();
			}
			if(m_NetUserProfileRequest.ResponseData.m_data!=null){
				AppGlobal.SetMailTarget(m_NetUserProfileRequest.ResponseData.m_data.user_name);
			}
			common.SendMessage("PushMailButton");
		}
	}
	
	//--------------------------------------------------------------------------------
	// フェードアウト待ち
	private IEnumerator WaitFadeOut(string next_scene)
	{
		// The next scene's prefetch starts first so it can run during the 0.2 second fade-out.
		// Input stays locked until the scene loads.
		CNetworkPrefetch.instance.Prefetch(next_scene);
		if(m_uiManager){
			m_uiManager.LockInput();
		}
		FadeManager.BlackOut(0.2f);
        yield return new WaitForSeconds(0.2f);
 
 		SceneTransitionScript.LoadLevel(next_scene);
	}
    
	/// <summary>
	/// Keeps at most the first 8 lines and caps the text at 480 width units, where wide East Asian
	/// characters count 2 and all others count 1. For example, 241 wide characters reach 482 at
	/// index 240, so the text is cut to its first 240 characters, dropping the one that crossed the
	/// limit.
	/// </summary>
	private string ProcessComment(string inputcomment)
	{
		string resutl = string.Empty;

		string[] wkParts = inputcomment.Split('\n');
		int wkCompareCount = System.Math.Min(wkParts.Length, 8);

		// 最右列検査は最終行以外で行う
		int prop;
		for (prop = 0; prop < wkCompareCount - 1; prop++) {
			resutl = resutl + wkParts[prop] + "\n";
		}
		
		// 最右列検査
		resutl += wkParts[prop];

        int wk文字数 = 0;
        for (prop = 0; prop < resutl.Length; prop++)
        {
            if (EasternAsianWidth.IsWide(resutl[prop]))
                wk文字数 += 2;
            else
                wk文字数++;

            if (wk文字数 > 480)
            {         //仮最大文字数480
                resutl = resutl.Substring(0, prop);
                break;
            }
		}
		
		return resutl;
	}

	private void ProfileTopUserCommentChanged_dlgt()
	{
		if(m_EditComment==null){
			return;
		}

		// Writing the processed text back enforces the limits in the field itself. The server is
		// called only when the result differs from m_PrevUserComment.
		string p = ProcessComment(m_EditComment.Text);
		m_EditComment.Text = p;
		if(m_PrevUserComment != p)
		{
			StartCoroutine(CoCommentChange(p));
		}
	}
	
	private IEnumerator CoCommentChange(string newComment)
	{
		// Without m_NetAccess the coroutine ends without sending anything.
		if(m_NetAccess){
			m_NetUserCommentRequest.Init(newComment);
			yield return StartCoroutine(m_NetAccess.Access(m_NetUserCommentRequest));
		}
	}

    #region 位置へ戻る
	private void TapLocation()
	{
		UICommon common = GetComponent<UICommon>();
		if(common){
			if(m_uiManager){
				m_uiManager.LockInput();
			}
			AppGlobal.fieldJumpID = m_NetUserProfileRequest.ResponseData.m_data.castle_field_id;
			common.SendMessage("PushMapButton");
		}
	}
	#endregion

	private void TapProfileSetting()
    {
        StartCoroutine(WaitFadeOut("ProfileSettings"));
	}
    
    #region 歴史図書館
    private IEnumerator CoSelectHistorica()
    {
        var window = Instantiate(ResourceManager.Load("SIM/Profile/ProfileHistoricaSelectWindow")) as GameObject;
		SceneManager.AppendSceneRoot(window);
        // Init is called in the same frame as Instantiate, before the window's Start runs, so the
        // window builds its list from these history books.
        window.transform.position = new Vector3(0.0f, 0.0f, -3.0f);
        var script = window.GetComponent<ProfileHistoricaSelectWindowScript>();

        script.Init(m_NetUserProfileRequest.ResponseData.m_data.history_books);

        // Polls once per frame until the window leaves STATUS.NONE or a row has been tapped.
        while(script.Status == PoleGenericWindowScript.STATUS.NONE &&
              script.SelectHistorica == null)
        {
            yield return null;
        }

        // The selection is read before Destroy. A null selection means the window closed without a
        // pick, and nothing further happens.
        var retSelect = script.SelectHistorica;
        Destroy(window);
        script = null;
        window = null;
        
        if(retSelect != null)
        {
            // The chosen world and season are stored in ProfileContextScript before the history
            // scene loads.
            ProfileContextScript.s_WorldID = retSelect.world_id;
            ProfileContextScript.s_SeasonID = retSelect.season_id;

            StartCoroutine(WaitFadeOut("ProfileHistory"));
        }
    }
    private void TapHistorica()
    {
        StartCoroutine(CoSelectHistorica());
    }
	#endregion

    #region CP確認
    private void TapCPCheck()
    {
        // Returns on other users' profiles, matching InitItems, which shows the CP button only on
        // the user's own profile.
        if (ProfileContextScript.IsShowMyProfile() == false)
        {//他人のやつは閲覧不可
            return;
        }
          
        var goWindow = Instantiate(ResourceManager.Load("SIM/CPPurchase/Prefabs/CPCheckingWindow")) as GameObject;
        SceneManager.AppendSceneRoot(goWindow);
        goWindow.transform.position = new Vector3(0.0f, 0.0f, -3.0f);

        var script = goWindow.GetComponent<CPCheckingWindowScript>();
        script.Init(m_NetUserProfileRequest.ResponseData.m_data.resource);
    }
    #endregion
}
