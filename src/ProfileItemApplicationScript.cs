/*
 * Shows either the equipment list or the medal list for the user id held in ProfileContextScript.
 * Start registers a back-key handler and launches CoStart, which picks the view type and runs
 * CoNetStart. CoNetStart takes a running prefetch's result or else sends its own request, then
 * builds the rows with InitItems behind a black fade and an input lock. The tab taps switch
 * m_ViewType and rebuild from the response already held, without sending a new request. A request
 * error or the back key leads to ProfileTop after a fade-out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/** @brief プロフィールしらべるCL装備品、メダル画面アプリケーションスクリプト
 *
 */
[AddComponentMenu("")]
public class ProfileItemApplicationScript : MonoBehaviour
{
	/// <summary>
	/// Medals per line. With 7 medals, InitItems builds lines of 3, 3 and 1.
	/// </summary>
	protected const int AwardsHorizontalNum = 3;	// メダル１行当たりの表示数

	public UIManager m_uiManager;

	protected GameObject m_OuterUI = null;			// メニューから遷移した各画面
	public ProfileNetAccessScript m_NetAccess;		// 通信クラス
	public UIScrollList m_ItemScrollList1;			// 装備品用スクロールリスト
	public GameObject m_ItemArrowSlider1;			// 装備品用スクロールリスト外側スライダ(上)
	public GameObject m_ItemArrowSlider2;			// 装備品用スクロールリスト外側スライダ(下)
	public UIScrollList m_AwardsScrollList;			// メダル用スクロールリスト
	public GameObject m_AwardsArrowSlider;			// メダル用スクロールリスト外側スライダ

	protected int m_ViewID;							// 検索UserID
	/// <summary>
	/// Chooses the InitItems branch. Any value other than 0 or 1 makes InitItems return without
	/// building anything.
	/// </summary>
	protected int m_ViewType;						// 0:装備品リスト 1:メダルリスト

	public GameObject m_PrefabListItem;				// 装備品用コンテナPrefab
	public GameObject m_PrefabListAwards;			// メダル用コンテナPrefab

	public GameObject m_DescriptionItem;			// 装備品表示時説明
	public GameObject m_DescriptionMedal;			// メダル表示時説明

	public UIPanelTab m_TabItem;					// 表示選択タブ(装備品)
	public UIPanelTab m_TabAward;					// 表示選択タブ(メダル)

	/// <summary>
	/// Replaced by the prefetched request when one is used; InitItems and both tab coroutines read
	/// its ResponseData.
	/// </summary>
	protected ProfileNS.CNetUserProfileItemRequest m_NetUserProfileItemRequest = new ProfileNS.CNetUserProfileItemRequest();

	/** @brief プリフェッチ結果を利用する
	 *
	 */
	private IEnumerator WaitPrefetch()
	{
		// Polls once per frame until the shared prefetch leaves BUSY, then adopts its result
		// object and resets the prefetch so it is not taken again.
		while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
		{
			yield return null;
		}

		// プリフェッチ結果を利用する
		m_NetUserProfileItemRequest = CProfileItemPrefetch.s_Result;

		// プリフェッチモードリセット
		CommonPrefetch.Reset();
	}

	/** @brief profile取得処理
	 *
	 */
	private IEnumerator CoNetStart()
	{
		// 演出を黒から入る
		FadeManager.SetBlack();
		
		// インジケータ表示
		IndicatorView.Start();
		
		// プリフェッチ実行中はプリフェッチ終了を待って結果を利用する
		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE)
		{
			// Any non-IDLE prefetch mode takes this path, so Init is not called with m_ViewID and
			// m_ViewType here.
			yield return StartCoroutine(WaitPrefetch());
		}
		else if( m_NetAccess ) {
			// データ取得
			m_NetUserProfileItemRequest.Init( m_ViewID, m_ViewType );
			// With no m_NetAccess and no prefetch, nothing is sent and the error check below runs
			// on a request that never went out.
			yield return StartCoroutine( m_NetAccess.Access( m_NetUserProfileItemRequest ) );
		}

		// On error the black is removed instantly and the screen leaves for ProfileTop without
		// building any rows.
		if( m_NetUserProfileItemRequest.IsError() )
		{
			// 演出黒解除
			FadeManager.BlackIn( 0f );

			// 人物Topへ戻す
			TapProfileTop();
			yield break;
		}

