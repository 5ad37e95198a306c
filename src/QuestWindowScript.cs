/*
 * Builds and runs a quest window with one tab per quest, and a detail panel that is filled in only
 * for the selected tab. OpenWindow creates the frame, the tabs and their icons, then calls
 * selectPanel, which clears every panel and rebuilds the selected one through
 * instantiateQuestInfo. Buttons and tabs call back into this script by method-name strings, and
 * those handlers move m_TabIndex or close the window. CloseWindow hands the confirmed and received
 * quest ids to the caller's action before destroying the window. While a time-limited quest is
 * shown, FixedUpdate redraws its text once per elapsed second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuestWindowScript : MonoBehaviour
{
	public UIScrollList m_PanelTabsScrollList;
	public GameObject m_Panels;
	public GameObject m_ArrowSliderPrefab;
	public GameObject m_SharedSystemFontPrefab;

	/// <summary>
	/// Index into both m_QuestDataArray and m_PanelTabList, which run in parallel: one tab per
	/// quest, in the same order.
	/// </summary>
	private int m_TabIndex;
	/// <summary>
	/// Called by CloseWindow with the ids of new quests that were viewed and the id chosen in
	/// TapReceive, or -1 if none was chosen.
	/// </summary>
	private Action<List<int>, int> m_CloseWindowAction;
	private Action<QuestWindowScript, QuestData> m_OpenPanelAction;
	private List<UIPanelTab> m_PanelTabList = new List<UIPanelTab>();
	private QuestData[] m_QuestDataArray;
	/// <summary>
	/// Ids of quests shown while flagged new; each id is added at most once, however often its tab
	/// is reopened.
	/// </summary>
	private List<int> m_QuestIdConfirmedList = new List<int>();
	private int m_QuestIdReceive = -1;
	/// <summary>
	/// Font renderer of the most recently built panel; FixedUpdate redraws through it.
	/// </summary>
	private SharedSystemFontScript	m_SystemFontScript;
	/// <summary>
	/// Decides whether PlayClearSe plays anything; set for each panel built in
	/// instantiateQuestInfo.
	/// </summary>
	private bool m_PlaySE;
	private AudioSource m_AudioSourceClearSe;
	private GameObject m_TutorialArrow;
	/// <summary>
	/// Child names looked up in the tab-icon template; a quest's category, taken modulo the 7
	/// entries, picks one, so category 8 uses "Icon Domestic".
	/// </summary>
	private readonly string[] r_TabIconNameArray = new[] {"Icon Production", "Icon Domestic", "Icon War", "Icon Diplomacy", "Icon Action", "Icon Special", "Icon Event"};
	private UnityEngine.Object	m_WindowItemButtonResource;
	private UnityEngine.Object	m_WindowItemButton2Resource;
	private UnityEngine.Object	m_WindowItemLineResource;
	private UnityEngine.Object	m_WindowItemRewardIconsResource;
	private UnityEngine.Object	m_WindowItemCrownIconResource;
	private UnityEngine.Object	m_WindowItemItemIconResource;
	private UnityEngine.Object	m_WindowItemTextWriterResource;
	private UnityEngine.Object	m_WindowItemClearIconResource;
	public bool		TextUpdate
	{
		set { m_Update = value; }
		get { return m_Update; }
	}

	/// <summary>
	/// When true, FixedUpdate redraws text each second; instantiateQuestInfo sets it from the
	/// quest's time limit.
	/// </summary>
	private bool		m_Update;
	private float		m_Time;
	private int			m_Counter;

	private void Awake()
	{
		m_WindowItemButtonResource			= ResourceManager.Load("SIM/Quest/Prefabs/QuestWindowItemButtonPrefab");
		m_WindowItemButton2Resource			= ResourceManager.Load("SIM/Quest/Prefabs/QuestWindowItemButton2Prefab");
		m_WindowItemLineResource			= ResourceManager.Load("SIM/Quest/Prefabs/QuestWindowItemLinePrefab");
		m_WindowItemRewardIconsResource		= ResourceManager.Load("SIM/Quest/Prefabs/QuestWindowItemRewardIconPrefab");
		m_WindowItemCrownIconResource		= ResourceManager.Load("SIM/Quest/Prefabs/QuestCrownIconPrefab");
		m_WindowItemItemIconResource		= ResourceManager.Load("SIM/Quest/Prefabs/QuestItemIconPrefab");
		m_WindowItemTextWriterResource		= ResourceManager.Load("SIM/Quest/Prefabs/QuestWindowItemTextWriterPrefab");
		m_WindowItemClearIconResource		= ResourceManager.Load("SIM/Quest/Prefabs/QuestClearIconPrefab");
	}
			
	/// <summary>
	/// m_Time adds up frame time and m_Counter holds the last whole second drawn, so DrawText runs
	/// once per whole second crossed. For example, when m_Time moves from 2.98 to 3.00, time is 3
	/// and m_Counter is 2, so the text is redrawn and m_Counter becomes 3.
	/// </summary>
	private void FixedUpdate()
	{
		if (m_Update)
		{
			if (m_SystemFontScript != null)
			{
				m_Time += Time.deltaTime;
				int time = (int)m_Time;
				int sa = time - m_Counter;
				if (sa >= 1)
				{
					m_SystemFontScript.DrawText();
					m_Counter = time;
				}
			}
		}
	}

	/// <summary>
	/// Needs at least one quest, and a tabIndex below the quest count, because
	/// m_PanelTabList[m_TabIndex] is read after the loop. A negative tabIndex falls back to 0.
	/// </summary>
	public void OpenWindow(QuestData[] questDataArray, int tabIndex, Action<List<int>, int> closeWindowAction, Action<QuestWindowScript, QuestData> openPanelAction, AudioSource audioSourceClearSe)
	{
		// Saves the current back handler and makes the back key close this window; CloseWindow and
		// OnEnterSkit undo this in the reverse order.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(CloseWindow);
		//---
		instantiateWindow();
		//---
		m_AudioSourceClearSe = audioSourceClearSe;
		m_QuestDataArray = questDataArray;
		if (tabIndex >= 0)
		{
			m_TabIndex = tabIndex;
		}
		else
		{
			m_TabIndex = 0;
		}
		m_CloseWindowAction = closeWindowAction;
		m_OpenPanelAction = openPanelAction;
		//---
		UnityEngine.Object panelTabsContent = ResourceManager.Load("SIM/Quest/Prefabs/QuestPanelScrollListPrefab");
		UnityEngine.Object panelTabPrefab = ResourceManager.Load("SIM/Quest/Prefabs/QuestPanelTabPrefab");
		UnityEngine.Object panelTabIcons = ResourceManager.Load("SIM/Quest/Prefabs/QuestPanelTabIconsPrefab");
		UnityEngine.Object questStatus = ResourceManager.Load("SIM/Quest/Prefabs/QuestStatusIconPrefab");
		UnityEngine.Object questCrownIcon = ResourceManager.Load("SIM/Quest/Prefabs/QuestCrownIconPrefab");
		// Inactive template whose children are cloned by name to make each tab's category icon; it
		// stays under this window.
		GameObject tabIcons = Instantiate(panelTabIcons) as GameObject;
		tabIcons.transform.parent = transform;
		tabIcons.SetActive(false);
		foreach (QuestData questData in m_QuestDataArray)
		{
			GameObject panel = Instantiate(panelTabsContent) as GameObject;
			UIPanel uiPanel = panel.GetComponent<UIPanel>();
			panel.transform.parent = m_Panels.transform;
			panel.transform.position = m_Panels.transform.position;
			GameObject panelTabItem = instantiateListItemContainer();
			GameObject panelTab = Instantiate(panelTabPrefab) as GameObject;
			UIPanelTab uiPanelTab = panelTab.GetComponent<UIPanelTab>();
			panelTab.transform.parent = panelTabItem.transform;
			// Every tab gets the same radioGroup, so they act as one group; TapPanelTab relies on
			// finding the single tab whose Value is true.
			uiPanelTab.radioGroup = 10000;
			uiPanelTab.panel = uiPanel;
			int categoryIndex = questData.GetCategory() % r_TabIconNameArray.Length;
			GameObject panelTabIcon = Instantiate(tabIcons.transform.FindChild(r_TabIconNameArray[categoryIndex]).gameObject) as GameObject; 
			panelTabIcon.transform.parent = panelTab.transform;
			panelTabIcon.transform.position = panelTab.transform.position;
			panelTabIcon.transform.Translate(0f, 0f, -0.1f);
			// The tab shows the crown of the first prize that has an IconIndex of 0 or more; later
			// crowns are ignored here.
			int crownIconIndex = -1;
			foreach (var prizeData in questData.PrizeList)
			{
				if (prizeData.IconIndex >= 0)
				{
					crownIconIndex = prizeData.IconIndex;
					break;
				}	
			}
			if (crownIconIndex >= 0)
			{
				GameObject panelTabStatus = Instantiate(questCrownIcon) as GameObject;
				PackedSprite panelTabStatusIcon = panelTabStatus.GetComponent<PackedSprite>();
				SpriteUtility.SetPattern(panelTabStatusIcon, crownIconIndex);
				panelTabStatus.transform.parent = panelTabIcon.transform;
				panelTabStatus.transform.position = panelTabIcon.transform.position;
				panelTabStatus.transform.Translate(+24f, +24f, -0.1f);
			}
			GameObject panelTabStatus2 = null;
			// Complete takes priority over new: pattern 0 for complete, 1 for new, and no status
			// icon otherwise.
			int statusIndex = -1;
			if (questData.IsComplete())
			{
				statusIndex = 0;
			}
			else if (questData.IsNew())
			{
				statusIndex = 1;
			}
			if (statusIndex != -1)
			{
				panelTabStatus2 = Instantiate(questStatus) as GameObject;
				PackedSprite panelTabStatusIcon = panelTabStatus2.GetComponent<PackedSprite>();
				SpriteUtility.SetPattern(panelTabStatusIcon, statusIndex);
				panelTabStatus2.transform.parent = panelTabIcon.transform;
				panelTabStatus2.transform.position = panelTabIcon.transform.position;
				panelTabStatus2.transform.localScale = new Vector3(1f, 1f, 1f);
				panelTabStatus2.transform.Translate(0f, -12f, -0.1f);
			}
			QuestIconScript questIcon = panelTabIcon.GetComponent<QuestIconScript>();
			questIcon.PanelTab = uiPanelTab;
			uiPanelTab.scriptWithMethodToInvoke = this;
			// The handler is found by name, so renaming TapPanelTab breaks tab selection.
			uiPanelTab.methodToInvoke = "TapPanelTab";
			//---
			m_PanelTabsScrollList.AddItem(panelTabItem);
			m_PanelTabList.Add(uiPanelTab);
		}
		m_PanelTabsScrollList.ScrollToItem(m_TabIndex, 0f);
		// Marks the starting tab as selected before selectPanel, which builds content only for
		// tabs whose Value is true.
		m_PanelTabList[m_TabIndex].Value = true;
		selectPanel();
	}

	public void CloseWindow()
	{
		// Back handling is released before the close action runs, and the action sees the final
		// confirmed list and received id.
		QuitManager.UnregisterBackDelegate(CloseWindow);
		QuitManager.PopBackDelegate();
		if (m_CloseWindowAction != null)
		{
			m_CloseWindowAction(m_QuestIdConfirmedList, m_QuestIdReceive);
		}
		Destroy(gameObject);
		
	}

	private void instantiateWindow()
	{
		UnityEngine.Object genericWindow = ResourceManager.Load("Window/GenericWindow");
		GameObject windowContainer = Instantiate(genericWindow) as GameObject;
		windowContainer.transform.parent = transform;
		windowContainer.transform.position = transform.position;
		windowContainer.transform.Translate(0f, 0f, 2f);
		//---
		GenericWindow window = windowContainer.GetComponent<GenericWindow>();
		// Width is 112 × 7.375 = 826, so the frame is 826 × 550.
		window.m_WindowSize = new Vector2(112 * 7.375f, 550);
		window.m_IsBgPlate = true;
		window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		window.m_Text = "";
		UIButton button = windowContainer.transform.FindChild("CloseButton").GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this;
		// Both the close button and the back key end in CloseWindow.
		button.methodToInvoke = "CloseWindow";
		//---
		UnityEngine.Object window02 = ResourceManager.Load("Window/Window02");
		GameObject descriptionWindowContainer = Instantiate(window02) as GameObject;
		descriptionWindowContainer.transform.parent = transform;
		descriptionWindowContainer.transform.position = transform.position;
		// The description window sits 25 to the right, with a z offset of 1 against the frame's 2,
		// so the two are layered in a fixed order.
		descriptionWindowContainer.transform.Translate(25f, 0f, 1f);
		//---
		NinePartsWindow description = descriptionWindowContainer.GetComponent<NinePartsWindow>();
		description.m_WindowSize = new Vector2(640f, 448f);
	}

	/// <summary>
	/// Wraps content in a bare object with a UIListItemContainer, so it can be added to a
	/// UIScrollList.
	/// </summary>
	private static GameObject instantiateListItemContainer()
	{
		GameObject uiListItemContainer = new GameObject("List Item Container");
		uiListItemContainer.AddComponent<UIListItemContainer>();
		return uiListItemContainer;
	}

	/// <summary>
	/// Builds the detail view for one quest in the panel's scroll list. Text sections are queued in
	/// a fixed order on a new shared font, then drawn to texture. Icons, separator lines and
	/// buttons are placed afterwards from the draw positions the font reports for each WindowItem.
	/// Each call makes a new font object and replaces m_SystemFontScript.
	/// </summary>
	private void instantiateQuestInfo(GameObject panelGameObject, QuestData questData)
	{
		var scrollList = panelGameObject.GetComponent<UIScrollList>();
		var itemContainer = instantiateListItemContainer();
		var itemGameObject = Instantiate(m_WindowItemTextWriterResource) as GameObject; 
		var itemUnit = itemGameObject.GetComponent<QuestWindowItemTextWriterScript>();
		var listItem = itemGameObject.GetComponent<UIListItem>();
		if (listItem == null)
		{
			listItem = itemGameObject.AddComponent<UIListItem>();
		}
		var systemFontGameObject = Instantiate(m_SharedSystemFontPrefab) as GameObject;
		m_SystemFontScript = systemFontGameObject.GetComponent<SharedSystemFontScript>();
		// 1024 × 1024 is the texture size the whole text block is drawn into.
		m_SystemFontScript.Create(1024, 1024);
		//---
		bool isReceivable = questData.GetSkitId() != 0;
		bool isComplete = questData.IsComplete();
		List<QuestData.PrizeData> prizeList = questData.PrizeList;
		itemUnit.CreateWindowItem(QuestCommonDefine.WindowItem.Title, questData, m_SystemFontScript);
		itemUnit.CreateWindowItem(QuestCommonDefine.WindowItem.Progress, questData, m_SystemFontScript);
		itemUnit.CreateWindowItem(QuestCommonDefine.WindowItem.Line0, questData, m_SystemFontScript);
		if (prizeList.Count > 0)
		{
			itemUnit.CreateWindowItem(QuestCommonDefine.WindowItem.Reward, questData, m_SystemFontScript);
			itemUnit.CreateWindowItem(QuestCommonDefine.WindowItem.Line1, questData, m_SystemFontScript);
		}
		//---
		m_Update = (questData.GetTimeLimit() > 0);
		if (m_Update)
		{
			itemUnit.CreateWindowItem(QuestCommonDefine.WindowItem.Limit, questData, m_SystemFontScript);
			itemUnit.CreateWindowItem(QuestCommonDefine.WindowItem.Line2, questData, m_SystemFontScript);
		}
		if (isReceivable || isComplete)
		{
			itemUnit.CreateWindowItem(QuestCommonDefine.WindowItem.Receive, questData, m_SystemFontScript);
		}
		else if (questData.IsSpecial())
		{
			itemUnit.CreateWindowItem(QuestCommonDefine.WindowItem.Special, questData, m_SystemFontScript);
		}
		itemUnit.CreateWindowItem(QuestCommonDefine.WindowItem.Content, questData, m_SystemFontScript);
		itemUnit.AddTextDataUnit();
		// DrawText returns the drawn size; its height sets the list item's sprite height and UVs
		// just below.
		var fontTextureSize = m_SystemFontScript.DrawText();
		//---
		m_SystemFontScript.ChangeMaterial(itemGameObject.GetComponent<MeshRenderer>(), true);
		m_SystemFontScript.ChangeSpriteSizeUVs(listItem, scrollList.viewableArea.x, fontTextureSize.y);
		itemGameObject.transform.parent = itemContainer.transform;
		itemGameObject.transform.position = itemContainer.transform.position;
		//---
		float offsetX = -listItem.width * 0.5f;
		float offsetY = listItem.height * 0.5f;
		//---
		if (prizeList.Count > 0)
		{
			var progressPosition = m_SystemFontScript.CalcNextDrawPosition((int)QuestCommonDefine.WindowItem.Progress);
			for (int i = 0; i < questData.ProgressText.Count; i++)
			{
				string text = questData.ProgressText[i];
				if (text.IndexOf("<cgray>") >= 0)
				{
					var taskClearGameObject = Instantiate(m_WindowItemClearIconResource) as GameObject;
					float posX = 64.0f;
					float posY = -progressPosition.y - 8.0f - 24.0f * i;
					taskClearGameObject.transform.parent = itemContainer.transform;
					taskClearGameObject.transform.position = itemContainer.transform.position;
					taskClearGameObject.transform.Translate(posX + offsetX, posY + offsetY, 0f);
				}
			}
			var rewardPosition = m_SystemFontScript.CalcNextDrawPosition((int)QuestCommonDefine.WindowItem.Reward);
			// Reward icons form three columns. Prize i goes to column i % 3 and row i / 3, with a
			// row height of 32. For example, prize 4 goes to x 305 and y -reward.y - 48.
			float[] posXtable = new float[3] { 170f, 305f, 441f };
			int count = 0;
			for (int i = 0; i < prizeList.Count; i++)
			{
				// Prizes of kind Others get no icon; the slot still follows i, so the next prize
				// keeps its own place.
				if (prizeList[i].Prize == QuestCommonDefine.Prize.Others)
				{
					continue;
				}
				float posX = posXtable[i % posXtable.Length];
				float posY = -rewardPosition.y - 32.0f * (((i / posXtable.Length) + 0.5f));
				GameObject rewardIcon = Instantiate(m_WindowItemRewardIconsResource) as GameObject;
				PackedSprite rewardIconSprite = rewardIcon.GetComponent<PackedSprite>();
				int patternId = (int)prizeList[i].Prize;
				SpriteUtility.SetPattern2(rewardIconSprite, patternId);
				rewardIcon.transform.parent = itemContainer.transform;
				rewardIcon.transform.position = itemContainer.transform.position;
				rewardIcon.transform.Translate(posX + offsetX, posY + offsetY, 0f);
				count++;
			}
			// Number of rows that count icons need at three per row, rounded up: 4 icons give 2
			// rows.
			int lines = (count + 2) / 3;
			for (int i = 0; i < prizeList.Count; i++)
			{
				// Each prize with a crown gets its own row in the first column, below the reward
				// rows; lines grows so the next icon goes further down.
				if (prizeList[i].IconIndex < 0)
				{
					continue;
				}
				float posX = posXtable[0];
				float posY = -rewardPosition.y - 32.0f * (lines + 0.5f);
				GameObject rewardCrownIcon = Instantiate(m_WindowItemCrownIconResource) as GameObject;
				PackedSprite rewardCrownIconSprite = rewardCrownIcon.GetComponent<PackedSprite>();
				int patternId = prizeList[i].IconIndex;
				SpriteUtility.SetPattern2(rewardCrownIconSprite, patternId);
				rewardCrownIcon.transform.parent = itemContainer.transform;
				rewardCrownIcon.transform.position = itemContainer.transform.position;
				rewardCrownIcon.transform.Translate(posX + offsetX, posY + offsetY, 0f);
				lines++;
			}
			for (int i = 0; i < prizeList.Count; i++)
			{
				// Item prizes follow in the same way, each on its own row below the crowns.
				if (!prizeList[i].Item)
				{
					continue;
				}
				float posX = posXtable[0];
				float posY = -rewardPosition.y - 32.0f * (lines + 0.5f);
				GameObject rewardItemIcon = Instantiate(m_WindowItemItemIconResource) as GameObject;
				PackedSprite rewardItemIconSprite = rewardItemIcon.GetComponent<PackedSprite>();
				SpriteUtility.SetPattern2(rewardItemIconSprite, 0);
				rewardItemIcon.transform.parent = itemContainer.transform;
				rewardItemIcon.transform.position = itemContainer.transform.position;
				rewardItemIcon.transform.Translate(posX + offsetX, posY + offsetY, 0f);
				lines++;
			}
		}
		// Separator 0 is always drawn, 1 only with prizes and 2 only with a time limit, matching
		// the Line sections queued above.
		List<int> lineIndexList = new List<int>();
		lineIndexList.Add(0);
		if (prizeList.Count > 0)
		{
			lineIndexList.Add(1);
		}
		if (questData.GetTimeLimit() > 0)
		{
			lineIndexList.Add(2);
		}
		var posLine0 = m_SystemFontScript.CalcNextDrawPosition((int)QuestCommonDefine.WindowItem.Line0);
		// The value at the following index is used as the section's extent, so each line is placed
		// halfway down its own section.
		var sizeLine0 = m_SystemFontScript.GetNextDrawPosition((int)QuestCommonDefine.WindowItem.Line0 + 1);
		var posLine1 = m_SystemFontScript.CalcNextDrawPosition((int)QuestCommonDefine.WindowItem.Line1);
		var sizeLine1 = m_SystemFontScript.GetNextDrawPosition((int)QuestCommonDefine.WindowItem.Line1 + 1);
		var posLine2 = m_SystemFontScript.CalcNextDrawPosition((int)QuestCommonDefine.WindowItem.Line2);
		var sizeLine2 = m_SystemFontScript.GetNextDrawPosition((int)QuestCommonDefine.WindowItem.Line2 + 1);
		float posX2 = listItem.width * 0.5f;
		var linePosList = new[]{
			new Vector2(posX2, -posLine0.y - sizeLine0.y * 0.5f),
			new Vector2(posX2, -posLine1.y - sizeLine1.y * 0.5f),
			new Vector2(posX2, -posLine2.y - sizeLine2.y * 0.5f)
		};
		// Left at the last separator drawn, which is where the buttons below are placed.
		Vector3 linePos = Vector3.zero;
		foreach (var line in lineIndexList)
		{
			linePos = linePosList[line];
			var lineGameObject = Instantiate(m_WindowItemLineResource) as GameObject;
			lineGameObject.transform.parent = itemContainer.transform;
			lineGameObject.transform.position = itemContainer.transform.position;
			lineGameObject.transform.Translate(linePos.x + offsetX, linePos.y + offsetY, 0f);
		}
		Vector2 posReceive = Vector2.zero;
		Vector2 posReceive2 = Vector2.zero;
		if (isReceivable || isComplete)
		{
			// The button row sits half a Receive section below the last separator. When both
			// buttons are shown they are split 144 to either side of centre; otherwise each button
			// takes the centre.
			var buttonSize = m_SystemFontScript.GetNextDrawPosition((int)QuestCommonDefine.WindowItem.Receive + 1);
			linePos.y -= buttonSize.y * 0.5f;
			if (isReceivable && isComplete)
			{
				posReceive = new Vector2(linePos.x - 144, linePos.y);
				posReceive2 = new Vector2(linePos.x + 144, linePos.y);
			}
			else
			{
				posReceive = linePos;
				posReceive2 = linePos;
			}
		}
		//---
		if (isReceivable)
		{
			var onemoreButton = instantiateOnemoreButton();
			onemoreButton.transform.parent = itemContainer.transform;
			onemoreButton.transform.position = itemContainer.transform.position;
			onemoreButton.transform.Translate(posReceive.x + offsetX, posReceive.y + offsetY, -0.1f);
		}
		if (isComplete)
		{
			var receiveButton = instantiateReceiveButton();
			receiveButton.transform.parent = itemContainer.transform;
			receiveButton.transform.position = itemContainer.transform.position;
			receiveButton.transform.Translate(posReceive2.x + offsetX, posReceive2.y + offsetY, -0.1f);
			// For a tutorial quest, an arrow is added 8 above the receive button and parented to
			// it, so it goes with the button.
			if (questData.IsTutorial() == true)
			{
				var arrowObject = ResourceManager.Load("SIM/UI/TutorialArrow");
				m_TutorialArrow = Instantiate(arrowObject) as GameObject;
				m_TutorialArrow.transform.parent = receiveButton.transform;
				m_TutorialArrow.transform.position = receiveButton.transform.position;
				m_TutorialArrow.transform.Translate(+0f, +8f, -0.1f);
			}
		}
		//---
		if (!isReceivable && !isComplete && questData.IsSpecial())
		{
			var buttonSize = m_SystemFontScript.GetNextDrawPosition((int)QuestCommonDefine.WindowItem.Special + 1);
			var po = new Vector2(linePos.x, linePos.y - buttonSize.y * 0.5f);
			var specialButton = instantiateSpecialButton();
			specialButton.transform.parent = itemContainer.transform;
			specialButton.transform.position = itemContainer.transform.position;
			specialButton.transform.Translate(po.x + offsetX, po.y + offsetY, -0.1f);
			//---
			m_PlaySE = false;
		}
		else
		{
			// The clear sound is enabled only for a completed quest.
			m_PlaySE = isComplete;
		}
		//---
		scrollList.AddItem(itemContainer);
		//---
		if (scrollList.ContentExtents > scrollList.viewableArea.y)
		{
			instantiateArrowSlider(panelGameObject.transform, scrollList);
		}
		// Parenting the font object to the item container makes it part of the content that
		// selectPanel clears.
		systemFontGameObject.transform.parent = itemContainer.transform;
		if (questData.IsNew())
		{
			// Ensures each new quest is recorded only once, even when its tab is built repeatedly.
			Predicate<int> p = (int questId) => { return (questId == questData.GetQuestId()); };
			int index = m_QuestIdConfirmedList.FindIndex(p);
			if (index == -1)
			{
				m_QuestIdConfirmedList.Add(questData.GetQuestId());
			}
		}
	}

	private void instantiateArrowSlider(Transform parentTransform, UIScrollList scrollList)
	{
		var arrowSlider = Instantiate(m_ArrowSliderPrefab) as GameObject;
		arrowSlider.transform.parent = parentTransform;
		arrowSlider.transform.position = parentTransform.position;
		var scriptArrowSlider = arrowSlider.GetComponent<ArrowSliderScript>();
		scriptArrowSlider.m_SnapScrollList = true;
		// The slider length matches the visible height of the list it scrolls.
		scriptArrowSlider.m_AutoLength = scrollList.viewableArea.y;
		scriptArrowSlider.ScrollList = scrollList;
		// Moves the slider and its children onto the panel's layer.
		GameObjectUtility.SetLayerRecursively(arrowSlider.transform, parentTransform.gameObject.layer);
	}

	private GameObject instantiateReceiveButton()
	{
		GameObject buttonGameObject = Instantiate(m_WindowItemButtonResource) as GameObject; 
		UIButton button = buttonGameObject.GetComponent<UIButton>();
		// Label text comes from the string table; the button calls TapReceive by name.
		button.Text = MLTable.GetString((ushort)880);
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "TapReceive";
		return buttonGameObject;
	}

	private GameObject instantiateSpecialButton()
	{
		GameObject buttonGameObject = Instantiate(m_WindowItemButtonResource) as GameObject; 
		UIButton button = buttonGameObject.GetComponent<UIButton>();
		button.Text = MLTable.GetString((ushort)1099);
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "TapSpecial";
		return buttonGameObject;
	}

	/// <summary>
	/// No label is set here, unlike the other two buttons; the button calls TapOnemore by name.
	/// </summary>
	private GameObject instantiateOnemoreButton()
	{
		GameObject buttonGameObject = Instantiate(m_WindowItemButton2Resource) as GameObject; 
		UIButton button = buttonGameObject.GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "TapOnemore";
		//---
		return buttonGameObject;
	}

	/// <summary>
	/// Needs m_AudioSourceClearSe to be set whenever the last built panel allows the sound.
	/// </summary>
	public void PlayClearSe()
	{
		if (m_PlaySE)
		{
			m_AudioSourceClearSe.PlayOneShot(m_AudioSourceClearSe.clip);
		}
	}

	private void TapReceive()
	{
		// Stores the selected quest's id so that CloseWindow passes it to the close action.
		m_QuestIdReceive = m_QuestDataArray[m_TabIndex].GetQuestId();
		CloseWindow();
	}

	private void TapSpecial()
	{
		UICommon uiCommon = gameObject.GetComponent<UICommon>();
		uiCommon.PushEMailAddressButton();
	}

	private void TapOnemore()
	{
		if (m_OpenPanelAction != null)
		{
			// Reopens the open-panel action for the selected quest; selectPanel also calls this
			// action on its own for skit quests.
			m_OpenPanelAction(this, m_QuestDataArray[m_TabIndex]);
		}
	}

	private void TapPanelTab()
	{
		// The radio group leaves exactly one tab set, so this loop finds the newly tapped tab.
		int newTabIndex = 0;
		for (; newTabIndex < m_PanelTabList.Count; newTabIndex++)
		{
			if (m_PanelTabList[newTabIndex].Value)
			{
				break;
			}
		}
		m_TabIndex = newTabIndex;
		m_PanelTabsScrollList.ScrollToItem(m_TabIndex, 0f);
		//---
		selectPanel();
	}

	private void TapArrowBottom()
	{
		// The scroll list holds one item per tab, so this bound keeps m_TabIndex a valid index
		// into m_PanelTabList.
		if (m_TabIndex < m_PanelTabsScrollList.Count - 1)
		{
			m_TabIndex++;
			m_PanelTabsScrollList.ScrollToItem(m_TabIndex, 0f);
			m_PanelTabList[m_TabIndex].Value = true;
			selectPanel();
		}
	}

	private void TapArrowTop()
	{
		if (m_TabIndex > 0)
		{
			m_TabIndex--;
			m_PanelTabsScrollList.ScrollToItem(m_TabIndex, 0f);
			m_PanelTabList[m_TabIndex].Value = true;
			selectPanel();
		}
	}

	/// <summary>
	/// Every panel is cleared, and any slider it has is removed, before only the selected panel is
	/// rebuilt. This keeps one built panel at a time, and instantiateQuestInfo can add a new slider
	/// without a duplicate.
	/// </summary>
	private void selectPanel()
	{
		for (int i = 0; i < m_PanelTabList.Count; i++)
		{
			UIPanelTab panelTab = m_PanelTabList[i];
			GameObject panelGameObject = panelTab.panel.gameObject;
			UIScrollList scrollList = panelGameObject.GetComponent<UIScrollList>();
			scrollList.ClearList(true);
			// Instantiate adds "(Clone)" to object names, so this matches sliders made by
			// instantiateArrowSlider from a prefab named ArrowSlider.
			var arrowSlider = panelGameObject.transform.FindChild("ArrowSlider(Clone)");
			if (arrowSlider != null)
			{
				Destroy(arrowSlider.gameObject);
			}
			if (panelTab.Value)
			{
				instantiateQuestInfo(panelGameObject, m_QuestDataArray[i]);
				if (m_OpenPanelAction != null)
				{
					// Skit quests start the open-panel action as soon as their tab is selected.
					if (m_QuestDataArray[i].IsSkit())
					{
						m_OpenPanelAction(this, m_QuestDataArray[i]);
					}
				}
			}
		}
	}
	/// <summary>
	/// Releases the back key while a skit runs; OnEndSkit restores it in the order that OpenWindow
	/// used.
	/// </summary>
	public void OnEnterSkit()
	{
		QuitManager.UnregisterBackDelegate(CloseWindow);
		QuitManager.PopBackDelegate();
	}
	public void OnEndSkit()
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(CloseWindow);
	}
}
