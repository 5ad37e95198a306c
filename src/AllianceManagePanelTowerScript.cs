/*
 * Shows an alliance's dungeon summary: per-level counts, a total, and one page of dungeon rows.
 * Restart sends m_NetManageDungeonRequest, and NetDone stores the reply and calls Setup. Setup
 * clears the list, fills the level labels and the total, adds the rows and writes the page label.
 * Paging calls Init on the request with a page number. Tapping a row moves to that dungeon's lx,
 * ly field position.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManagePanelTowerScript : AllianceManagePanelBaseScript
{
	// Data
	public SIM_AllianceManageDungeon m_SimData;

	//
	public SpriteText m_TextLV1;
	public SpriteText m_TextLV2;
	public SpriteText m_TextLV3;
	public SpriteText m_TextLV4;
	public SpriteText m_TextLV5;
	public SpriteText m_TextLV6;
	public SpriteText m_TextDebris;

	public SpriteText m_TextTotal;
	public UIScrollList m_ScrollList;
	public ArrowSliderScript m_Slider;
	public GameObject m_PrefabRequest;

	public SpriteText m_PageText;

	//
	protected AllianceNS.CNetManageDungeonRequest m_NetManageDungeonRequest = new AllianceNS.CNetManageDungeonRequest();


	//
#region Callbacks
	private void AddListItem(SIM_AllianceManageDungeon.Dungeon data)
	{
		GameObject obj = Object.Instantiate(m_PrefabRequest) as GameObject;
		obj.SetActive(true);
		AllianceManageItemDungeonScript script = obj.GetComponentInChildren<AllianceManageItemDungeonScript>();
		script.Init(data, new AllianceManageItemDungeonScript.Callback(Callback));

		m_ScrollList.AddItem(obj);
	}
	private void SetupDungeons()
	{
		for (int i = 0 ; i < m_SimData.dungeons.Length ; i ++) {
			AddListItem(m_SimData.dungeons[i]);
		}
		// AdjustSlider runs only after every row of the page has been added.
		m_Slider.AdjustSlider();
	}
	private void SetTowerNum(SpriteText sptext, SIM_AllianceManageDungeon.Level level)
	{
		if (sptext == null) {
			return;
		}
		if (level == null) {
			return;
		}
		// For group_num 12 and my_num 3 the label reads "12(3)".
		sptext.Text = level.group_num.ToString() + "(" + level.my_num.ToString() + ")";
	}
	private void SetupLevels()
	{
		// With no levels array, both the level labels and the total label are left unchanged.
		if (m_SimData.levels == null) {
			return;
		}
		for (int i = 0 ; i < m_SimData.levels.Length ; i ++) {
			SIM_AllianceManageDungeon.Level level = m_SimData.levels[i];
			// Levels 1 to 6 go to their own labels and level 7 goes to m_TextDebris; any other
			// level is ignored. Labels for levels missing from the data keep their previous text.
			switch (level.level) {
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
			default:
				if (7 == level.level)
					SetTowerNum(m_TextDebris, level);
				break;
			}
		}

		if (m_TextTotal != null) {
			// Uses the same format as the levels; for example, 40 and 9 give "40(9)".
			m_TextTotal.Text = m_SimData.dungeon_total.ToString() + "(" + m_SimData.my_dungeon_total.ToString() + ")";
		}
	}
	private void Setup()
	{
		m_ScrollList.ClearList(true);

		SetupLevels();
		SetupDungeons();

		m_PageText.Text = string.Format("{0}/{1}", m_SimData.page, m_SimData.page_max);
	}


	//
	private void NetDone()
	{
		if (m_NetManageDungeonRequest.IsError()) {
			m_AppScript.Exit();
			return;
		}

		m_SimData = m_NetManageDungeonRequest.ResponseData.data;
		Setup();

		m_Mode = EXEC_MODE.EM_NORMAL;

	}
	public void Restart()
	{
		m_Mode = EXEC_MODE.EM_INIT;
		this.m_AppScript.m_NetAccess.ProcessNetAccess(m_NetManageDungeonRequest, new Shop.Done(NetDone));
	}
	private void Callback(SIM_AllianceManageDungeon.Dungeon data)
	{
		m_AppScript.ToField(data.lx, data.ly);
	}
	private void TapNext()
	{
		if (m_SimData.page >= m_SimData.page_max) {
			return;
		}
		// The one-argument Init also resets the request's alliance id to -1.
		m_NetManageDungeonRequest.Init(m_SimData.page + 1);
		Restart();
	}
	private void TapBefore()
	{
		if (m_SimData.page <= 1) {
			return;
		}
		m_NetManageDungeonRequest.Init(m_SimData.page - 1);
		Restart();
	}
	private void TapFirst()
	{
		if (m_SimData.page <= 1) {
			return;
		}
		m_NetManageDungeonRequest.Init(1);
		Restart();
	}
	private void TapLast()
	{
		if (m_SimData.page >= m_SimData.page_max) {
			return;
		}
		m_NetManageDungeonRequest.Init(m_SimData.page_max);
		Restart();
	}
	/// <summary>
	/// Resends the request with the page it already holds, which reloads the current page.
	/// </summary>
	private void Tap()
	{
		Restart();
	}

#endregion


};
