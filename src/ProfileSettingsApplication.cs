/*
 * Runs the profile settings screen. CoStart fetches the current settings with a request that has
 * no fields set, then InitItems adds one toggle row per option and copies each server value into
 * both m_option_memo and m_option_request. Row callbacks change only m_option_request. TapOK
 * compares the two arrays: if any entry differs, it asks for confirmation and, on OK, sends only
 * the changed flags. The fetch error path and every TapOK outcome end by moving to ProfileTop.
 */
using UnityEngine;
using System.Collections;

/** @brief プロフィール設定画面アプリケーションスクリプト
 *
 */
public class ProfileSettingsApplication : MonoBehaviour
{
	public UIManager m_uiManager;

	/// <summary>
	/// Option count. InitOption handles indices 0 to 2, and RestoreOptions, ChangeOptions and
	/// IsOptionChanged hard-code the same three indices.
	/// </summary>
	private const int m_OptionMax = 3;

	// アプリケーション状態
	protected enum EXEC_MODE : byte
	{
		EM_NORMAL,		// 動作はしていないが入力は受け付ける
		EM_SERVER_REQUEST,	// サーバー通信中

		// 使っていないが処理としては用意してある
		EM_ERROR,		// エラー状態
		EM_MAX
	};
	protected EXEC_MODE m_Mode;			// 内部状態

	public ProfileNetAccessScript m_NetAccess;		// 通信クラス
	public ArrowSliderScript m_Slider;				// スクロールリスト外側スライダ
	public UIScrollList m_ScrollList;				// 設定内容表示スクロールリスト
	public GameObject m_PrefabSettingListItem;		// スクロールリスト表示内容

	private bool[] m_option_memo;		// 設定情報格納領域(サーバーからの値保持)
	private bool[] m_option_request;	// 設定情報格納領域(編集中の値保持)

	protected ProfileNS.CNetUserProfileSettingRequest m_NetUserProfileRequest = new ProfileNS.CNetUserProfileSettingRequest();

	private delegate int GetDelegate();
	private delegate void SetDelegate(int state);

	/** @ brief プロフィール設定取得処理
	 *
	 */
	private IEnumerator CoStart()
	{
		// 演出を黒から入る
		FadeManager.SetBlack();
		
		// データ取得
		if( m_NetAccess ) {
			// Without m_NetAccess nothing is fetched, and the rows would be built from the default
			// response.
			yield return StartCoroutine( m_NetAccess.Access( m_NetUserProfileRequest ) );
		}

		if( m_NetUserProfileRequest.IsError() )
		{
			// 演出黒解除
			FadeManager.BlackIn( 0f );
			
			// 人物Topへ戻す
			ToTop();
			yield break;
		}

		// 入力ロック開始
		if( m_uiManager ) {
			// Input is locked while rows are built and during the 0.2 s fade-in.
			m_uiManager.LockInput();
		}
		
		// プロフィール情報初期化
		InitItems();

		// 演出黒解除
		FadeManager.BlackIn( 0.2f );
		yield return new WaitForSeconds( 0.2f );

		// 入力ロック終了
		if( m_uiManager ) {
			m_uiManager.UnlockInput();
		}
	}

	/** @brief プロフィールリストを初期化する
	 *
	 */
	private void InitItems()
	{
		// 領域作成
		m_option_memo = new bool[m_OptionMax];
		// Both arrays are recreated on every InitItems, which discards any pending edits.
		m_option_request = new bool[m_OptionMax];
		
		// スクロールリスト初期化
		m_ScrollList.ClearList( true );

		// 全ての選択項目を登録する
		for(int i = 0; i < m_OptionMax; i++)
		{
			InitOption(i);
			// The edited copy starts equal to the server value, so IsOptionChanged stays false
			// until a row is toggled.
			m_option_request[i] = m_option_memo[i];
		}

		// スクロールバー修正
		m_Slider.AdjustSlider();
	}

	/** 設定項目　初期化 */
	private void InitOption(int opt_no)
	{
		// Prefabインスタンス
		GameObject container = Instantiate( m_PrefabSettingListItem ) as GameObject;
		if (container == null)
		{
			// On failure m_option_memo[opt_no] stays false, and false is copied into the edited
			// array.
			return;
		}

		// スクロールリスト追加
		m_ScrollList.AddItem( container );
		
		// 取得結果解析および設定
		string description = "Option " + opt_no.ToString();

		// Each case turns one server flag into a bool (any non-zero value is on) and passes it,
		// with label strings and its own callback, to the row. Case 3 and the default leave the
		// added row uninitialised.
		switch (opt_no) {
			case 0:
				m_option_memo[opt_no] = m_NetUserProfileRequest.ResponseData.m_data.is_visible_lang != 0 ? true : false;
				description = MLTable.GetString( 1935 );	// “言語・地域”欄の公開
				container.GetComponentInChildren<ProfileSettingsListItem>().Init( m_option_memo[opt_no], description, MLTable.GetString( 1125 ), MLTable.GetString( 1126 ), ChangeOptionLang );
				break;

			case 1:
				m_option_memo[opt_no] = m_NetUserProfileRequest.ResponseData.m_data.is_visible_town != 0 ? true : false;
				description = MLTable.GetString( 1936 );	// “所属国”欄の公開
				container.GetComponentInChildren<ProfileSettingsListItem>().Init( m_option_memo[opt_no], description, MLTable.GetString( 1125 ), MLTable.GetString( 1126 ), ChangeOptionTown );
				break;
				
			case 2:
				m_option_memo[opt_no] = m_NetUserProfileRequest.ResponseData.m_data.is_direct_present != 0 ? true : false;
				description = MLTable.GetString( 2135 );	// プレゼントの受け取り制限
				container.GetComponentInChildren<ProfileSettingsListItem>().Init( m_option_memo[opt_no], description, MLTable.GetString( 1218 ), MLTable.GetString( 1219 ), ChangeOptionPres );
				break;

			// 今後項目が増えた時のためにcase文だけ残しておく
			case 3:
			default:
				break;
		}
	}