		// 入力ロック開始
		if( m_uiManager ) {
			// Input stays locked while rows are built and during the 0.2 s fade-in, so taps cannot
			// reach a half-built list.
			m_uiManager.LockInput();
		}

		// 装備品メダルリスト初期化
		InitItems();

		// インジケータ非表示
		IndicatorView.Stop();
	
		// 演出黒解除
		FadeManager.BlackIn( 0.2f );
		// Waits for as long as the fade lasts, so input unlocks only once the screen is fully
		// visible.
		yield return new WaitForSeconds( 0.2f );

		// 入力ロック終了
		if( m_uiManager ) {
			m_uiManager.UnlockInput();
		}
	}

	/** @brief 装備品メダルリストを初期化する
	 *
	 */
	private void InitItems()
	{
		// 念のためnullチェック
		if (m_NetUserProfileItemRequest.ResponseData.data == null)
		{
			// A missing data block leaves both lists as they were.
			return;
		}
		
		// 表示対象データのタイプで処理分岐
		if (m_ViewType == 0)
		{
			// 念のためnullチェック
			if (m_NetUserProfileItemRequest.ResponseData.data.item == null)
			{
				return;
			}

			// 行数を取得してコンテナ分用意
			int num = m_NetUserProfileItemRequest.ResponseData.data.item.Length;
			
			// スクロールリスト初期化
			m_ItemScrollList1.ClearList( true );
			
			// 装備品総数を取得
			int item_total = m_NetUserProfileItemRequest.ResponseData.data.item_total;
			// Remembers the first row so it can be tapped once all rows exist, which makes it the
			// default selection.
			ItemContainerScript first_container = null;
			
			// コンテナ生成ループ
			for (int i = 0; i < num; ++i)
			{
				// Prefabインスタンス
				GameObject container = Instantiate(m_PrefabListItem) as GameObject;
				// A failed instantiation ends InitItems. Rows added so far stay, and the
				// description and sliders are not initialised.
				if (container == null)
				{
					return;
				}
				container.SetActive(true);
				
				//親の子供に登録
				container.transform.parent = transform;
				
				//位置設定(行間隔を50として）
				container.transform.localPosition = new Vector3(0, 0 - (i * 50), 0);
				
				// コンテナに対して装備品データを追加する
				ItemContainerScript script = container.GetComponentInChildren<ItemContainerScript>();
				// Every row shares the one description object and the server's item_total, which a
				// tap uses to fill in the description.
				script.Set(m_NetUserProfileItemRequest.ResponseData.data.item[i], m_DescriptionItem, item_total);
				if (first_container == null)
				{
					first_container = script;
				}

				// 行コンテナをスクロールリストに追加
				m_ItemScrollList1.AddItem(container);
			}
			
			// すべてのコンテナ生成終了後に説明文初期化
			m_DescriptionItem.GetComponent<DescriptionScript>().Init( item_total );
			
			// スクロールバーの調整
			m_ItemArrowSlider1.GetComponent<ArrowSliderScript>().AdjustSlider();
			// Both sliders are adjusted only after every row has been added to the list.
			m_ItemArrowSlider2.GetComponent<ArrowSliderScript>().AdjustSlider();

			// 最初のコンテナを選択状態にする
			if (first_container != null)
			{
				// The first row is tapped after the description's Init. An empty item array leaves
				// nothing selected.
				first_container.Tap();
			}
		}
		else if (m_ViewType == 1)
		{
			// 念のためnullチェック
			if (m_NetUserProfileItemRequest.ResponseData.data.awards == null)
			{
				return;
			}

			// メダルリストをローカルに保存
			SIM_Award[] awards = m_NetUserProfileItemRequest.ResponseData.data.awards;
			
			// 行数を取得してコンテナ分用意
			int num = m_NetUserProfileItemRequest.ResponseData.data.awards.Length;
			
			// スクロールリスト初期化
			m_AwardsScrollList.ClearList( true );
			
			// 所有メダルあたり横並びの行数を定義
			int num_horiz = AwardsHorizontalNum;
			
			// 所有メダル総数を取得
			int award_total = num;
			ProfileMedalContainerScript first_container = null;

			// ライン生成ループ
			ProfileMedalListLineScript line_script = null;
			// A line prefab is created whenever line_script is null, which happens at the start
			// and after each full line, and medals fill its slots in order.
			for (int i = 0; i < num; ++i)
			{
				// ラインがなければ行生成
				if (line_script == null)
				{
					GameObject go = (GameObject)Instantiate( m_PrefabListAwards );
					if (go == null)
					{
						// Breaking here skips the remaining medals, but the partial-line check,
						// the description setup and the slider adjustment below still run.
						break;
					}

					// Prefab化し易い用、専用スクリプトのインスタンスを
					// Prefab化時に追加して呼び出すようにしました
					line_script = go.GetComponent<ProfileMedalListLineScript>();
					if (line_script == null)
					{
						break;
					}

					// 行の初期化、追加するメダルの子要素分Prefabを用意させる
					line_script.Init( num_horiz );
					
					// 行ごとの子要素間隔を設定する
					line_script.SetInterval( (float)120, (float)0, (float)0 );
				}

				// 念のためNULLチェック
				if (line_script == null)
				{
					break;
				}

				// 行に子要素のメダルを追加
				ProfileMedalContainerScript script = line_script.InstantiateChild();
				// award_total is the length of the awards array, unlike the item branch, which
				// uses the server's item_total.
				script.Set(awards[i], m_DescriptionMedal, award_total);
				if (first_container == null)
				{
					first_container = script;
				}

				// ２種類の上限でラインを閉じる
				if (( i + 1 ) % num_horiz <= 0)
				{
					// 行コンテナをスクロールリストに追加
					m_AwardsScrollList.AddItem(line_script.gameObject);
					
					// ラインをリセットする
					line_script = null;
				}
			}

			// 不足要素のライン登録忘れチェック
			if (line_script != null)
			{
				// 行コンテナをスクロールリストに追加
				m_AwardsScrollList.AddItem(line_script.gameObject);

				// ラインをリセットする
				line_script = null;
			}

			// すべてのコンテナ生成終了後に説明文初期化
			m_DescriptionMedal.GetComponent<DescriptionScript>().Init( award_total );
			
			// スクロールバーの調整
			m_AwardsArrowSlider.GetComponent<ArrowSliderScript>().AdjustSlider();

			// 最初のコンテナを選択状態にする
			if (first_container != null)
			{
				first_container.Tap();
			}
		}
		else
		{
			return;
		}
	}

	/** @brief 初期化処理
	 *
	 */
	private IEnumerator CoStart()
	{
		yield return null;

		// 表示ユーザーIDを取得
		m_ViewID = ProfileContextScript.s_UserID;

		// 自分へのプロフィール照会かどうか
		if (ProfileContextScript.IsShowMyProfile())
		{
			// 自分自身のIDである場合は
			// 装備品リスト
			m_ViewType = 0;
			// Viewing one's own profile shows equipment first, and the medal tab stays usable.
			m_TabItem.Value = true;
		}
		else
		{
			// 他人へのプロフィール照会時は
			// 表示タブはメダルだけなのでメダルリストとし、
			// タブボタンは押下不可にする
			m_ViewType = 1;
			// Viewing another user's profile disables the equipment tab, so only medals are
			// requested (type 1) and shown.
			m_TabItem.controlIsEnabled = false;
			m_TabAward.Value = true;
		}

		// プロフィール取得処理を開始
		yield return StartCoroutine( CoNetStart() );
	}

	/** @brief 起動処理
	 *
	 */
	private void Start()
	{
		// 戻る登録
		QuitManager.PushBackDelegate();
		// Pushes a new back-key slot and registers TapProfileTop in it. OnDestroy unregisters it
		// and then pops the slot, in reverse order.
		QuitManager.RegisterBackDelegate( TapProfileTop );

		// 処理開始
		StartCoroutine( CoStart() );
	}

	/** @brief OnDestroy処理
	 *
	 */
	private void OnDestroy()
	{
		// バックキー監視終了
		QuitManager.UnregisterBackDelegate( TapProfileTop );

		// 戻る登録解除
		QuitManager.PopBackDelegate();
	}

	/** @brief メニューボタン押下時処理：InitProfileMenu表示
	 *
	 */
	private void TapMenu()
	{
		// 別の画面が開いていた場合は処理を行わない
		if (m_OuterUI != null)
		{
			// Menu taps are ignored while a window reference is held.
			return;
		}

		// その他ボタン押下処理実行
		UICommon ui_common = GetComponent<UICommon>();
		if(ui_common)
		{
			ui_common.SendMessage("PushOtherButton");
		}

		// その他オブジェクトの参照を取得する
		m_OuterUI = FindObjectOfType( typeof( GenericWindow ) ) as GameObject;
		if (m_OuterUI == null)
		{
			return;
		}
	}

	/** @brief 戻る：都市画面遷移処理
	 *
	 */
	private void TapCity()
	{
		// 城下町を押下した時の処理を実行
		UICommon ui_common = GetComponent<UICommon>();
		// Input is locked only when a UICommon exists to carry out the transition, so taps are
		// blocked while the scene changes.
		if( ui_common ) {
			if( m_uiManager ) {
				m_uiManager.LockInput();
			}
			ui_common.SendMessage("PushCityButton");
		}
	}

	/** @brief 地図画面への遷移
	 *
	 */
	private void TapMap()
	{
		UICommon ui_common = this.GetComponent<UICommon>();
		if (ui_common)
		{
			if( m_uiManager ) {
				m_uiManager.LockInput();
			}
			// 地図に飛ばす
			ui_common.SendMessage("PushMapButton");
		}
	}

	/** @brief 戻る：人物画面遷移処理
	 *
	 */
	private void TapUnit()
	{
		UICommon ui_common = GetComponent<UICommon>();
		if (ui_common)
		{
			// 兵科押下時はいつもの兵科へ行く
			if( m_uiManager ) {
				m_uiManager.LockInput();
			}
			ui_common.SendMessage("PushUnitButton");
		}
	}

	/** @brief  アプリケーション終了、プロフィールトップへ遷移 */
	private void TapProfileTop()
	{
		// ズームに使用するユーザーＩＤをストアしておく
		AppGlobal.SetUserIDForProfile( ProfileContextScript.s_UserID );

		// トップ画面照会へ
		StartCoroutine( WaitFadeOut( "ProfileTop" ) );
	}

	/** @brief フェードアウト：指定画面に遷移する */
	private IEnumerator WaitFadeOut( string next_scene )
	{
		// ネットワークプリフェッチ
		CNetworkPrefetch.instance.Prefetch( next_scene );

		// 入力ロック開始
		if( m_uiManager ) {
			// The next scene's prefetch is started before the fade, and input stays locked from
			// here until LoadLevel.
			m_uiManager.LockInput();
		}

		// 暗くする
		FadeManager.BlackOut( 0.2f );
		yield return new WaitForSeconds( 0.2f );
		
		// 遷移
		SceneTransitionScript.LoadLevel( next_scene );
	}

	/** @brief 装備品表示へ変更
	 *
	 */
	private void TapTabItem()
	{
		// Tab taps run as coroutines. Each returns at once if its view is already showing.
		StartCoroutine(CoTapTabItem());
	}
	
	/** @brief メダル表示へ変更
	 *
	 */
	private void TapTabAwards()
	{
		StartCoroutine(CoTapTabAwards());
	}

	/** @brief 装備品表示へ変更
	 *
	 */
	private IEnumerator CoTapTabItem()
	{
		// 同じ表示はしない
		if (m_ViewType == 0)
		{
			yield break;
		}
		
		// リストを装備品表示に初期化
		m_ViewType = 0;
		
		// スクロールリスト初期化
		m_ItemScrollList1.ClearList( true );
		// Both lists are emptied, so the previous view's rows disappear before InitItems builds
		// the new view's list.
		m_AwardsScrollList.ClearList( true );

		// 装備品メダルリスト初期化
		InitItems();
	}

	/** @brief メダル表示へ変更
	 *
	 */
	private IEnumerator CoTapTabAwards()
	{
		// 同じ表示はしない
		if (m_ViewType == 1)
		{
			yield break;
		}
		
		// リストをメダル表示に初期化
		m_ViewType = 1;

		// スクロールリスト初期化
		m_ItemScrollList1.ClearList( true );
		m_AwardsScrollList.ClearList( true );
		
		// 装備品メダルリスト初期化
		InitItems();
	}
}
