using UnityEngine;

/// <summary>
/// アライアンスリクエストパネルタワー情報コンテンツ.
/// </summary>
[AddComponentMenu("")]
public class AllianceRequestPanelTowerScript : AllianceRequestPanelBaseScript
{
	/// <summary>
	/// アライアンスシムデータ.
	/// </summary>
	public SIM_AllianceManageDungeon m_SimData;
	/// <summary>
	/// レベル1説明テキスト.
	/// </summary>
	public SpriteText m_TextLV1;
	/// <summary>
	/// レベル2説明テキスト.
	/// </summary>
	public SpriteText m_TextLV2;
	/// <summary>
	/// レベル3説明テキスト.
	/// </summary>
	public SpriteText m_TextLV3;
	/// <summary>
	/// レベル4説明テキスト.
	/// </summary>
	public SpriteText m_TextLV4;
	/// <summary>
	/// レベル5説明テキスト.
	/// </summary>
	public SpriteText m_TextLV5;
	/// <summary>
	/// レベル6説明テキスト.
	/// </summary>
	public SpriteText m_TextLV6;
	/// <summary>
	/// 残骸説明テキスト.
	/// </summary>
	public SpriteText m_TextDebris;
	/// <summary>
	/// 合計数説明テキスト.
	/// </summary>
	public SpriteText m_TextTotal;
	/// <summary>
	/// スクロールリスト.
	/// </summary>
	public UIScrollList m_ScrollList;
	/// <summary>
	/// アローがついたスライダー.
	/// </summary>
	public ArrowSliderScript m_Slider;
	/// <summary>
	/// リクエストアイテムプレハブ.
	/// </summary>
	public GameObject m_PrefabRequest;
	/// <summary>
	/// ページテキスト.
	/// </summary>
	public SpriteText m_PageText;
	/// <summary>
	/// アライアンス管理API アクセスオブジェクト.
	/// </summary>
	protected AllianceNS.CNetManageDungeonRequest m_NetManageDungeonRequest = new AllianceNS.CNetManageDungeonRequest();

	/// <summary>
	/// リクエスト情報を追加.
	/// </summary>
	/// <param name="data">塔情報.</param>
	private void AddListItem(SIM_AllianceManageDungeon.Dungeon data)
	{
		// Each dungeon gets its own prefab instance, and Callback is handed to the row so that
		// tapping it moves the field view to that tower.
		GameObject rp = Instantiate(m_PrefabRequest) as GameObject;
		rp.SetActive(true);
		AllianceRequestItemDungeonScript script = rp.GetComponentInChildren<AllianceRequestItemDungeonScript>();
		script.Init(data, new AllianceRequestItemDungeonScript.Callback(Callback));
		m_ScrollList.AddItem(rp);
	}

	/// <summary>
	/// 塔情報セットアップ.
	/// </summary>
	private void SetupDungeons()
	{
		// Rows are appended in the order the server returned them.
		for (int i=0; i<m_SimData.dungeons.Length; ++i)
		{
			AddListItem(m_SimData.dungeons[i]);
		}

		// The slider is adjusted only after every row is added, so its range matches the final
		// list length.
		m_Slider.AdjustSlider();
	}

	/// <summary>
	/// 塔数セットアップ.
	/// </summary>
	/// <param name="sptext">塔数テキスト.</param>
	/// <param name="level">塔タワー情報.</param>
	private void SetTowerNum(SpriteText sptext, SIM_AllianceManageDungeon.Level level)
	{
		if (sptext == null)
		{
			return;
		}
		
		if (level == null)
		{
			return;
		}
		
		// Shows the alliance count followed by the player's own count in brackets, e.g. group_num
		// 5 and my_num 2 give "5(2)".
		sptext.Text = level.group_num.ToString()+"("+level.my_num.ToString()+")";
		
	}