	/** パラメータ差し戻しを行う */
	private void RestoreOptions()
	{
		// OUTされる前にあらかじめリクエスト領域が確保されている必要がある
		// 突貫実装なのでこの処理がトリガー
		if (m_option_request == null)
		{
			// Resets edits to the server values. The request array is created first if InitItems
			// has not run.
			m_option_request = new bool[m_OptionMax];
		}

		// メモリからリクエストにコピー
		if (m_option_memo != null)
		{
			m_option_request[0] = m_option_memo[0];
			m_option_request[1] = m_option_memo[1];
			m_option_request[2] = m_option_memo[2];
		}
	}

	/** 変更コールバック */
	private void ChangeOptionLang(bool value)
	{
		ChangeOptions(value, 0);
	}
	private void ChangeOptionTown(bool value)
	{
		ChangeOptions(value, 1);
	}
	private void ChangeOptionPres(bool value)
	{
		ChangeOptions(value, 2);
	}
	private void ChangeOptions(bool value, int no)
	{
		// 数値ランクチェック
		if (no < 0 || no > 2)
		{
			// Callbacks map each row to a fixed index. Indices outside 0 to 2 are ignored, and
			// edits made before the array exists are dropped.
			return;
		}
		
		if (m_option_request != null)
		{
			m_option_request[no] = value;
		}
	}

	/** 変更が発生したかどうか */
	private bool IsOptionChanged( int no )
	{
		// 数値ランクチェック
		if (no < 0 || no > 2)
		{
			return false;
		}
		
		if (m_option_request != null && m_option_memo != null)
		{
			// True only when the edited value differs from the server value; toggling a row twice
			// makes it false again.
			return (m_option_request[no]  != m_option_memo[no]);
		}

		return false;
	}

	/** @brief 起動処理
	 *
	 */
	private void Start()
	{
		// 処理開始
		StartCoroutine( CoStart() );
	}

	/** フェードアウト演出待ちしてから遷移する */
	private IEnumerator WaitFadeOut( string next_scene )
	{
		// ネットワークプリフェッチ
		CNetworkPrefetch.instance.Prefetch( next_scene );

		// 入力ロック開始
		if( m_uiManager ) {
			// Input stays locked from the start of the fade until the next scene loads.
			m_uiManager.LockInput();
		}

		// 暗くして
		FadeManager.BlackOut( 0.2f );
		yield return new WaitForSeconds( 0.2f );

		// 遷移
		SceneTransitionScript.LoadLevel( next_scene );
	}

	/** @brief ＯＫボタン押下で保存する */
	private IEnumerator CoSaveAndReturn()
	{
		// GenericWindow変数
		bool dialogRequired = false;
		// Scans the indices in order; the loop stops at the first changed one, or ends when num
		// reaches m_OptionMax.
		int num = 0;
		string message = null;
		GameObject baseObject = null;
		PoleGenericWindowScript window = null;
		
		// 更新があるかどうかチェック
		while (num < m_OptionMax)
		{
			if (IsOptionChanged(num))
			{
				dialogRequired = true;
				break;
			}
			
			++num;
		}

		if (dialogRequired)
		{
			// プロフィール設定情報更新確認
			message = MLTable.GetString( 361 );
			
			// The confirmation window is placed one unit nearer than this object on z.
			baseObject = Instantiate( ResourceManager.Load("SIM/Shop/Prefabs/ShopPoleConfirmWindow") ) as GameObject;
			baseObject.transform.position = new Vector3(0, 0, transform.position.z - 1.0f);
			baseObject.GetComponentInChildren<GenericWindow>().m_Text = message;
			window = baseObject.GetComponent<PoleGenericWindowScript>();
			
			// Polls once per frame until the window leaves RUNNING, then reads its status before
			// destroying it.
			while (window.Status == PoleGenericWindowScript.STATUS.RUNNING)
			{
				yield return null;
			}
			
			PoleGenericWindowScript.STATUS status = window.Status;
			Destroy(baseObject);
			window = null;
			baseObject = null;

			// 変更があったときのみ
			if (status == PoleGenericWindowScript.STATUS.OK
			 && m_NetAccess) {
				// Only changed flags are set, so the others stay -1 and are left out. For example,
				// toggling only the town row sends set_town_visible alone.
				if (IsOptionChanged(0)) {
					m_NetUserProfileRequest.Lang = m_option_request[0];
				}
				if (IsOptionChanged(1)) {
					m_NetUserProfileRequest.Town = m_option_request[1];
				}
				if (IsOptionChanged(2)) {
					m_NetUserProfileRequest.Present = m_option_request[2];
				}
				yield return StartCoroutine( m_NetAccess.Access( m_NetUserProfileRequest ) );
			}
		}

		// Reached when nothing changed, on cancel, and after the update request; the request's
		// result is not read here.
		ToTop();

		yield break;
	}

	/** 保存して戻るボタンを押したとき */
	private void TapOK()
	{
		// 通信呼び出し
		StartCoroutine( CoSaveAndReturn() );
	}

	/** 戻るボタンを押したとき */
	private void ToTop()
	{
		// プロフィールトップへ移る
		StartCoroutine( WaitFadeOut( "ProfileTop" ) );
	}
}
