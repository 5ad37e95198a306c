/*
 * Runs the skill-up screen of unit editing. The player picks a base monster, one of its skills,
 * and material cards, taken either from the owned-monster list or from a paged present list. Setup
 * rebuilds the whole view from UnitEditDataBaseScript: the base card, the scrollable card list,
 * the material slots, the prices and the skill experience gauge. Taps and drops build UnitFormData
 * or requests for UnitEditUpdater. m_Lock keeps a second request from starting while one is
 * pending. A finished execution sets m_CkeckMode, so the next Setup plays the synthesis effect and
 * the result popups before it rebuilds. m_Mode decides which list, paging scheme and network type
 * each path uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// InitScrollList, linkOffCardButton, deactiveOffCardButton and the card-button cache and
/// instantiate callbacks used below are not declared here, so they come from UnitEditLayoutBase.
/// </summary>
public class UnitEditLayoutViewSUScript : UnitEditLayoutBase
{
	// ========================================
	// Inspector

	public Transform m_RootTransform;
	/// <summary>
	/// Parent under which InitScrollList builds a new scroll list on every rebuild; the previous
	/// list object is replaced, not reused.
	/// </summary>
	public Transform m_MonsterScrollListTransform;

	/// <summary>
	/// Monster-list tab; its text is rewritten on each initCardsFile with the shown and total card
	/// counts.
	/// </summary>
	public UIPanelTab m_MonsterPanelTab;
	/// <summary>
	/// Present-list tab; it is hidden whenever no base monster is set, so the present mode needs a
	/// base.
	/// </summary>
	public UIPanelTab m_PresentPanelTab;

	public Transform m_WindowParentTransform;

	/// <summary>
	/// Its world bounds form the drop rectangle for cards dragged from the list;
	/// GetDroppedFormDataOfTargetCard splits this rectangle at half its height between base and
	/// material.
	/// </summary>
	public PackedSprite m_DropTargetSprite;

	public Transform m_BaseCardTransform;
	/// <summary>
	/// The length of this array is the material capacity: it caps drops, TapAdd10 and the choice
	/// between the Add and Reset buttons.
	/// </summary>
	public Transform[] m_AddCardTransformArray;

	/// <summary>
	/// Anchor for the tutorial arrow that points at the CP execute button.
	/// </summary>
	public Transform m_CPButtonTransform;

	public GameObject m_Instruction;

	/// <summary>
	/// Shown only while a base monster is set; Awake hides them until the first initTargetCard.
	/// </summary>
	public GameObject[] m_HideObjectWhenBaseMonsterNotSet;

	public PackedSprite m_AddCardSprite;

	public SpriteText m_PriceDpButtonText;
	public SpriteText m_PriceCpButtonText;

	public SpriteText m_UserDpButtonText;
	public SpriteText m_UserCpButtonText;

	public SpriteText         m_SkillExpText;

	public GameObject       m_BoxPage;
	public SpriteText       m_PageText;
	public UIButton         m_PageButton;

	//
	public GameObject       m_SkillLevelUp;
	/// <summary>
	/// m_Success and m_GreatSuccess each carry a UnitEditCounterScript; Setup shows one of them,
	/// picked by GetResult, and starts its countdown.
	/// </summary>
	public GameObject       m_Success;
	public GameObject       m_GreatSuccess;

	public UIButton       m_SkillButton;
	public GameObject       m_SkillNameObject;

	/// <summary>
	/// The current-experience gauge is built from three pieces, a left cap, a bar scaled on x and a
	/// right cap; SetSkillName zeroes and re-scales all of them.
	/// </summary>
	public GameObject       m_SkillCurrentExpGaugeLeft;
	public GameObject       m_SkillCurrentExpGaugeBar;
	public GameObject       m_SkillCurrentExpGaugeRight;

	/// <summary>
	/// The added-experience gauge is placed directly after the current bar to preview the
	/// experience the selected materials would give.
	/// </summary>
	public GameObject       m_SkillAddExpGaugeLeft;
	public GameObject       m_SkillAddExpGaugeBar;
	public GameObject       m_SkillAddExpGaugeRight;

	/// <summary>
	/// Given the live scroll list every frame in Update, because each rebuild swaps in a new
	/// UIScrollList.
	/// </summary>
	public UnitEditScrollListArrowScript   m_ScrollListArrowScript;
	public MonsterCardSystemFontServerScript m_SystemFontServer;

	public SpriteText m_AddNumText;
	public GameObject m_TargetButtons;

	public UIButton m_AddButton;
	public UIButton m_ResetButton;

	// ========================================
	// Field

	private UIScrollList m_MonsterScrollList;

	private SIM_Monster m_BaseMonster;
	/// <summary>
	/// Copy of the base monster taken at the previous initTargetCard. In check mode the effect
	/// reads it before the rebuild, so it shows the monster as it was before the data just
	/// received.
	/// </summary>
	private SIM_Monster m_BaseMonsterBackup;
	/// <summary>
	/// Replaced only when the request list is non-empty and never cleared here; the synthesis
	/// effect reads it as the consumed materials.
	/// </summary>
	private SIM_Monster[] m_AddMonsterArray;

	/// <summary>
	/// Null means no base is selected. Refresh returns early on null, and CurrentUserData then
	/// marks the form as a base request.
	/// </summary>
	private UnitEditCommonDefine.UnitEditUniqId m_BaseMonsterUniqId;
	/// <summary>
	/// Null or empty means no materials. Its length is the material count used by GetNumAddRequest,
	/// CardSelected and the drop handlers.
	/// </summary>
	private UnitEditCommonDefine.UnitEditUniqId[] m_AddMonsterUniqIdArray;

	/// <summary>
	/// Id of the skill being raised. initTargetCard uses it to keep the same skill selected across
	/// refreshes, and it is sent with the execute requests.
	/// </summary>
	private int m_SkillId;
	/// <summary>
	/// Experience the current materials would add, shown as text and drawn as the preview gauge.
	/// </summary>
	private int m_AddSkillExp;

	private int m_PriceCP;
	private int m_PriceDP;

	private int m_UserCP;
	private int m_UserDP;

	/// <summary>
	/// Set by a completed execute request; the next Setup consumes it to play the effect and then
	/// clears it.
	/// </summary>
	private bool m_CkeckMode;

	private UnityEngine.Object m_ScrollListResource;
	private UnityEngine.Object m_GaugeEffectResource;

	/// <summary>
	/// Guards against overlapping actions. Each request path sets it and clears it in every
	/// success, cancel and error callback, and a tap that arrives while it is set does nothing.
	/// </summary>
	private bool m_Lock;

	private int m_MonsterCardPageNum;
	/// <summary>
	/// Zero-based page index; the text, the request page number and the present paging all show or
	/// send it plus one.
	/// </summary>
	private int m_MonsterCardPageIndex;
	/// <summary>
	/// Start offset into the card list and count of cards on the current page; TapAdd10 takes
	/// materials from this window.
	/// </summary>
	private int m_MonsterCardListIndex;
	private int m_MonsterCardDispNum;

	private MODE m_Mode;

	private enum MODE
	{
		MONSTER_LIST,
		PRESENT_LIST
	}

	// ========================================
	// MonoBehaviour Override

	private void Awake()
	{
		// Both prefabs are loaded once. The scroll list prefab is instantiated on every rebuild,
		// and the effect prefab once per finished synthesis.
		m_ScrollListResource = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditScrollListShortPrefab");
		m_GaugeEffectResource = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditCardSynthesisEffectPrefab");
		// The nine-part frame is placed at a fixed offset from the parent and put on the BG layer;
		// nothing else keeps a reference to it.
		instantiateSubWindow(m_WindowParentTransform);
		m_SkillLevelUp.SetActive(false);
		m_Success.SetActive(false);
		m_GreatSuccess.SetActive(false);
		// Hidden until a base monster is known; initTargetCard later sets them to match whether a
		// base exists.
		foreach (var go in m_HideObjectWhenBaseMonsterNotSet)
		{
			go.SetActive(false);
		}
	}

	private void Start()
	{
		m_Mode = MODE.MONSTER_LIST;
		// The tab state is chosen by name index "True", so the monster tab opens selected to match
		// MODE.MONSTER_LIST.
		m_MonsterPanelTab.SetState(m_MonsterPanelTab.GetStateIndex("True"));

		float orthographicSize = AppGlobal.GetStandardOrthographicSize();
		// Moves the root so its y equals the standard orthographic size, keeping x and z.
		m_RootTransform.position = new Vector3(m_RootTransform.position.x, orthographicSize, m_RootTransform.position.z);
	}

	// Update is called once per frame
	private void Update()
	{
		// Re-assigned every frame, because initCardsFile, tapPage and SetMonsterPage each replace
		// m_MonsterScrollList.
		m_ScrollListArrowScript.ScrollList = m_MonsterScrollList;
	}

	// ========================================
	// Public Method

	private void instantiateSubWindow(Transform parentTransform)
	{
		var obj = ResourceManager.Load("Window/Window05");
		var go = UnityEngine.Object.Instantiate(obj) as GameObject;
		go.transform.parent = parentTransform;
		go.transform.position = parentTransform.position;
		go.transform.Translate(235, 82, 0);

		var win = go.GetComponent<NinePartsWindow>();
		win.m_WindowSize = new Vector2(400f, 112f);

		int layer = LayerMask.NameToLayer("BG");
		GameObjectUtility.SetLayerRecursively(go.transform, layer);
	}

	/// <summary>
	/// Main refresh entry, called after data arrives and directly by TapAdd10 and TapReset. In
	/// check mode it plays the effect and defers the rebuild until the result countdown ends.
	/// Otherwise it rebuilds at once and, when a new base knows two or more skills, opens the skill
	/// selector. The synthesis tutorial message is shown in both cases.
	/// </summary>
	public override void Setup(UnitEditDataBaseScript dataBaseScript)
	{
		if (m_CkeckMode)
		{
			// Both flags stay set for the whole effect and are cleared only in onCountDownDone,
			// once the rebuild is done.
			CardMonsterInitializeScript.UpdateSkip = true;
			UnitEditApplicationScript.TouchMask = true;
			var go = UnityEngine.Object.Instantiate(m_GaugeEffectResource) as GameObject;
			SceneManager.AppendSceneRoot(go);
			var effectScript = go.GetComponent<UnitEditCardSynthesisEffectScript>();
			// Runs when the effect's exit animation ends. It shows the success or great-success
			// object and the level-up badge, then waits for that object's countdown before it
			// rebuilds and opens the message.
			var onExitFibersDone = new Action(() =>
			{
				var onCountDownDone = new Action<GameObject>(resultGo =>
				{
					resultGo.SetActive(false);
					m_SkillLevelUp.SetActive(false);
					// The rebuild happens only now, so the old cards stay on screen during the
					// effect; m_BaseMonsterBackup is refreshed here for the next synthesis.
					initBaseMonster(dataBaseScript);
					initCardsFile(dataBaseScript);
					initTargetCard(dataBaseScript, dataBaseScript.GetSimMonsterUnit());
					UnitEditApplicationScript.TouchMask = false;
					CardMonsterInitializeScript.UpdateSkip = false;
					var wildcard = new UnitEditCommonDefine.Wildcard();

					var skillId = dataBaseScript.GetSkillId1();
					var skillLv0 = dataBaseScript.GetSkillLevel1();
					var skillLv1 = dataBaseScript.GetSkillLevel2();
					var skillExp0 = dataBaseScript.GetSkillExp1();
					var skillExp1 = dataBaseScript.GetSkillExp2();
					var monster = dataBaseScript.GetBaseMonster();

					var data = AppGlobal.GetMonster(monster.m_id);
					var skill = AppGlobal.GetMonsterSkill(skillId);

					wildcard.monsterName1 = AppGlobal.GetMonsterAwakeName(data.name, monster.uniqData.awake_level, monster.edition != null ? monster.edition.type : 0);
					wildcard.skillName1 = skill.name;
					// Experience gained is GetSkillExp2 minus GetSkillExp1; for example 120 and
					// 300 give "180". The two levels fill value2 and value3.
					wildcard.value1 = (skillExp1 - skillExp0).ToString();
					wildcard.value2 = skillLv0.ToString();
					wildcard.value3 = skillLv1.ToString();

					UnitEditCommonDefine.MessageType message;

					// Four messages result from two tests. A non-zero GetResult gives a
					// great-success message, and different levels give a level-up message; for
					// example result 1 with levels 3 and 4 gives SkillUpGreatSuccessLvUp.
					if (dataBaseScript.GetResult() != 0)
					{
						if (skillLv0 != skillLv1)
							message = UnitEditCommonDefine.MessageType.SkillUpGreatSuccessLvUp;
						else
							message = UnitEditCommonDefine.MessageType.SkillUpGreatSuccess;
					}
					else
					{
						if (skillLv0 != skillLv1)
							message = UnitEditCommonDefine.MessageType.SkillUpSccessLvUp;
						else
							message = UnitEditCommonDefine.MessageType.SkillUpSccess;
					}

					// After the result window closes, an optional bonus window is chained.
					// DoneSynthesisEffect runs exactly once, after the last window closes.
					var onClose = new Action(() =>
					{
						var bonusMsg = dataBaseScript.GetBonusMessage();
						if (bonusMsg.Length > 0)
						{
							var onClose2 = new Action(() =>
							{
								dataBaseScript.DoneSynthesisEffect();
							});
							UnitEditApplicationScript.WaitOpenOkWindow(bonusMsg, onClose2);
						}
						else
						{
							dataBaseScript.DoneSynthesisEffect();
						}
					});

					UnitEditApplicationScript.OpenOkWindow(message, onClose, wildcard);
				});

				var resultObject = dataBaseScript.GetResult() != 0 ? m_GreatSuccess : m_Success;
				resultObject.SetActive(true);
				if (dataBaseScript.GetSkillLevel1() < dataBaseScript.GetSkillLevel2())
				{
					m_SkillLevelUp.SetActive(true);
				}
				var counterScript = resultObject.GetComponent<UnitEditCounterScript>();
				counterScript.StartCountDown(60, onCountDownDone, resultObject);
			});

			// Hands the effect the previous base snapshot and the material array, together with
			// the result flags computed the same way as the popups use them.
			var getData = new UnitEditCardSynthesisEffectScript.BeginAction((out SIM_Monster baseMonster, out SIM_Monster[] addMonsterArray, out bool success, out bool levelUp) =>
			{
				baseMonster = m_BaseMonsterBackup;
				addMonsterArray = m_AddMonsterArray;
				success = dataBaseScript.GetResult() != 0;
				levelUp = dataBaseScript.GetSkillLevel1() < dataBaseScript.GetSkillLevel2();
			});
			effectScript.SetupSkillUp(getData, onExitFibersDone);

			// Cleared at once, even though the effect keeps running, so that any later Setup takes
			// the normal path.
			m_CkeckMode = false;
		}
		else
		{
			// Compared by reference, so the skill selector opens only when initBaseMonster stores
			// a different monster object and that monster is not null.
			var base0 = m_BaseMonster;

			initBaseMonster(dataBaseScript);
			initCardsFile(dataBaseScript);
			initTargetCard(dataBaseScript, dataBaseScript.GetSimMonsterUnit());

			if (m_BaseMonster != base0 && m_BaseMonster != null)
			{
				int skillKnowNum = 0;
				foreach (var skill in m_BaseMonster.skills)
				{
					if (skill.id != 0)
					{
						++skillKnowNum;
					}
				}
				if(skillKnowNum >= 2) {
					TapButtonSkill();
				}
			}
		}

		// Tutorial steps map to messages; values not listed in the switch show nothing.
		var info = dataBaseScript.GetTutorialInfo();
		if (info.Mode == UnitEditApplicationScript.TUTORIAL.SYNTH)
		{
			switch (info.Value)
			{
			case UnitEditCommonDefine.TutorialValue.SynthBaseSet:
				UnitEditApplicationScript.OpenOkWindow(UnitEditCommonDefine.MessageType.SysnthTutorial2);
				break;
			case UnitEditCommonDefine.TutorialValue.SynthAddSet:
				UnitEditApplicationScript.OpenOkWindow(UnitEditCommonDefine.MessageType.SysnthTutorial3);
				break;
			case UnitEditCommonDefine.TutorialValue.SynthExec:
				UnitEditApplicationScript.OpenOkWindow(UnitEditCommonDefine.MessageType.SysnthTutorial4);
				break;
			}
		}
	}

	/// <summary>
	/// The page index is reset only when a base arrives while m_BaseMonsterUniqId is still null.
	/// This works because initTargetCard updates that id afterwards, so this must run first.
	/// </summary>
	private void initBaseMonster(UnitEditDataBaseScript dataBaseScript)
	{
		var monster = dataBaseScript.GetBaseMonster();

		if (monster != null)
		{
			if (m_BaseMonsterUniqId == null)
			{
				m_MonsterCardPageIndex = 0;
			}
		}

		m_BaseMonster = monster;

		// With no base, the present list cannot be used, so the mode falls back to the monster
		// list and its tab is forced on.
		if (m_BaseMonster == null)
		{
			m_Mode = MODE.MONSTER_LIST;
			m_PresentPanelTab.gameObject.SetActive(false);
			m_MonsterPanelTab.Value = true;
		}
		else
		{
			m_PresentPanelTab.gameObject.SetActive(true);
		}
	}

	private void initCardsFile(UnitEditDataBaseScript dataBaseScript)
	{
		var cardList = dataBaseScript.GetAddMonsterList();

		linkOffCardButton();
		// The scroll position ratio is read before the old list is replaced and restored after it
		// is filled, so a refresh keeps the user's place.
		var ratio = m_MonsterScrollList == null ? 0f : m_MonsterScrollList.ScrollPosition;
		m_MonsterScrollList = InitScrollList(m_MonsterScrollListTransform, m_ScrollListResource);

		// Addition 0 recomputes the page count, start offset and display count for the current
		// page without moving it.
		UnitEditCardsFile.CalcPageInfo(
			ref m_MonsterCardPageNum,
			ref m_MonsterCardPageIndex,
			ref m_MonsterCardListIndex,
			ref m_MonsterCardDispNum,
			cardList,
			0,
			true
		);

		// Present paging comes from the server, not from CalcPageInfo. The server page is
		// one-based, so page 2 of 5 gives index 1, and the whole returned list is one page.
		if (m_Mode == MODE.PRESENT_LIST)
		{
			m_MonsterCardPageNum = dataBaseScript.GetPageMax();
			m_MonsterCardPageIndex = dataBaseScript.GetPage() - 1;
			m_MonsterCardListIndex = 0;
			m_MonsterCardDispNum = cardList.Count;
		}

		UnitEditCardsFile.SetScrollListMonsterShort(
			m_MonsterScrollList,
			cardList,
			GetCacheCardButtonOfCardsFileSkill,
			InstantiateCardButtonOfCardsFileSkill,
			SetCardOptionOfCardsFile,
			m_MonsterCardListIndex,
			m_MonsterCardDispNum
		);

		m_MonsterScrollList.ScrollPosition = ratio;

		deactiveOffCardButton();

		// With a base, the tab shows the listed count against either the present total or the full
		// monster list. Without a base, it shows the count against GetMonsterMax.
		if (m_BaseMonster != null)
		{
			int num;
			int total_num;

			if(m_Mode == MODE.PRESENT_LIST) {
				num = dataBaseScript.GetNumPresent();
				total_num = dataBaseScript.GetTotalPresent();
			}
			else {
				num = cardList.Count;
				total_num = dataBaseScript.GetMonsterList().Count;
			}

			m_MonsterPanelTab.Text = MLTable.GetString(3090)
				.Replace("[VALUE_01]", num.ToString())
				.Replace("[VALUE_02]", total_num.ToString()
			);
		}
		else
		{
			m_MonsterPanelTab.Text = MLTable.GetString(3090)
				.Replace("[VALUE_01]", cardList.Count.ToString())
				.Replace("[VALUE_02]", dataBaseScript.GetMonsterMax().ToString()
			);
		}

		m_PresentPanelTab.Text = MLTable.GetString(3155);

		m_PageText.Text = string.Format("{0}/{1}", m_MonsterCardPageIndex + 1, m_MonsterCardPageNum);

		// The present mode swaps the page readout for a button that opens the page-entry window
		// through TapPage.
		if (m_Mode == MODE.PRESENT_LIST)
		{
			m_BoxPage.SetActive(false);
			m_PageButton.gameObject.SetActive(true);
		}
		else
		{
			m_BoxPage.SetActive(true);
			m_PageButton.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Rebuilds the base and material slots, records the uniq ids the drop and request paths use,
	/// and updates the texts, button states, gauge and tutorial arrows.
	/// </summary>
	private void initTargetCard(UnitEditDataBaseScript dataBaseScript, List<SIM_MonsterUnit> unitlist)
	{
		UnitEditTargetCard.SetBaseCard(
			m_BaseMonster,
			m_BaseCardTransform,
			UnitEditInstantiateCard.InstantiateCardButtonOfTargetCard,
			SetCardOptionOfTargetCard,
			unitlist
		);

		// It stays 0 when there is no base or m_SkillId is not among the known skills, so
		// SetSkillName then picks the first slot.
		var showSkillIndex = 0;
		if (m_BaseMonster != null)
		{
			if(m_BaseMonsterBackup == null) {
				m_BaseMonsterBackup = new SIM_Monster();
			}
			// The backup object is reused rather than replaced; CopyTo overwrites it with the
			// current base.
			m_BaseMonster.CopyTo(m_BaseMonsterBackup);

			m_BaseMonsterUniqId = new UnitEditCommonDefine.UnitEditUniqId(m_BaseMonster);

			for (int i = 0; i < m_BaseMonster.skills.Length; i++)
			{
				var id = m_BaseMonster.skills[i].id;
				if (id == 0)
				{
					continue;
				}

				if (id == m_SkillId)
				{
					showSkillIndex = i;
					break;
				}
			}
		}
		else
		{
			m_BaseMonsterUniqId = null;
			m_SkillId = 0;
		}

		var addRequestMonsterArray = dataBaseScript.GetAddRequestMonsterArray();
		if (addRequestMonsterArray.Count > 0)
		{
			// The ids are rebuilt in list order, so index i of the id array matches index i of
			// m_AddMonsterArray.
			m_AddMonsterArray = addRequestMonsterArray.ToArray();
			m_AddMonsterUniqIdArray = new UnitEditCommonDefine.UnitEditUniqId[addRequestMonsterArray.Count];
			for (int index = 0; index < addRequestMonsterArray.Count; ++index)
			{
				m_AddMonsterUniqIdArray[index] = new UnitEditCommonDefine.UnitEditUniqId(addRequestMonsterArray[index]);
			}
			m_AddSkillExp = dataBaseScript.GetSkillExp1();
		}
		else
		{
			m_AddMonsterUniqIdArray = null;
			m_AddSkillExp = 0;
		}
		
		UnitEditTargetCard.SetAddCards(
			addRequestMonsterArray,
			m_AddCardTransformArray,
			UnitEditInstantiateCard.InstantiateCardButtonOfTargetCard,
			SetCardOptionOfTargetCard,
			unitlist
		);

		// 加算経験値
		m_SkillExpText.Text = m_AddSkillExp.ToString("N0");

		setText(dataBaseScript);

		var boolVal = m_BaseMonster != null;
		foreach (var go in m_HideObjectWhenBaseMonsterNotSet)
		{
			go.SetActive(boolVal);
		}
		m_Instruction.SetActive(!boolVal);

		m_AddNumText.gameObject.SetActive(boolVal);
		m_TargetButtons.SetActive(boolVal);

		// The Add button shows while a slot is free; for example, 5 slots and 3 materials show
		// Add, and 5 of 5 shows Reset.
		if (GetNumAddRequest() < m_AddCardTransformArray.Length)
		{
			m_AddButton.gameObject.SetActive(true);
			m_ResetButton.gameObject.SetActive(false);
		}
		else
		{
			m_AddButton.gameObject.SetActive(false);
			m_ResetButton.gameObject.SetActive(true);
		}

		if (boolVal)
		{
			var data = AppGlobal.GetMonster(m_BaseMonster.m_id);
			// The plate size depends on whether the base monster's data size is anything other
			// than NONE.
			UnitEditTargetCard.SetCardPlateSize(m_AddCardSprite, data.size != MonsterDataBase.Size.NONE);
		}

		SetSkillName(showSkillIndex);

		// Three arrows mark the base slot, the parent of the first material slot and the CP
		// button. The CP arrow and its direct children are moved to layer 15; deeper descendants
		// keep their layer.
		if(UnitEditApplicationScript.TutorialInfo.Mode == UnitEditApplicationScript.TUTORIAL.SYNTH) {
			UnitEditApplicationScript.AddTutorialArrow(m_BaseCardTransform.gameObject, UnitEditCommonDefine.ArrowLayer.SynthesisBase);
			if(m_AddCardTransformArray.Length > 0) {
				var tr = m_AddCardTransformArray[0];
				UnitEditApplicationScript.AddTutorialArrow(tr.parent.gameObject, UnitEditCommonDefine.ArrowLayer.SynthesisAdd);
			}
			var arrow = UnitEditApplicationScript.AddTutorialArrow(m_CPButtonTransform.gameObject, UnitEditCommonDefine.ArrowLayer.SynthesisExec);
			arrow.transform.localPosition = new Vector3(0, 30, -0.1f);
			arrow.layer = 15;
			for(var i=0; i<arrow.transform.childCount; i++) {
				arrow.transform.GetChild(i).gameObject.layer = 15;
			}
		}
	}

	/// <summary>
	/// Material count taken from the id array; it is 0 when the array is null.
	/// </summary>
	private int GetNumAddRequest()
	{
		if (m_AddMonsterUniqIdArray != null)
		{
			return m_AddMonsterUniqIdArray.Length;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Caches the four price and balance values that TapButtonCp compares and the confirm windows
	/// show, and formats each with a thousands separator.
	/// </summary>
	private void setText(UnitEditDataBaseScript dataBaseScript)
	{
		m_PriceDP = dataBaseScript.GetPriceDp();
		m_PriceCP = dataBaseScript.GetPriceCp();
		m_UserDP = dataBaseScript.GetUserDp();
		m_UserCP = dataBaseScript.GetUserCp();

		m_PriceDpButtonText.Text = MLTable.GetString(3121).Replace("[VALUE_01]", m_PriceDP.ToString("N0"));
		m_PriceCpButtonText.Text = MLTable.GetString(3121).Replace("[VALUE_01]", m_PriceCP.ToString("N0"));
		m_UserDpButtonText.Text = MLTable.GetString(3121).Replace("[VALUE_01]", m_UserDP.ToString("N0"));
		m_UserCpButtonText.Text = MLTable.GetString(3121).Replace("[VALUE_01]", m_UserCP.ToString("N0"));

		// 素材カード枚数
		int iAddNum = GetNumAddRequest();
		m_AddNumText.Text = '(' + iAddNum.ToString() + ')';
	}

	/// <summary>
	/// List cards get only a target-card drop handler, so they can be dragged onto the base or
	/// material area and nowhere else.
	/// </summary>
	private void SetCardOptionOfCardsFile(GameObject cardGameObject)
	{
		UnitEditInstantiateCard.SetState(cardGameObject, true, false);
		var script = cardGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
		script.cardsFileFuncSetList.Clear();
		script.unitsFuncSetList.Clear();
		script.targetCardFuncSetList.Clear();
		script.targetCardFuncSetList.Add(new UnitEditCardDragDropDelegateHolderScript.FuncSet(
			CalcDropTargetPositionOfTargetCard, GetDroppedFormDataOfTargetCard
		));

		int yukaLayer = LayerMask.NameToLayer("Yuka");
		GameObjectUtility.SetLayerRecursively(cardGameObject.transform, yukaLayer);
	}

	/// <summary>
	/// Placed cards get only a cards-file handler, so dragging them back onto the list is the way
	/// to remove them.
	/// </summary>
	private void SetCardOptionOfTargetCard(GameObject cardGameObject)
	{
		UnitEditInstantiateCard.SetState(cardGameObject, true, false);
		var script = cardGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
		script.cardsFileFuncSetList.Clear();
		script.cardsFileFuncSetList.Add(new UnitEditCardDragDropDelegateHolderScript.FuncSet(
			CalcDropTargetPositionOfCardsFile, GetDroppedFormDataOfCardsFile
		));
		script.unitsFuncSetList.Clear();
		script.targetCardFuncSetList.Clear();

		int yukaLayer = LayerMask.NameToLayer("Yuka");
		GameObjectUtility.SetLayerRecursively(cardGameObject.transform, yukaLayer);
	}

	/// <summary>
	/// Returns the list's viewable area as two corners, bottom-left then top-right, centred on the
	/// list transform.
	/// </summary>
	private Vector3[] CalcDropTargetPositionOfCardsFile()
	{
		var sl = m_MonsterScrollList;
		var pos = sl.transform.position;
		var hw = sl.viewableArea.x * 0.5f;
		var hh = sl.viewableArea.y * 0.5f;

		return new Vector3[] {
			new Vector3(pos.x - hw, pos.y - hh, pos.z),
			new Vector3(pos.x + hw, pos.y + hh, pos.z),
		};
	}

	/// <summary>
	/// Same two-corner shape built from the drop-target sprite; GetDroppedFormDataOfTargetCard
	/// reads index 0 as the bottom and index 1 as the top.
	/// </summary>
	private Vector3[] CalcDropTargetPositionOfTargetCard()
	{
		var pos = m_DropTargetSprite.gameObject.transform.position;
		var hw = (m_DropTargetSprite.width * 0.5f);
		var hh = (m_DropTargetSprite.height * 0.5f);

		return new Vector3[] {
			new Vector3(pos.x - hw, pos.y - hh, pos.z),
			new Vector3(pos.x + hw, pos.y + hh, pos.z),
		};
	}

	/// <summary>
	/// Handles a placed card dropped back on the list. Dropping the base clears both the base and
	/// the materials. Dropping a material sends the other materials; for example, ids A, B, C with
	/// B dropped send A and C. A lone material sends null.
	/// </summary>
	private UnitEditCommonDefine.UnitFormData GetDroppedFormDataOfCardsFile(Vector3 cardPosition, Vector3[] screenPositionArray, UnitEditCommonDefine.CardData cardData)
	{
		var formData = new UnitEditCommonDefine.UnitFormData();
		formData.dropCheck = false;

		// The present mode also sends the one-based page, so the server answers with the same
		// present page.
		if (m_Mode == MODE.MONSTER_LIST)
		{
			formData.networkType = UnitEditCommonDefine.NetworkType.SkillUp;
		}
		else
		{
			formData.networkType = UnitEditCommonDefine.NetworkType.SkillUp_Present;
			formData.page = m_MonsterCardPageIndex + 1;
		}

		formData.isBase = (cardData.GetUniqId() == m_BaseMonsterUniqId);

		if (!formData.isBase)
		{
			formData.baseMonsterUniqId = m_BaseMonsterUniqId;

			if (m_AddMonsterUniqIdArray != null && m_AddMonsterUniqIdArray.Length > 1)
			{
				formData.addMonsterUniqIdArray = new UnitEditCommonDefine.UnitEditUniqId[m_AddMonsterUniqIdArray.Length - 1];
				int index = 0;
				foreach (var uniqId in m_AddMonsterUniqIdArray)
				{
					if (uniqId != cardData.GetUniqId())
					{
						formData.addMonsterUniqIdArray[index++] = uniqId;
					}
				}
			}
			else
			{
				formData.addMonsterUniqIdArray = null;
			}
		}
		else
		{
			formData.baseMonsterUniqId = null;
			formData.addMonsterUniqIdArray = null;
		}

		return formData;
	}

	/// <summary>
	/// Handles a list card dropped on the target area. The card's height within the rectangle picks
	/// the role: bounds from -100 to 100 with the card at -20 give 0.4, which is below 0.5, so the
	/// card becomes the base. Higher drops append it as a material. A null result rejects the drop.
	/// </summary>
	private UnitEditCommonDefine.UnitFormData GetDroppedFormDataOfTargetCard(Vector3 cardPosition, Vector3[] screenPositionArray, UnitEditCommonDefine.CardData cardData)
	{
		var formData = new UnitEditCommonDefine.UnitFormData();
		formData.dropCheck = false;

		if (m_Mode == MODE.MONSTER_LIST)
		{
			formData.networkType = UnitEditCommonDefine.NetworkType.SkillUp;
		}
		else
		{
			formData.networkType = UnitEditCommonDefine.NetworkType.SkillUp_Present;
			formData.page = m_MonsterCardPageIndex + 1;
		}

		float heightRatio = (cardPosition.y - screenPositionArray[0].y) / (screenPositionArray[1].y - screenPositionArray[0].y);
		formData.isBase = (heightRatio < 0.5f);

		if (formData.isBase)
		{
			// Present cards cannot become the base.
			if(cardData.MonsterData.IsPresent()) return null;
			
			formData.baseMonsterUniqId = cardData.GetUniqId();
			formData.addMonsterUniqIdArray = null;
		}
		else
		{
			// A material drop needs a base; a full set of slots rejects it as well, for example 5
			// held with 5 slots.
			if (m_BaseMonsterUniqId == null)
			{
				return null;
			}

			formData.baseMonsterUniqId = m_BaseMonsterUniqId;

			if (m_AddMonsterUniqIdArray != null)
			{
				if (m_AddMonsterUniqIdArray.Length + 1 > this.m_AddCardTransformArray.Length)
				{
					return null;
				}

				formData.addMonsterUniqIdArray = new UnitEditCommonDefine.UnitEditUniqId[m_AddMonsterUniqIdArray.Length + 1];
				m_AddMonsterUniqIdArray.CopyTo(formData.addMonsterUniqIdArray, 0);
				formData.addMonsterUniqIdArray[m_AddMonsterUniqIdArray.Length] = cardData.GetUniqId();
			}
			else
			{
				formData.addMonsterUniqIdArray = new UnitEditCommonDefine.UnitEditUniqId[1];
				formData.addMonsterUniqIdArray[0] = cardData.GetUniqId();
			}
		}

		return formData;
	}

	/// <summary>
	/// Resets every gauge piece to zero width, then draws the skill at index. With exp_total 1000
	/// and exp_next 400 the current ratio is 0.6. Adding 300 gives 0.3 more; adding 600 is capped
	/// at 0.4, so the gauge never passes 1. Without a base, the skill button is disabled.
	/// </summary>
	private void SetSkillName(int index)
	{
		m_SkillCurrentExpGaugeLeft.transform.localScale = new Vector3(0f, 1f, 1f);
		m_SkillCurrentExpGaugeBar.transform.localScale = new Vector3(0f, 1f, 1f);
		m_SkillCurrentExpGaugeRight.transform.localScale = new Vector3(0f, 1f, 1f);

		m_SkillAddExpGaugeLeft.transform.localScale = new Vector3(0f, 1f, 1f);
		m_SkillAddExpGaugeBar.transform.localScale = new Vector3(0f, 1f, 1f);
		m_SkillAddExpGaugeRight.transform.localScale = new Vector3(0f, 1f, 1f);

		if (m_BaseMonster != null)
		{
			m_SkillId = m_BaseMonster.skills[index].id;

			m_SystemFontServer.Setup(m_BaseMonster, true);
			m_SystemFontServer.GetSkillNameObject(m_SkillNameObject, 0, index);

			m_SkillButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);

			float maxExp = m_BaseMonster.skills[index].exp_total;
			float nextExp = m_BaseMonster.skills[index].exp_next;
			// A zero exp_total gives a ratio of 0, so no current bar is drawn.
			float currentExpRatio = maxExp > 0 ? Mathf.Clamp01(1 - (nextExp / maxExp)) : 0;
			var currentExpGaugeSprite = m_SkillCurrentExpGaugeBar.GetComponent<PackedSprite>();

			if (currentExpRatio > 0)
			{
				m_SkillCurrentExpGaugeLeft.transform.localScale = new Vector3(1f, 1f, 1f);
				m_SkillCurrentExpGaugeBar.transform.localScale = new Vector3(currentExpRatio, 1f, 1f);
			}

			if (m_AddSkillExp > 0)
			{
				if (currentExpRatio == 0)
				{
					m_SkillAddExpGaugeLeft.transform.localScale = new Vector3(1f, 1f, 1f);
				}

				var addExpRatio = (float)m_AddSkillExp / maxExp;
				if (currentExpRatio + addExpRatio > 1f)
				{
					addExpRatio = 1f - currentExpRatio;
				}
				m_SkillAddExpGaugeBar.transform.localScale = new Vector3(addExpRatio, 1f, 1f);
				m_SkillAddExpGaugeBar.transform.position = m_SkillAddExpGaugeLeft.transform.position;
				// The add bar starts at the left cap's position and is shifted by the current
				// bar's width times its ratio, so it starts where the current bar ends.
				m_SkillAddExpGaugeBar.transform.Translate(currentExpGaugeSprite.width * currentExpRatio, 0f, 0f);
				var addExpGaugeSprite = m_SkillAddExpGaugeBar.GetComponent<PackedSprite>();

				m_SkillAddExpGaugeRight.transform.localScale = new Vector3(1f, 1f, 1f);
				m_SkillAddExpGaugeRight.transform.position = m_SkillAddExpGaugeBar.transform.position;
				// The right cap follows the add bar; when nothing is being added it follows the
				// current bar instead.
				m_SkillAddExpGaugeRight.transform.Translate(addExpGaugeSprite.width * addExpRatio, 0f, 0f);
			}
			else
			{
				// 現状のゲージの右端を調整
				if (currentExpRatio > 0)
				{
					m_SkillCurrentExpGaugeRight.transform.localScale = new Vector3(1f, 1f, 1f);
					m_SkillCurrentExpGaugeRight.transform.position = m_SkillCurrentExpGaugeBar.transform.position;
					m_SkillCurrentExpGaugeRight.transform.Translate(currentExpGaugeSprite.width * currentExpRatio, 0f, 0f);
				}
			}
		}
		else
		{
			m_SkillButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
	}

	/// <summary>
	/// Opens the skill selector for the base. m_Lock stays set until the selector either picks a
	/// skill, which redraws through SetSkillName, or is dismissed.
	/// </summary>
	private void TapButtonSkill()
	{
		if (m_BaseMonster != null)
		{
			if (m_Lock)
			{
				return;
			}
			m_Lock = true;

			var obj = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditSkillSelectorPrefab");
			var go = UnityEngine.Object.Instantiate(obj) as GameObject;
			SceneManager.AppendSceneRoot(go);
			var script = go.GetComponent<UnitEditSkillSelectorScript>();
			script.OpenWindow(
				m_BaseMonster,
				index =>
				{
					SetSkillName(index);
					m_Lock = false;
				},
				() =>
				{
					m_Lock = false;
				});
		}
	}

	/// <summary>
	/// True only with a base and at least one material; both execute buttons ignore taps otherwise.
	/// </summary>
	private bool CardSelected()
	{
		return m_BaseMonster != null
			&& m_AddMonsterUniqIdArray != null
			&& m_AddMonsterUniqIdArray.Length > 0;
	}

	/// <summary>
	/// Executes with CP. In the synthesis tutorial's execute step the price is treated as 0. If the
	/// balance covers the price, a confirm window sends the request. Otherwise the purchase flow
	/// opens, and a completed purchase updates the data base and re-runs setText.
	/// </summary>
	private void TapButtonCp()
	{
		if (CardSelected() == false)
		{
			return;
		}

		if (m_Lock)
		{
			return;
		}
		m_Lock = true;

		var price = m_PriceCP;
		var tutorialInfo = UnitEditApplicationScript.DataBase.GetTutorialInfo();
		if (tutorialInfo.Mode == UnitEditApplicationScript.TUTORIAL.SYNTH && tutorialInfo.Value == UnitEditCommonDefine.TutorialValue.SynthExec)
		{
			price = 0;
		}

		if (price <= m_UserCP)
		{
			var onEnter = new Action<UnitEditCommonDefine.UserData>(_userData =>
			{
				var onComplete = new Action(() =>
				{
					// A successful execution arms m_CkeckMode, so the Setup that follows plays the
					// synthesis effect.
					m_CkeckMode = true;
					m_Lock = false;
				});
				var onKill = new Action(() =>
				{
					m_Lock = false;
				});
				var onError = new ServerWebRequest.ErrorDelegate((type, isFatal) =>
				{
					m_Lock = false;
				});

				if (m_Mode == MODE.MONSTER_LIST)
				{
					// The two execute paths differ only in the boolean: true here, false in
					// TapButtonDp. The present path also sends the current one-based page.
					new UnitEditUpdater.SkillUpExec(onError, onComplete, onKill, m_BaseMonsterUniqId, m_SkillId, true, m_AddMonsterUniqIdArray);
				}
				else
				{
					new UnitEditUpdater.SkillUpPresentExec(onError, onComplete, onKill, m_BaseMonsterUniqId, m_SkillId, true, m_MonsterCardPageIndex + 1, m_AddMonsterUniqIdArray);
				}
			});

			var onClose = new Action<UnitEditCommonDefine.UserData>(_userData =>
			{
				m_Lock = false;
			});

			var monster = AppGlobal.GetMonster(m_BaseMonster.m_id);
			var skill = AppGlobal.GetMonsterSkill(m_SkillId);
			var wildcard = new UnitEditCommonDefine.Wildcard();
			wildcard.monsterName1 = AppGlobal.GetMonsterAwakeName(monster.name, m_BaseMonster.uniqData.awake_level, m_BaseMonster.edition!=null ? m_BaseMonster.edition.type : 0);
			wildcard.skillName1 = skill.name;
			wildcard.cardNum = m_AddMonsterUniqIdArray.Length.ToString();
			wildcard.value1 = price.ToString();
			UnitEditApplicationScript.OpenOkCancelWindow(UnitEditCommonDefine.MessageType.SkillUpCP, onEnter, onClose, null, wildcard);
		}
		else
		{
			var done = new CPPurchaseFlowScript.Done((result, cp) =>
			{
				if (result == CPPurchaseFlowScript.RESULT.DONE)
				{
					UnitEditApplicationScript.UpdateDataBase_CpPurchase(cp, setText);
				}
				m_Lock = false;
			});
			UnitEditApplicationScript.OpenCpPurchaseFlow(m_UserCP, done);
		}
	}

	/// <summary>
	/// Executes with DP through a confirm window. Unlike the CP path, nothing here compares the
	/// price with m_UserDP before the request.
	/// </summary>
	private void TapButtonDp()
	{
		if (CardSelected() == false)
		{
			return;
		}

		if (m_Lock)
		{
			return;
		}
		m_Lock = true;

		var onEnter = new Action<UnitEditCommonDefine.UserData>(_userData =>
		{
			var onComplete = new Action(() =>
			{
				m_CkeckMode = true;
				m_Lock = false;
			});
			var onKill = new Action(() =>
			{
				m_Lock = false;
			});
			var onError = new ServerWebRequest.ErrorDelegate((type, isFatal) =>
			{
				m_Lock = false;
			});

			if (m_Mode == MODE.MONSTER_LIST)
			{
				new UnitEditUpdater.SkillUpExec(onError, onComplete, onKill, m_BaseMonsterUniqId, m_SkillId, false, m_AddMonsterUniqIdArray);
			}
			else
			{
				new UnitEditUpdater.SkillUpPresentExec(onError, onComplete, onKill, m_BaseMonsterUniqId, m_SkillId, false, m_MonsterCardPageIndex + 1, m_AddMonsterUniqIdArray);
			}
		});

		var onClose = new Action<UnitEditCommonDefine.UserData>(_userData =>
		{
			m_Lock = false;
		});

		var monster = AppGlobal.GetMonster(m_BaseMonster.m_id);
		var skill = AppGlobal.GetMonsterSkill(m_SkillId);
		var wildcard = new UnitEditCommonDefine.Wildcard();
		wildcard.monsterName1 = AppGlobal.GetMonsterAwakeName(monster.name, m_BaseMonster.uniqData.awake_level, m_BaseMonster.edition != null ? m_BaseMonster.edition.type : 0);
		wildcard.skillName1 = skill.name;
		wildcard.cardNum = m_AddMonsterUniqIdArray.Length.ToString();
		wildcard.value1 = m_PriceDP.ToString();
		UnitEditApplicationScript.OpenOkCancelWindow(UnitEditCommonDefine.MessageType.SkillUpDP, onEnter, onClose, null, wildcard);
	}

	/// <summary>
	/// Paging goes to the server in present mode and stays local in monster mode.
	/// </summary>
	private void TapPrev()
	{
		if (m_Mode == MODE.PRESENT_LIST)
		{
			tapPagePresent(-1);
		}
		else
		{
			tapPage(-1);
		}
	}

	private void TapNext()
	{
		if (m_Mode == MODE.PRESENT_LIST)
		{
			tapPagePresent(1);
		}
		else
		{
			tapPage(1);
		}
	}

	/// <summary>
	/// Local paging: CalcPageInfo moves by addition, and the list is rebuilt for the new page while
	/// the scroll ratio is kept.
	/// </summary>
	private void tapPage(int addition)
	{
		var dataBaseScript = UnitEditApplicationScript.DataBase;
		var cardList = dataBaseScript.GetAddMonsterList();

		linkOffCardButton();
		var ratio = m_MonsterScrollList == null ? 0f : m_MonsterScrollList.ScrollPosition;
		m_MonsterScrollList = InitScrollList(m_MonsterScrollListTransform, m_ScrollListResource);

		UnitEditCardsFile.CalcPageInfo(
			ref m_MonsterCardPageNum,
			ref m_MonsterCardPageIndex,
			ref m_MonsterCardListIndex,
			ref m_MonsterCardDispNum,
			cardList,
			addition,
			true
		);

		UnitEditCardsFile.SetScrollListMonsterShort(
			m_MonsterScrollList,
			cardList,
			GetCacheCardButtonOfCardsFileSkill,
			InstantiateCardButtonOfCardsFileSkill,
			SetCardOptionOfCardsFile,
			m_MonsterCardListIndex,
			m_MonsterCardDispNum
		);

		m_MonsterScrollList.ScrollPosition = ratio;

		deactiveOffCardButton();

		// ページ
		m_PageText.Text = string.Format("{0}/{1}", m_MonsterCardPageIndex + 1, m_MonsterCardPageNum);
	}

	/// <summary>
	/// Wraps around the server pages: with 3 pages, Next on page 3 asks for page 1, and Prev on
	/// page 1 asks for page 3.
	/// </summary>
	private void tapPagePresent(int addition)
	{
		var prevPage = m_MonsterCardPageIndex + 1;
		var page = prevPage + addition;

		if (page <= 0)
		{
			page = m_MonsterCardPageNum;
		}
		else if (page > m_MonsterCardPageNum)
		{
			page = 1;
		}

		AccessSkillUpPresentList(page);
	}

	/// <summary>
	/// Builds the request payload from the current selection. isBase is true only when no base is
	/// set, and the material ids are copied into a new array, so later changes to the field do not
	/// alter a sent request.
	/// </summary>
	private UnitEditCommonDefine.UserData CurrentUserData(UnitEditCommonDefine.NetworkType networktype)
	{
		var formData = new UnitEditCommonDefine.UnitFormData();

		formData.dropCheck = false;
		formData.networkType = networktype;
		formData.isBase = (m_BaseMonsterUniqId == null);
		formData.baseMonsterUniqId = m_BaseMonsterUniqId;

		UnitEditCommonDefine.UnitEditUniqId[] addMonsterUniqIdArray;
		if (m_AddMonsterUniqIdArray != null && m_AddMonsterUniqIdArray.Length > 0)
		{
			addMonsterUniqIdArray = new UnitEditCommonDefine.UnitEditUniqId[m_AddMonsterUniqIdArray.Length];
			int index = 0;
			foreach (var uniqId in m_AddMonsterUniqIdArray)
			{
				addMonsterUniqIdArray[index++] = uniqId;
			}
		}
		else
		{
			addMonsterUniqIdArray = null;
		}

		formData.addMonsterUniqIdArray = addMonsterUniqIdArray;

		var userData = new UnitEditCommonDefine.UserData();
		userData.droppedObject = null;
		userData.cardData = null;
		userData.unitFormData = formData;

		return userData;
	}

	/// <summary>
	/// Requests the monster-list data for the current selection. m_Lock is released and done is
	/// invoked on enter, on close and on error alike. If the lock is already held, the call returns
	/// without invoking done.
	/// </summary>
	private void AccessSkillUpList(Action done = null)
	{
		if (m_Lock)
		{
			return;
		}
		m_Lock = true;

		var onEnter = new Action<UnitEditCommonDefine.UserData>(data =>
		{
			m_Lock = false;
			if(done != null) done.Invoke();
		});
		var onClose = new Action<UnitEditCommonDefine.UserData>(data =>
		{
			m_Lock = false;
			if(done != null) done.Invoke();
		});

		var onError = new ServerWebRequest.ErrorDelegate((type, isFatal) =>
		{
			m_Lock = false;
			if(done != null) done.Invoke();
		});

		new UnitEditUpdater.SkillUpList(onError, onEnter, onClose, CurrentUserData(UnitEditCommonDefine.NetworkType.SkillUp));
	}

	/// <summary>
	/// Switching lists drops the chosen materials and their preview experience before the new list
	/// is requested, so materials from one list never carry over to the other.
	/// </summary>
	private void TapTabMonster()
	{
		if (m_Mode == MODE.MONSTER_LIST)
		{
			return;
		}

		m_Mode = MODE.MONSTER_LIST;
		m_AddMonsterUniqIdArray = null;
		m_AddSkillExp = 0;

		AccessSkillUpList();
	}

	/// <summary>
	/// A page of 0 is passed on as is; tapPagePresent and CoPage pass one-based pages.
	/// </summary>
	private void AccessSkillUpPresentList(int page = 0)
	{
		if (m_Lock)
		{
			return;
		}
		m_Lock = true;

		var onEnter = new Action<UnitEditCommonDefine.UserData>(data =>
		{
			m_Lock = false;
		});
		var onClose = new Action<UnitEditCommonDefine.UserData>(data =>
		{
			m_Lock = false;
		});

		var onError = new ServerWebRequest.ErrorDelegate((type, isFatal) =>
		{
			m_Lock = false;
		});

		new UnitEditUpdater.SkillUpPresentList(onError, onEnter, onClose, CurrentUserData(UnitEditCommonDefine.NetworkType.SkillUp_Present), page);
	}

	private void TapTabPresent()
	{
		if (m_Mode == MODE.PRESENT_LIST)
		{
			return;
		}

		m_Mode = MODE.PRESENT_LIST;
		m_AddMonsterUniqIdArray = null;
		m_AddSkillExp = 0;
		
		AccessSkillUpPresentList();
	}

	/// <summary>
	/// Uses the CalcPageInfo overload that takes a uniq id, so the list jumps to the page holding
	/// that card rather than moving by a count.
	/// </summary>
	public override void SetMonsterPage(UnitEditCommonDefine.UnitEditUniqId uniqId)
	{
		var dataBaseScript = UnitEditApplicationScript.DataBase;

		var cardList = dataBaseScript.GetAddMonsterList();

		linkOffCardButton();
		var ratio = m_MonsterScrollList == null ? 0f : m_MonsterScrollList.ScrollPosition;
		m_MonsterScrollList = InitScrollList(m_MonsterScrollListTransform, m_ScrollListResource);

		UnitEditCardsFile.CalcPageInfo(
			ref m_MonsterCardPageNum,
			ref m_MonsterCardPageIndex,
			ref m_MonsterCardListIndex,
			ref m_MonsterCardDispNum,
			cardList,
			uniqId,
			true
		);

		UnitEditCardsFile.SetScrollListMonsterShort(
			m_MonsterScrollList,
			cardList,
			GetCacheCardButtonOfCardsFileSkill,
			InstantiateCardButtonOfCardsFileSkill,
			SetCardOptionOfCardsFile,
			m_MonsterCardListIndex,
			m_MonsterCardDispNum
		);

		m_MonsterScrollList.ScrollPosition = ratio;

		deactiveOffCardButton();

		// ページ
		m_PageText.Text = string.Format("{0}/{1}", m_MonsterCardPageIndex + 1, m_MonsterCardPageNum);
	}

	/// <summary>
	/// The base and its id are stored before the request, so CurrentUserData sends the new base;
	/// done is passed through to the request callbacks.
	/// </summary>
	public override void SetBaseMonster(SIM_Monster basemonster, Action done)
	{
		m_BaseMonster = basemonster;
		m_BaseMonsterUniqId = new UnitEditCommonDefine.UnitEditUniqId(m_BaseMonster);

		AccessSkillUpList(done);
	}
	
	/// <summary>
	/// Re-requests the data of the active list for the current selection.
	/// </summary>
	public override void Refresh(UnitEditDataBaseScript dataBaseScript)
	{
		// まだ通信してないので早期リターン
		if (m_BaseMonsterUniqId == null)
		{
			return;
		}

		if (m_Mode == MODE.PRESENT_LIST)
		{
			AccessSkillUpPresentList();
		}
		else
		{
			AccessSkillUpList();
		}
	}
	
	/// <summary>
	/// Opens the page-entry window and polls it once per frame while it is processing. The window
	/// is destroyed before acting. Any status other than CANCEL or CLOSE requests the chosen
	/// present page.
	/// </summary>
	private IEnumerator CoPage()
	{
		var go = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditInputPageWindow")) as GameObject;
		if (go != null)
		{
			go.transform.parent = this.transform;

			var script = go.GetComponent<PresentInputPageWindowScript>();
			if (script != null)
			{
				script.Init(m_MonsterCardPageIndex + 1,m_MonsterCardPageNum);
				
				while(script.Status == PresentInputPageWindowScript.STATUS.PROCESSING)
				{
					yield return null;
				}

				var status = script.Status;
				var page = script.GetPage();

				UnityEngine.Object.Destroy(go);
				switch(status)
				{
					default:
						AccessSkillUpPresentList( page );
						break;
					case PresentInputPageWindowScript.STATUS.CANCEL:
					case PresentInputPageWindowScript.STATUS.CLOSE:
						break;
				}
			}
		}
	}

	private void TapPage()
	{
		StartCoroutine(CoPage());
	}

	/// <summary>
	/// Fills the free slots from the current page, starting at the page offset. For example, 5
	/// slots, 2 filled and 10 cards shown append 3. The count is also capped by the list size and
	/// the page size, and nothing happens when it comes to 0.
	/// </summary>
	private void TapAdd10()
	{
		var dataBaseScript = UnitEditApplicationScript.DataBase;
		var nDropNum = GetNumAddRequest();
		var nMaxNum = m_AddCardTransformArray.Length - nDropNum;
		var cardList = dataBaseScript.GetAddMonsterList();
		var aN = System.Math.Min(cardList.Count, nMaxNum);
		aN = System.Math.Min(aN, m_MonsterCardDispNum);
		var list = new List<UnitEditCommonDefine.CardData>();
		for (int i = 0; i < aN; i++)
		{
			list.Add(cardList[this.m_MonsterCardListIndex + i]);
		}

		if (list.Count > 0)
		{
			dataBaseScript.Update_AppendSkillUpList(list);
			// The appended cards reach the view only through this full Setup rebuild.
			Setup(dataBaseScript);
		}
	}

	/// <summary>
	/// Clears the materials and rebuilds, but only when at least one material is selected.
	/// </summary>
	private void TapReset()
	{
		var dataBaseScript = UnitEditApplicationScript.DataBase;
		var iNum = GetNumAddRequest();
		if (iNum <= 0) return;

		dataBaseScript.Update_ResetSkillUpList();
		Setup(dataBaseScript);
	}
}