	/// <summary>
	/// レベル情報セットアップ.
	/// </summary>
	private void SetupLevels()
	{
		if (m_SimData.levels == null)
		{
			return;
		}

		for (int i=0; i<m_SimData.levels.Length; ++i)
		{
			SIM_AllianceManageDungeon.Level level = m_SimData.levels[i];
			// Levels 1 to 6 each have their own text and level 7 goes to the debris text. Any
			// other level value is ignored.
			switch (level.level)
			{
			case 1:
				SetTowerNum(m_TextLV1, level);
				break;
			case 2:
				SetTowerNum(m_TextLV2, level);
				break;
			case 3:
				SetTowerNum(m_TextLV3, level);
				break;
			case 4:
				SetTowerNum(m_TextLV4, level);
				break;
			case 5:
				SetTowerNum(m_TextLV5, level);
				break;
			case 6:
				SetTowerNum(m_TextLV6, level);
				break;
			case 7:
				SetTowerNum(m_TextDebris, level);
				break;
			}
		}

		if (m_TextTotal != null)
		{
			m_TextTotal.Text = m_SimData.dungeon_total.ToString()+"("+m_SimData.my_dungeon_total.ToString()+")";
		}
	}

	/// <summary>
	/// 全体セットアップ.
	/// </summary>
	private void Setup()
	{
		// The list is cleared first so that rows from the previous page are not stacked with the
		// new page.
		m_ScrollList.ClearList(true);
		SetupLevels();
		SetupDungeons();
		
		// For example, page 2 of 5 is shown as "2/5".
		m_PageText.Text = string.Format("{0}/{1}", m_SimData.page, m_SimData.page_max);
	}

	/// <summary>
	/// 受信完了.
	/// </summary>
	private void NetDone()
	{
		if (m_NetManageDungeonRequest.IsError())
		{	// エラーの場合終了
			m_AppScript.Exit();
			return;
		}

		m_SimData = m_NetManageDungeonRequest.ResponseData.data;
		Setup();

		// Normal mode is set only after a successful setup. On error the app exits instead.
		m_Mode = EXEC_MODE.EM_NORMAL;
	}

	/// <summary>
	/// 再スタートしてくる.
	/// </summary>
	private void DoRestart()
	{
		// The mode stays EM_INIT until NetDone runs for this request.
		m_Mode = EXEC_MODE.EM_INIT;
		m_AppScript.m_NetAccess.ProcessNetAccess(m_NetManageDungeonRequest, new Shop.Done(this.NetDone));
	}

	/// <summary>
	/// 再スタート.
	/// </summary>
	public void Restart()
	{
		// Restart and a tab press always go back to page 1.
		m_NetManageDungeonRequest.Init(AllianceContextScript.s_AllianceID, 1);
		DoRestart();
	}

	/// <summary>
	/// データがタップされた際にその場所へ移動する.
	/// </summary>
	/// <param name="data">リクエスト情報.</param>
	private void Callback(SIM_AllianceManageDungeon.Dungeon data)
	{
		m_AppScript.ToField(data.lx, data.ly);
	}

	#region ページャーイベント
	/// <summary>
	/// 次ページ.
	/// </summary>
	private void TapNext()
	{
		// Paging requests stay within 1..page_max, so a tap at either end sends nothing.
		if (m_SimData.page >= m_SimData.page_max)
		{	// 現在最大ページ
			return;
		}

		m_NetManageDungeonRequest.Init(AllianceContextScript.s_AllianceID, m_SimData.page+1);
		DoRestart();
	}

	/// <summary>
	/// 前ページ.
	/// </summary>
	private void TapBefore()
	{
		if (m_SimData.page <= 1)
		{	// 現在最小
			return;
		}
		
		m_NetManageDungeonRequest.Init(AllianceContextScript.s_AllianceID, m_SimData.page-1);
		DoRestart();
	}
	
	/// <summary>
	/// 最初のページへ.
	/// </summary>
	private void TapFirst()
	{
		if (m_SimData.page <= 1)
		{	// 現在最小
			return;
		}
		
		m_NetManageDungeonRequest.Init(AllianceContextScript.s_AllianceID, 1);
		DoRestart();
	}
	
	/// <summary>
	/// 最後のページへ.
	/// </summary>
	private void TapLast()
	{
		if (m_SimData.page >= m_SimData.page_max)
		{	// 最後
			return;
		}
		
		m_NetManageDungeonRequest.Init(AllianceContextScript.s_AllianceID, m_SimData.page_max);
		DoRestart();
	}
	#endregion

	/// <summary>
	/// タブが押された.
	/// </summary>
	private void TapTab()
	{
		Restart();
	}
}
