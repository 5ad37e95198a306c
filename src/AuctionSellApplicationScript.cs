/*
 * Drives setup and scene exits for the auction sell screen. Start runs CoStart, which keeps the
 * screen black while the user-monster list is fetched. On an error it sends the player to the
 * city; otherwise it hands the list to the card app and fades in with input locked. TapMenu and
 * TapCity forward button presses to a UICommon component by message, and WaitFadeOut prefetches
 * and loads another scene after a short fade-out.
 */
using AuctionNS;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// オークション（出品アプリ）
/// </summary>
[AddComponentMenu("")]
public class AuctionSellApplicationScript : MonoBehaviour
{
	// 表示用アイテムプレハブ.
	public GameObject m_PrefabListItem;
	// かーどアプリ.
	public AuctionLineupCardScript		m_AuctionLineupCardScript;
	// スクロールリスト
	public UIScrollList			m_ScrollList;
	// 矢印スライダ.
	public ArrowSliderScript		m_ArrowSlider;
	
	// ゲーム中UI.
	public UIManager			m_uiManager;

	// ゲーム中UIのルート.
	protected GameObject		m_OuterUI;

	public AuctionCardAppScript m_CardApp;

	public AuctionNetAccessScript m_NetAccess;
	protected CNetAuctionUserMonsterRequest m_NetAuctionUserMonsterRequest = new CNetAuctionUserMonsterRequest();

	/// <summary>
	/// セットアップ
	/// </summary>
	private System.Collections.IEnumerator CoStart()
	{
		FadeManager.SetBlack();

		// With no network accessor assigned, no request is sent, but the error check below still
		// runs on the request object.
		if (m_NetAccess) {
			yield return this.StartCoroutine(m_NetAccess.Access(m_NetAuctionUserMonsterRequest));
		}

		
		// On error the fade-in is skipped, so the screen stays black while the city transition
		// starts.
		if (m_NetAuctionUserMonsterRequest.IsError()) {
			TapCity();
			yield break;
		}

		// Input stays locked from before the card app is filled until the 0.2 s fade-in has
		// finished.
		if ((bool)m_uiManager) {
			m_uiManager.LockInput();
		}

		if(m_CardApp != null)
		{
			m_CardApp.Init(m_NetAuctionUserMonsterRequest.ResponseData.data);
		}

		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);

		if ((bool)m_uiManager) {
			m_uiManager.UnlockInput();
		}
	}

	/// <summary>
	/// セットアップ
	/// </summary>
	private void Setup()
	{
	}

	private void Restart()
	{
	}

	/// <summary>
	/// 開始
	/// </summary>
	private void Start()
	{
		this.StartCoroutine(this.CoStart());
	}

	/// <summary>
	/// ボタン you押したとき
	/// GenericWindowのボタンが押されたときここに来る
	/// </summary>
	private void TapMenu()
	{
		// すでに開いていたら何もしない.
		if(m_OuterUI != null)
		{
			return;
		}

		// GenericWindowは、GenericWindow.SendKillMessage()よりコールされる.
		// ここYaる.
		{
			// グレーアウトする
			UICommon uiCommon = base.GetComponent<UICommon>();
			if ((bool)uiCommon)
			{
				uiCommon.SendMessage("PushOtherButton");
			}
		}
		
		m_OuterUI = GameObject.FindObjectOfType(typeof(GenericWindow)) as GameObject;
		if(m_OuterUI == null) return;
	}


	/// <summary>
	/// 都市ボタン you押したとき
	/// </summary>
	private void TapCity()
	{
		UICommon uiCommon = base.GetComponent<UICommon>();
		// Without a UICommon component nothing happens, not even the input lock.
		if ((bool)uiCommon)
		{
			if ((bool)m_uiManager) {
				m_uiManager.LockInput();
			}

			uiCommon.SendMessage("PushCityButton");
		}
	}

	/// <summary>
	/// フェードアウト待ち
	/// </summary>
	private System.Collections.IEnumerator WaitFadeOut(string next_scene)
	{
		// The prefetch for the next scene starts before input is locked and before the 0.2 s
		// fade-out begins.
		CNetworkPrefetch.instance.Prefetch(next_scene);

		if ((bool)m_uiManager) {
			m_uiManager.LockInput();
		}

		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);

		SceneTransitionScript.LoadLevel(next_scene);
	}
}
