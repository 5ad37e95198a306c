/*
 * Window for choosing a nation within a region. Initialize stores the region and starts
 * CoInitialize, which shows the region name, fetches the nation list, shows the days left before a
 * change and fills the scroll list with two flag buttons per row. A tap runs CoSetNation: a
 * confirmation popup, the registration request, then a completion message. The window then sets
 * Result, sets Status to OK and deactivates itself. The nested CNetNationList and CNetNationRegist
 * classes are the request objects for those two calls.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 国選択ウィンドウ.
/// </summary>
[AddComponentMenu("")]
public class AllianceNationSelectWindowScript : PoleGenericWindowScript
{
	/// <summary>
	/// ネットアクセス.
	/// </summary>
	public ShopNetAccessScript m_NetAccess;
	/// <summary>
	/// プレハブ.
	/// </summary>
	public GameObject m_PrefabItem;
	/// <summary>
	/// スクロールリスト.
	/// </summary>
	public UIScrollList m_ScrollList;
	/// <summary>
	/// スクロールリストで使用するスライダー.
	/// </summary>
	public ArrowSliderScript m_Slider;
	/// <summary>
	/// 広域名.
	/// </summary>
	public SimpleSpriteSystemFont m_RegionName;
	/// <summary>
	/// 変更までの日数.
	/// </summary>
	public SpriteText m_ChangeDays;
	/// <summary>
	/// 広域選択情報.
	/// </summary>
	protected SIM_RegionList.SIM_RegionListItem m_Region;
	/// <summary>
	/// 国選択結果.
	/// </summary>
	protected SIM_AllianceNationList.SIM_AllianceNationListItem m_Result;

	#region プロパティ
	/// <summary>
	/// 結果.
	/// </summary>
	public SIM_AllianceNationList.SIM_AllianceNationListItem Result
	{
		get{ return m_Result; }
	}
	#endregion

	/// <summary>
	/// 国一覧取得API アクセスオブジェクト.
	/// </summary>
	protected CNetNationList m_NetList = new CNetNationList();

	/// <summary>
	/// 国登録API アクセスオブジェクト.
	/// </summary>
	protected CNetNationRegist m_NetRegist = new CNetNationRegist();
	
	/// <summary>
	/// 初期化.
	/// </summary>
	private IEnumerator CoInitialize()
	{
		// The region name is shown before the network call, so it appears even if the call fails.
		m_RegionName.m_Text = m_Region.name;
		m_RegionName.SetText();

		// 国情報の取得
		m_NetList.Init(m_Region.id);
		// Waits until the access coroutine has finished before reading the response.
		yield return StartCoroutine(m_NetAccess.Access(m_NetList));
		// On error the coroutine stops with an empty list and an unadjusted slider, and Status is
		// left unchanged.
		if (m_NetList.IsError())
		{	// 失敗したのでハンドリング
			yield break;
		}

		// 残り日数
		if(m_NetList.ResponseData.data.remain_day > 0)
		{
			// Message 560 has its [VALUE_1] placeholder replaced with the remaining days. When
			// remain_day is 0 or less the text is left as it was.
			string message = MLTable.GetString(560);
			m_ChangeDays.Text = message.Replace("[VALUE_1]",	m_NetList.ResponseData.data.remain_day.ToString());
		}

		// The response parser leaves nation_list null when the server list is missing or empty.
		if (m_NetList.ResponseData.data.nation_list != null)
		{
			// count is the column of the current row, 0 or 1. container holds the row being built.
			int count = 0;
			GameObject container = null;
			for(int i = 0; i < m_NetList.ResponseData.data.nation_list.Length; ++i)
			{
				GameObject gameobj = Instantiate(m_PrefabItem) as GameObject;
				gameobj.SetActive(true);
				
				var item = m_NetList.ResponseData.data.nation_list[i];
				// Each button reports its own item back through Tap.
				gameobj.GetComponent<AllianceNationFlagBtn>().Initialize(item, Tap);

				{
					switch(count)
					{
					// First in a row: a new container is created, the flag is placed at x -368 and
					// count moves to 1.
					case 0:
						container = instantiateListItemContainer();
						gameobj.transform.position = new Vector3(-368.0f, 0.0f, 0.0f);
						gameobj.transform.parent = container.transform;
						count++;
						continue;
					// Second in a row: the flag is placed at x 32, the full row is added to the
					// list and count returns to 0.
					case 1:
						gameobj.transform.position = new Vector3(32.0f, 0.0f, 0.0f);
						gameobj.transform.parent = container.transform;
						m_ScrollList.AddItem(container);
						count = 0;
						break;
					}
				}
			}
			// With an odd number of nations, such as 5, the fifth stays in an unadded container
			// with count 1 and is added here.
			if (count != 0)
			{
				m_ScrollList.AddItem(container);
			}
		}

		// The slider is adjusted only after every row is in the list.
		m_Slider.AdjustSlider();
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="region">広域情報.</param>
	public void Initialize(SIM_RegionList.SIM_RegionListItem region)
	{
		// The region must be stored before the coroutine starts, because it reads m_Region
		// straight away.
		m_Region = region;
		StartCoroutine(CoInitialize());
	}

	/// <summary>
	/// リストアイテムコンテナ生成.
	/// </summary>
	/// <returns>リストアイテムコンテナオブジェクト.</returns>
	private static GameObject instantiateListItemContainer() {
		// A bare object with a UIListItemContainer that holds one row of two flags.
		var obj = new GameObject("List Item Container");
		obj.AddComponent<UIListItemContainer>();
		return obj;
	}

	/// <summary>
	/// 選択された.
	/// </summary>
	/// <param name="item">国情報.</param>
	private void Tap(SIM_AllianceNationList.SIM_AllianceNationListItem item)
	{
		// Each tap starts its own confirmation coroutine.
		StartCoroutine(this.CoSetNation(item));
	}

	/// <summary>
	/// 国を設定する.
	/// </summary>
	/// <returns>コルーチン.</returns>
	/// <param name="nation">国情報.</param>
	private IEnumerator CoSetNation(SIM_AllianceNationList.SIM_AllianceNationListItem nation)
	{
		// The popup is a child of this window at local z -1, so it sits in front of it.
		GameObject obj = Instantiate(ResourceManager.Load("SIM/Alliance/AllianceTop/Prefabs/AlcWindow_NationConfirm")) as GameObject;
		obj.transform.parent = transform;
		obj.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
		var confirm = obj.GetComponent<AllianceNationConfirmWindow>();
		// The confirmation text comes from the nation list response.
		confirm.Initialize(nation, m_NetList.ResponseData.data.confirm_message);

		while (confirm.Status == STATUS.NONE)
		{	// 終了するまで待機
			yield return null;
		}
		{
			// The status is read before the popup is destroyed, and any result other than OK ends
			// the coroutine.
			STATUS status = confirm.Status;
			Destroy(confirm.gameObject);
			if (status != STATUS.OK)
			{	// 何もしない
				yield break;
			}
		}

		// Sends the chosen nation's id.
		m_NetRegist.Init(nation.id);
		yield return StartCoroutine(m_NetAccess.Access(m_NetRegist));
		// On error the window stays open, and Result and Status are not changed.
		if (m_NetRegist.IsError())
		{
			yield break;
		}

		{	// 完了ウィンドウ表示
			// Message 562 is shown in a message window in front of this one.
			GameObject gameobj = Instantiate(ResourceManager.Load("SIM/Alliance/AllianceTop/Prefabs/AlcWindow_Message")) as GameObject;
			gameobj.transform.parent = transform;
			gameobj.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
			GenericWindow window = gameobj.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
			window.m_Text = MLTable.GetString(562); // 国変更完了メッセージ
			var window_script = gameobj.GetComponent<PoleGenericWindowScript>();
			// Waits until the message window is closed with any status, then removes it.
			while (window_script.Status == STATUS.NONE)
			{
				yield return null;
			}
			Destroy(window_script.gameObject);
		}

		// Result is set before Status becomes OK, so a caller that polls Status finds the chosen
		// nation.
		m_Result = nation;
		m_Status = STATUS.OK;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 国一覧取得リクエスト.
	/// </summary>
	public class CNetNationList : Shop.INetAccessRequest
	{
		/// <summary>
		/// レスポンス.
		/// </summary>
		protected SimAllianceNationListResponse m_Response = new SimAllianceNationListResponse();
		/// <summary>
		/// 広域ID.
		/// </summary>
		private int m_RegionID = -1;
		
		/// <summary>
		/// レスポンスオブジェクトを取得する.
		/// </summary>
		/// <value>レスポンス.</value>
		public SimAllianceNationListResponse ResponseData
		{
			get	{ return m_Response; }
		}
		
		// Shop.INetAccessRequest
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		/// <summary>
		/// 初期化.
		/// </summary>
		/// <param name="region_id">広域ID.</param>
		public void Init(int region_id)
		{
			// Defaults to -1, and a negative id leaves the region field out of the request.
			m_RegionID = region_id;
		}

		// Shop.INetAccessRequest
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// Passes true as the terminate flag along with the stored region id.
			return SimAllianceNationList.callDelegate(
				true,	// 端末ターミネイト
				dlgt,	// デリゲート
				this.m_RegionID	// 広域ID
				);
		}
		
		/// <summary>
		/// パース.
		/// </summary>
		/// <param name="dict">パース用中間データ.</param>
		public override void Parse(System.Collections.Generic.Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}

	/// <summary>
	/// 国登録リクエスト.
	/// </summary>
	public class CNetNationRegist : Shop.INetAccessRequest
	{
		/// <summary>
		/// レスポンス.
		/// </summary>
		protected SimAllianceNationRegistResponse m_Response = new SimAllianceNationRegistResponse();
		/// <summary>
		/// 国ID.
		/// </summary>
		private int m_NationID = -1;
		
		/// <summary>
		/// レスポンスオブジェクトを取得する.
		/// </summary>
		/// <value>レスポンス.</value>
		public SimAllianceNationRegistResponse ResponseData
		{
			get	{ return m_Response; }
		}
		
		// Shop.INetAccessRequest
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		/// <summary>
		/// 初期化.
		/// </summary>
		/// <param name="nation_id">国ID.</param>
		public void Init(int nation_id)
		{
			// Defaults to -1, and a negative id leaves the nation field out of the request.
			m_NationID = nation_id;
		}
		
		// Shop.INetAccessRequest
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceNationRegist.callDelegate(
				true,	// 端末ターミネイト
				dlgt,	// デリゲート
				this.m_NationID	// 国ID
				);
		}
		
		/// <summary>
		/// パース.
		/// </summary>
		/// <param name="dict">パース用中間データ.</param>
		public override void Parse(System.Collections.Generic.Dictionary<string, object> dict)
		{
		}
	}
}
