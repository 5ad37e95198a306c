using System.Collections;
using UnityEngine;

/// <summary>
/// アライアンスアプリケーションのベース.
/// </summary>
[AddComponentMenu("")]
public class AllianceAppBaseScript : AllianceSceneBaseScript
{
	/// <summary>
	/// 外部ＵＩスクリプト.
	/// </summary>
	protected GameObject m_OuterUI = null;
	/// <summary>
	/// ＵＩマネージャ.
	/// </summary>
	public UIManager m_uiManager;
	/// <summary>
	/// ショップネットアクセス.
	/// </summary>
	public ShopNetAccessScript m_NetAccess;

	/// <summary>
	/// アイテムの初期化を行う.
	/// </summary>
	public virtual void InitItems()
	{
		
	}
	
	/// <summary>
	/// コルーチン版Start.
	/// </summary>
	/// <returns>Coroutine用待機オブジェクト</returns>
	protected virtual IEnumerator CoStart()
	{
		// 画面を暗転
		FadeManager.SetBlack();
		
		// アイテムの初期化を行う
		InitItems();
		
		//  入力制限
		if (m_uiManager) m_uiManager.LockInput();
		
		// フェードアウト
		FadeManager.BlackIn(0.2f);
		// オープン時間と入力解除の待ち時間は同じにする
		yield return new WaitForSeconds(0.2f);
		
		//  入力制限の解除
		if (m_uiManager) m_uiManager.UnlockInput();
	}
	
	/// <summary>
	/// 初期化.
	/// </summary>
	public virtual void Start()
	{
		//BGM再生
		BGMManager.Play(BGMManager.RequestID.BGM_010);
		// 旧Startをコルーチン化したものをStartする
		StartCoroutine(CoStart());
	}

	/// <summary>
	/// メニューに戻る.
	/// </summary>
	public virtual void TapMenu()
	{
		// While an outer UI is open, further menu taps are ignored.
		if (m_OuterUI != null)
		{	// 外部ＵＩが起動中なのでタップ不可能
			return;
		}
		
		UICommon common = GetComponent<UICommon>();
		if (common)
		{
			common.SendMessage("PushOtherButton");
		}
		
		// ポップアップを探す.
		m_OuterUI = FindObjectOfType(typeof(GenericWindow)) as GameObject;
		// When no popup is found, m_OuterUI stays null, so the next menu tap is handled again.
		if (m_OuterUI == null)
		{	// ポップアップがない場合は終了に失敗
			return;
		}
	}
	
	/// <summary>
	/// 都市に戻る.
	/// </summary>
	private void TapCity()
	{
		UICommon common = GetComponent<UICommon>();
		if (common)
		{
			// Input is locked before the transition message so that no further taps are handled
			// while the scene changes.
			if (m_uiManager) m_uiManager.LockInput();
			common.SendMessage("PushCityButton");
		}
	}
	
	/// <summary>
	/// マップへ戻る.
	/// </summary>
	private void TapMap()
	{
		UICommon common = GetComponent<UICommon>();
		if (common)
		{
			if (m_uiManager) m_uiManager.LockInput();
			common.SendMessage("PushMapButton");
		}
	}

	/// <summary>
	/// ユニット編成へ移動.
	/// </summary>
	private void TapUnitEdit()
	{
		UICommon common = GetComponent<UICommon>();
		if (common)
		{
			if (m_uiManager) m_uiManager.LockInput();
			common.SendMessage("PushUnitButton");
		}
	}
}
