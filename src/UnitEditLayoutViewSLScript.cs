/*
 * Runs a skill-learn screen where the player picks a base monster and one add monster, then pays
 * DP or CP to try to teach the add monster's first skill to the base. Cards are dragged between a
 * paged scroll list and a target area, and each drop builds a UnitFormData for the shared database
 * and updater. Tap handlers share m_Lock so only one dialog, window or request runs at a time;
 * each callback releases it. After a successful request, m_CkeckMode makes the next Setup play the
 * synthesis effect and result counter before rebuilding the UI and opening the success, retry or
 * failure window. The CP path can offer a retry at a separate price, which m_RetryFlow and
 * m_TryAdd* carry between dialogs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnitEditLayoutViewSLScript : UnitEditLayoutBase
{
	public Transform m_RootTransform;
	public Transform m_MonsterScrollListTransform;
	public UIPanelTab m_MonsterPanelTab;
	public Transform m_WindowParentTransform;
	public PackedSprite m_DropTargetSprite;
	public Transform m_BaseCardTransform;
	public Transform[] m_AddCardTransformArray;
	public GameObject m_Instruction;
	public GameObject[] m_HideObjectWhenBaseMonsterNotSet;
	public SpriteText m_PriceDpButtonText;
	public SpriteText m_PriceCpButtonText;
	public SpriteText m_UserDpButtonText;
	public SpriteText m_UserCpButtonText;
	public SpriteText m_SuccessRateDpButtonText;
	public SpriteText m_SuccessRateCpButtonText;
	public SpriteText m_PageText;
	public GameObject m_SkillGet;
	public GameObject m_Failed;
	public UIButton m_SkillButton;
	public GameObject m_SkillNameObject;
	public UnitEditScrollListArrowScript m_ScrollListArrowScript;
	public MonsterCardSystemFontServerScript m_SystemFontServer;

	UIScrollList m_MonsterScrollList;
	SIM_Monster m_BaseMonster;
	/// <summary>
	/// Copy of the base monster taken on each target-card rebuild, so the effect can show the base
	/// as it was before the request.
	/// </summary>
	SIM_Monster m_BaseMonsterBackup;
	SIM_Monster m_AddMonster;
	UnitEditCommonDefine.UnitEditUniqId m_BaseMonsterUniqId;
	UnitEditCommonDefine.UnitEditUniqId m_AddMonsterUniqId;
	int m_PriceCP;
	int m_PriceDP;
	int m_UserCP;
	int m_UserDP;
	/// <summary>
	/// Set by a successful learn request; tells the next Setup to play the result effect before
	/// rebuilding. Cleared as soon as that effect is set up.
	/// </summary>
	bool m_CkeckMode;
	UnityEngine.Object m_ScrollListResource; // UnitEditScrollListShortPrefab
	UnityEngine.Object m_GaugeEffectResource; // UnitEditCardSynthesisEffectPrefab
	/// <summary>
	/// Blocks re-entry into tap handlers and list requests while a dialog, window or request is
	/// pending; every completion path sets it back to false.
	/// </summary>
	bool m_Lock;
	/// <summary>
	/// True once the CP retry dialog has been shown; it is sent with the next CP request, and
	/// cancelling in this state shows the failure window.
	/// </summary>
	bool m_RetryFlow;
	/// <summary>
	/// Records whether the current attempt used CP; only a CP attempt can lead to the retry dialog
	/// in CompositionResult.
	/// </summary>
	bool m_CPFlow;
	/// <summary>
	/// Add monster captured when the payment button was tapped, so requests and the effect use it
	/// even after m_AddMonster is re-read from the database.
	/// </summary>
	UnitEditCommonDefine.UnitEditUniqId m_TryAddMonsterUniqId;
	SIM_Monster m_TryAddMonster;
	/// <summary>
	/// CP price of a retry, read from the database when the CP dialog opens and shown again in the
	/// retry dialog.
	/// </summary>
	int m_RetryCP;
	/// <summary>
	/// Page state filled by UnitEditCardsFile.CalcPageInfo through ref arguments. The index is
	/// 0-based; the page label adds 1.
	/// </summary>
	int m_MonsterCardPageNum;
	int m_MonsterCardPageIndex;
	int m_MonsterCardListIndex;
	private int m_MonsterCardDispNum;

	#region Mono

	/// <summary>
	/// Loads both prefabs once so later list rebuilds and effects reuse them. It also builds the
	/// background window and hides the result markers and the base-dependent objects until a base
	/// is set.
	/// </summary>
	void Awake()
	{
		m_ScrollListResource = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditScrollListShortPrefab");
		m_GaugeEffectResource = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditCardSynthesisEffectPrefab");

		instantiateSubWindow(m_WindowParentTransform);
		
		m_SkillGet.SetActive(false);
		m_Failed.SetActive(false);

		foreach (GameObject gameObj in m_HideObjectWhenBaseMonsterNotSet) {
			AppUtil.ForceSetActiveRecursively(gameObj, false);
		}
	}

	/// <summary>
	/// Sets the root's y to the standard orthographic size and keeps its x and z.
	/// </summary>
	void Start()
	{
		float orthographicSize = AppGlobal.GetStandardOrthographicSize();
		m_RootTransform.position = new Vector3(m_RootTransform.position.x, orthographicSize, m_RootTransform.position.z);
	}

	/// <summary>
	/// Runs each frame because every list rebuild replaces m_MonsterScrollList with a new instance,
	/// and the arrow script must follow the current one.
	/// </summary>
	void Update()
	{
		m_ScrollListArrowScript.ScrollList = m_MonsterScrollList;
	}
	
	/// <summary>
	/// Creates the background window as a child of parentTransform, 235 by 82 units from its
	/// position, sized 400 by 112. It moves the window to the "BG" layer so it renders with the
	/// background.
	/// </summary>
	void instantiateSubWindow(Transform parentTransform)
	{
		UnityEngine.Object resource = ResourceManager.Load("Window/Window05");
		GameObject goWnd = GameObject.Instantiate(resource) as GameObject;
		goWnd.transform.parent = parentTransform;
		goWnd.transform.position = parentTransform.position;
		goWnd.transform.Translate(235, 82, 0);
		
		NinePartsWindow winScript = goWnd.GetComponent<NinePartsWindow>();
		winScript.m_WindowSize = new Vector2(400, 112);

		int layer = LayerMask.NameToLayer("BG");
		GameObjectUtility.SetLayerRecursively(goWnd.transform, layer);
	}

	/// <summary>
	/// Names the skill and the base monster in its awakened form, read from the database after the
	/// result. When the player closes the message, any non-empty bonus message follows in a second
	/// window.
	/// </summary>
	void ShowSuccessWindow()
	{
		UnitEditDataBaseScript dataBaseScript = UnitEditApplicationScript.DataBase;
		int addSkillID = dataBaseScript.GetSkillId1();
		SIM_Monster baseMonster = dataBaseScript.GetBaseMonster();
		MonsterDataBase.Monster monster = AppGlobal.GetMonster(baseMonster.m_id);
		MonsterSkillDataBase.Skill skill = AppGlobal.GetMonsterSkill(addSkillID);
		UnitEditCommonDefine.Wildcard wildcard = new UnitEditCommonDefine.Wildcard();
		wildcard.monsterName1 = AppGlobal.GetMonsterAwakeName(monster.name, baseMonster.uniqData.awake_level, (baseMonster.edition != null) ? baseMonster.edition.type : 0);
		wildcard.skillName1 = skill.name;

		Action done = delegate() {
			string message = dataBaseScript.GetBonusMessage();
			if(message.Length > 0) {
				UnitEditApplicationScript.WaitOpenOkWindow(message, null);
			}
		};
		UnitEditApplicationScript.OpenOkWindow(UnitEditCommonDefine.MessageType.SkillLearnSuccess, done, wildcard);
	}

	/// <summary>
	/// Same lookup as the success window, but opens the failure message; a non-empty bonus message
	/// still follows on close.
	/// </summary>
	void ShowFailureWindow()
	{
		UnitEditDataBaseScript dataBaseScript = UnitEditApplicationScript.DataBase;
		int addSkillID = dataBaseScript.GetSkillId1();
		SIM_Monster baseMonster = dataBaseScript.GetBaseMonster();
		MonsterDataBase.Monster monster = AppGlobal.GetMonster(baseMonster.m_id);
		MonsterSkillDataBase.Skill skill = AppGlobal.GetMonsterSkill(addSkillID);
		UnitEditCommonDefine.Wildcard wildcard = new UnitEditCommonDefine.Wildcard();
		wildcard.monsterName1 = AppGlobal.GetMonsterAwakeName(monster.name, baseMonster.uniqData.awake_level, (baseMonster.edition != null) ? baseMonster.edition.type : 0);
		wildcard.skillName1 = skill.name;

		Action done = delegate() {
			string message = dataBaseScript.GetBonusMessage();
			if(message.Length > 0) {
				UnitEditApplicationScript.WaitOpenOkWindow(message, null);
			}
		};
		UnitEditApplicationScript.OpenOkWindow(UnitEditCommonDefine.MessageType.SkillLearnFailure, done, wildcard);
	}

	/// <summary>
	/// Sets m_RetryFlow before opening the dialog, so the member okAction sends a retry request and
	/// cancelAction ends with the failure window.
	/// </summary>
	void ShowRetryWindow()
	{
		m_RetryFlow = true;

		UnitEditDataBaseScript dataBaseScript = UnitEditApplicationScript.DataBase;
		int addSkillID = dataBaseScript.GetSkillId1();
		SIM_Monster baseMonster = dataBaseScript.GetBaseMonster();
		MonsterDataBase.Monster monster = AppGlobal.GetMonster(baseMonster.m_id);
		MonsterSkillDataBase.Skill skill = AppGlobal.GetMonsterSkill(addSkillID);
		UnitEditCommonDefine.Wildcard wildcard = new UnitEditCommonDefine.Wildcard();
		wildcard.monsterName1 = AppGlobal.GetMonsterAwakeName(monster.name, baseMonster.uniqData.awake_level, (baseMonster.edition != null) ? baseMonster.edition.type : 0);
		wildcard.skillName1 = skill.name;
		wildcard.value1 = m_RetryCP.ToString();

		UnitEditApplicationScript.OpenOkCancelWindow(UnitEditCommonDefine.MessageType.SkillLearnCPRetry, okAction, cancelAction, null, wildcard);
	}

	/// <summary>
	/// Picks the closing window. A non-zero result means success. A failed CP attempt gets the
	/// retry dialog while the database does not report the process as finished. Anything else,
	/// including every failed DP attempt, ends in failure.
	/// </summary>
	void CompositionResult()
	{
		UnitEditDataBaseScript dataBaseScript = UnitEditApplicationScript.DataBase;
		if(dataBaseScript.GetResult() != 0) {
			ShowSuccessWindow();
		}
		else if(m_CPFlow && (!dataBaseScript.IsFinish())) {
			ShowRetryWindow();
		}
		else {
			ShowFailureWindow();
		}
	}

	#endregion
	
	#region Public
	
	/// <summary>
	/// Either rebuilds the screen from the database, or, when m_CkeckMode is set, first plays the
	/// synthesis effect and result counter and rebuilds once they finish.
	/// </summary>
	public override void Setup(UnitEditDataBaseScript dataBaseScript)
	{
		if(m_CkeckMode) {
			// Card updates and touches stay suppressed until the counter callback restores both
			// flags.
			CardMonsterInitializeScript.UpdateSkip = true;
			UnitEditApplicationScript.TouchMask = true;

			GameObject effectObject = GameObject.Instantiate(m_GaugeEffectResource) as GameObject;
			SceneManager.AppendSceneRoot(effectObject);
			UnitEditCardSynthesisEffectScript script = effectObject.GetComponent<UnitEditCardSynthesisEffectScript>();

			Action done = delegate()
			{
				// m_SkillGet on a non-zero result, m_Failed otherwise; the same object is passed
				// back to the counter callback as go.
				GameObject resultObject = (dataBaseScript.GetResult() != 0) ? m_SkillGet : m_Failed;
				resultObject.SetActive(true);
				UnitEditCounterScript counterScript = resultObject.GetComponent<UnitEditCounterScript>();
				// After the count of 60 ends, the marker hides and the UI rebuilds from the
				// database. Only then does CompositionResult pick the closing window, so it reads
				// the updated base monster.
				counterScript.StartCountDown(60, delegate(GameObject go) {
					go.SetActive(false);
					initBaseMonster(dataBaseScript);
					initCardsFile(dataBaseScript);
					initTargetCard(dataBaseScript, dataBaseScript.GetSimMonsterUnit());
					UnitEditApplicationScript.TouchMask = false;
					CardMonsterInitializeScript.UpdateSkip = false;
					CompositionResult();
				}, resultObject);
			};
			// Supplies the effect with the pre-request backup of the base and the add monster
			// captured at tap time; levelUp is always false for skill learning.
			UnitEditCardSynthesisEffectScript.BeginAction callback = delegate(out SIM_Monster baseMonster, out SIM_Monster[] addMonsterArray, out bool success, out bool levelUp) {
				baseMonster = m_BaseMonsterBackup;
				addMonsterArray = new SIM_Monster[1];
				addMonsterArray[0] = m_TryAddMonster;
				success = (dataBaseScript.GetResult() != 0);
				levelUp = false;
			};
			script.SetupSkillLearn(callback, done);

			// Cleared right after scheduling the effect, so the next Setup call rebuilds directly
			// unless another success sets the flag again.
			m_CkeckMode = false;
		}
		else {
			initBaseMonster(dataBaseScript);
			initCardsFile(dataBaseScript);

			initTargetCard(dataBaseScript, dataBaseScript.GetSimMonsterUnit());
		}
	}

	#endregion
	
	#region Private
	
	/// <summary>
	/// Sends the card list back to page 0 when a base monster arrives while no base id is recorded,
	/// that is, when a base is newly chosen. Changing an existing base keeps the page.
	/// </summary>
	void initBaseMonster(UnitEditDataBaseScript dataBaseScript)
	{
		SIM_Monster baseMonster = dataBaseScript.GetBaseMonster();
		if(baseMonster != null && m_BaseMonsterUniqId == null) {
			m_MonsterCardPageIndex = 0;
		}
		m_BaseMonster = baseMonster;
	}
	
	/// <summary>
	/// Rebuilds the candidate list on the current page, keeping the previous scroll offset across
	/// the new list instance. It then refreshes the tab count and the page label.
	/// </summary>
	void initCardsFile(UnitEditDataBaseScript dataBaseScript)
	{
		List<UnitEditCommonDefine.CardData> addMonsterList = dataBaseScript.GetAddMonsterList();
		
		linkOffCardButton();
		float scroll = (m_MonsterScrollList != null) ? m_MonsterScrollList.ScrollPosition : 0;
		m_MonsterScrollList = InitScrollList(m_MonsterScrollListTransform, m_ScrollListResource);
		
		// A page step of 0 keeps the current page; CalcPageInfo writes the page count, page index,
		// list start index and display count back into the fields.
		UnitEditCardsFile.CalcPageInfo(ref m_MonsterCardPageNum, ref m_MonsterCardPageIndex, ref m_MonsterCardListIndex, ref m_MonsterCardDispNum, addMonsterList, 0, true);
		UnitEditCardsFile.SetScrollListMonsterShort(m_MonsterScrollList, addMonsterList, GetCacheCardButtonOfCardsFileSkill, InstantiateCardButtonOfCardsFileSkill, SetCardOptionOfCardsFile, m_MonsterCardListIndex, m_MonsterCardDispNum);
		
		m_MonsterScrollList.ScrollPosition = scroll;
		deactiveOffCardButton();
		
		// With a base set, the tab shows the candidate count against the size of the full monster
		// list; without one, it shows it against GetMonsterMax.
		if(m_BaseMonster != null) {
			int currentNum = addMonsterList.Count;
			int maxNum = dataBaseScript.GetMonsterList().Count;
			m_MonsterPanelTab.Text = MLTable.GetString(3090)
				.Replace("[VALUE_01]", currentNum.ToString())
				.Replace("[VALUE_02]", maxNum.ToString());
		}
		else {
			m_MonsterPanelTab.Text = MLTable.GetString(3090)
				.Replace("[VALUE_01]", addMonsterList.Count.ToString())
				.Replace("[VALUE_02]", dataBaseScript.GetMonsterMax().ToString());
		}
		
		// The label is 1-based: page index 0 of 3 pages shows "1/3".
		m_PageText.Text = (m_MonsterCardPageIndex+1) + "/" + m_MonsterCardPageNum;
	}
	
	/// <summary>
	/// Shows the base and add cards from the database and records their ids for drop handling. It
	/// refreshes prices, and shows or hides the instruction and base-dependent objects. The skill
	/// button is enabled only when both cards are set.
	/// </summary>
	void initTargetCard(UnitEditDataBaseScript dataBaseScript, List<SIM_MonsterUnit> unitlist)
	{
		UnitEditTargetCard.SetBaseCard(m_BaseMonster, m_BaseCardTransform, UnitEditInstantiateCard.InstantiateCardButtonOfTargetCard, SetCardOptionOfTargetCard, unitlist);
		
		m_BaseMonsterUniqId = (m_BaseMonster != null) ? new UnitEditCommonDefine.UnitEditUniqId(m_BaseMonster) : null;

		if(m_BaseMonster != null) {
			// The backup object is allocated once and then overwritten with CopyTo on each
			// rebuild.
			if(m_BaseMonsterBackup == null) {
				m_BaseMonsterBackup = new SIM_Monster();
			}
			m_BaseMonster.CopyTo(m_BaseMonsterBackup);
			m_BaseMonsterUniqId = new UnitEditCommonDefine.UnitEditUniqId(m_BaseMonster);
		}
		else {
			m_BaseMonsterUniqId = null;
		}
			
		List<SIM_Monster> addRequestMonsterArray = dataBaseScript.GetAddRequestMonsterArray();
		// Only the first requested add monster is used; the skill name and the CP and DP attempts
		// rely on this single card.
		if(addRequestMonsterArray.Count > 0) {
			m_AddMonster = addRequestMonsterArray[0];
			m_AddMonsterUniqId = new UnitEditCommonDefine.UnitEditUniqId(m_AddMonster);
		}
		else {
			m_AddMonster = null;
			m_AddMonsterUniqId = null;
		}

		setText(dataBaseScript);
		
		bool existBase = (m_BaseMonster != null);

		foreach(GameObject gameObj in m_HideObjectWhenBaseMonsterNotSet) {
			AppUtil.ForceSetActiveRecursively(gameObj, existBase);
		}
		AppUtil.ForceSetActiveRecursively(m_Instruction, !existBase);
		
		UnitEditTargetCard.SetAddCards(addRequestMonsterArray, m_AddCardTransformArray, UnitEditInstantiateCard.InstantiateCardButtonOfTargetCard, SetCardOptionOfTargetCard, unitlist);

		// With no base, the skill button keeps its state; the objects in
		// m_HideObjectWhenBaseMonsterNotSet were hidden just above.
		if(existBase) {
			if(m_AddMonster != null) {
				m_SystemFontServer.Setup(m_AddMonster, true);
				m_SystemFontServer.GetSkillNameObject(m_SkillNameObject, 0, 0);
				m_SkillButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			else {
				m_SkillNameObject.SetActive(false);
				m_SkillButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
		}

	}

	/// <summary>
	/// Caches prices and balances, which TapButtonCp compares, and writes them with group
	/// separators. For example, 12345 becomes "12,345" in a culture that uses commas.
	/// </summary>
	void setText(UnitEditDataBaseScript dataBaseScript)
	{
		m_PriceDP = dataBaseScript.GetPriceDp();
		m_PriceCP = dataBaseScript.GetPriceCp();
		m_UserDP = dataBaseScript.GetUserDp();
		m_UserCP = dataBaseScript.GetUserCp();

		m_PriceDpButtonText.Text = MLTable.GetString(3121).Replace("[VALUE_01]", m_PriceDP.ToString("N0"));
		m_PriceCpButtonText.Text = MLTable.GetString(3121).Replace("[VALUE_01]", m_PriceCP.ToString("N0"));

		m_UserDpButtonText.Text = MLTable.GetString(3121).Replace("[VALUE_01]", m_UserDP.ToString("N0"));
		m_UserCpButtonText.Text = MLTable.GetString(3121).Replace("[VALUE_01]", m_UserCP.ToString("N0"));

		m_SuccessRateDpButtonText.Text = MLTable.GetString(3123)
			.Replace("[VALUE_01]", dataBaseScript.GetSuccessRateDp().ToString("N0"));
		m_SuccessRateCpButtonText.Text = MLTable.GetString(3123)
			.Replace("[VALUE_01]", dataBaseScript.GetSuccessRateCp().ToString("N0"));
	}
	
	/// <summary>
	/// Candidate-list cards accept only a drop on the target area; the other drop lists are cleared
	/// so no other target reacts. All cards go to the "Yuka" layer.
	/// </summary>
	void SetCardOptionOfCardsFile(GameObject cardGameObject)
	{
		UnitEditInstantiateCard.SetState(cardGameObject, true, false);
		
		UnitEditCardDragDropDelegateHolderScript holderScript = cardGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
		holderScript.cardsFileFuncSetList.Clear();
		holderScript.unitsFuncSetList.Clear();
		holderScript.targetCardFuncSetList.Clear();
		holderScript.targetCardFuncSetList.Add(new UnitEditCardDragDropDelegateHolderScript.FuncSet(CalcDropTargetPositionOfTargetCard, GetDroppedFormDataOfTargetCard));
		
		int layer = LayerMask.NameToLayer("Yuka");
		GameObjectUtility.SetLayerRecursively(cardGameObject.transform, layer);
	}
	
	/// <summary>
	/// Target-area cards accept only a drop back onto the candidate list, which removes them from
	/// the selection.
	/// </summary>
	void SetCardOptionOfTargetCard(GameObject cardGameObject)
	{
		UnitEditInstantiateCard.SetState(cardGameObject, true, false);
		
		UnitEditCardDragDropDelegateHolderScript holderScript = cardGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
		holderScript.cardsFileFuncSetList.Clear();
		holderScript.cardsFileFuncSetList.Add(new UnitEditCardDragDropDelegateHolderScript.FuncSet(CalcDropTargetPositionOfCardsFile, GetDroppedFormDataOfCardsFile));
		holderScript.unitsFuncSetList.Clear();
		holderScript.targetCardFuncSetList.Clear();

		int layer = LayerMask.NameToLayer("Yuka");
		GameObjectUtility.SetLayerRecursively(cardGameObject.transform, layer);
	}

	/// <summary>
	/// Returns the lower-left and upper-right corners of the scroll list's visible area. For a 200
	/// by 300 area centred at the origin, that is (-100,-150) and (100,150).
	/// </summary>
	Vector3[] CalcDropTargetPositionOfCardsFile()
	{
		UIScrollList scrollList = m_MonsterScrollList;
		Vector3 pos = scrollList.transform.position;
		float w = scrollList.viewableArea.x * 0.5f;
		float h = scrollList.viewableArea.y * 0.5f;
		var screenPositionArray = new Vector3[] {
			new Vector3(pos.x - w, pos.y - h, pos.z),
			new Vector3(pos.x + w, pos.y + h, pos.z)
		};
		return screenPositionArray;
	}

	/// <summary>
	/// Same corner pair for the drop-target sprite; GetDroppedFormDataOfTargetCard relies on index
	/// 0 being the lower edge and index 1 the upper edge.
	/// </summary>
	Vector3[] CalcDropTargetPositionOfTargetCard()
	{
		Vector3 pos = m_DropTargetSprite.gameObject.transform.position;
		float w = m_DropTargetSprite.width * 0.5f;
		float h = m_DropTargetSprite.height * 0.5f;
		var screenPositionArray = new Vector3[] {
			new Vector3(pos.x - w, pos.y - h, pos.z),
			new Vector3(pos.x + w, pos.y + h, pos.z)
		};
		return screenPositionArray;
	}
	/// <summary>
	/// Dropping a card back on the list: if it is the base, the form has no base; otherwise the
	/// current base is kept. The add array is always null, so the add monster is cleared.
	/// </summary>
	UnitEditCommonDefine.UnitFormData GetDroppedFormDataOfCardsFile(Vector3 cardPosition, Vector3[] screenPositionArray, UnitEditCommonDefine.CardData cardData)
	{
		UnitEditCommonDefine.UnitFormData unitFormData = new UnitEditCommonDefine.UnitFormData();
		unitFormData.dropCheck = false;
		unitFormData.networkType = UnitEditCommonDefine.NetworkType.SkillLearn;
		
		unitFormData.isBase = cardData.GetUniqId() == m_BaseMonsterUniqId;
		unitFormData.baseMonsterUniqId = (unitFormData.isBase) ? null : m_BaseMonsterUniqId;
		unitFormData.addMonsterUniqIdArray = null;
		
		return unitFormData;
	}
	UnitEditCommonDefine.UnitFormData GetDroppedFormDataOfTargetCard(Vector3 cardPosition, Vector3[] screenPositionArray, UnitEditCommonDefine.CardData cardData)
	{
		UnitEditCommonDefine.UnitFormData unitFormData = new UnitEditCommonDefine.UnitFormData();
		unitFormData.dropCheck = false;
		unitFormData.networkType = UnitEditCommonDefine.NetworkType.SkillLearn;
		
		// Position of the card within the target's height. With edges at y 80 and 120, a card at
		// 90 gives 0.25 and becomes the base; a card at 110 gives 0.75 and becomes the add.
		float normalizedHeight = (cardPosition.y - screenPositionArray[0].y) / (screenPositionArray[1].y - screenPositionArray[0].y);
		unitFormData.isBase = normalizedHeight < 0.5f;
		if(unitFormData.isBase) {
			unitFormData.baseMonsterUniqId = cardData.GetUniqId();
			unitFormData.addMonsterUniqIdArray = null;
		}
		else {
			// An add monster can't be placed before a base exists; returning null yields no form
			// for this drop.
			if(m_BaseMonsterUniqId == null) {
				return null;
			}
			unitFormData.baseMonsterUniqId = m_BaseMonsterUniqId;
			unitFormData.addMonsterUniqIdArray = new UnitEditCommonDefine.UnitEditUniqId[] { cardData.GetUniqId() };
		}
		
		return unitFormData;
	}
	
	/// <summary>
	/// Opens a detail window for the add monster's first skill above this screen, 11 units nearer
	/// on z. The lock holds until the window reports it is closed.
	/// </summary>
	void TapButtonSkill()
	{
		if(m_AddMonster != null) {
			if(m_Lock) return;
			m_Lock = true;

			var resource = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardSkillContentWindowPrefab");
			var obj = GameObject.Instantiate(resource) as GameObject;
			SceneManager.AppendSceneRoot(obj);
			obj.transform.position = new Vector3(0, 0, transform.position.z - 11);
			MonsterCardSkillContentWindowScript windowScript = obj.GetComponent<MonsterCardSkillContentWindowScript>();
			Action closed = () => {
				m_Lock = false;
			};

			MonsterSkillDataBase.Skill skill = AppGlobal.GetMonsterSkill(m_AddMonster.skills[0].id);
			windowScript.OpenWindow(m_AddMonster, 0, skill.name, null, closed);
		}
	}

	/// <summary>
	/// Both payment buttons require a base and an add monster.
	/// </summary>
	bool CardSelected()
	{
		return m_AddMonster != null && m_BaseMonster != null;
	}

	/// <summary>
	/// Completion handler for the CP learn request; marks the next Setup to play the result effect.
	/// </summary>
	private void successAction()
	{
		m_CkeckMode = true;
		m_Lock = false;
	}

	private void failureAction()
	{
		m_Lock = false;
	}

	private void edlgt(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		m_Lock = false;
	}

	/// <summary>
	/// Confirms a CP attempt. It passes true where the DP path passes false, along with the ids
	/// captured at tap time and whether this is a retry.
	/// </summary>
	private void okAction(UnitEditCommonDefine.UserData _userData)
	{
		m_Lock = true;
		new UnitEditUpdater.SkillLearnExec(edlgt, successAction, failureAction, m_BaseMonsterUniqId, true, m_TryAddMonsterUniqId, m_RetryFlow);
	}

	/// <summary>
	/// Declining a retry ends the attempt as a failure; declining the first CP dialog only unlocks.
	/// </summary>
	private void cancelAction(UnitEditCommonDefine.UserData _userData)
	{
		if(m_RetryFlow) {
			ShowFailureWindow();
		}
		m_Lock = false;
	}

	/// <summary>
	/// If the cached CP balance covers the price, it records the attempt and asks for confirmation.
	/// Otherwise it opens the CP purchase flow. After a completed purchase, the database is updated
	/// and setText runs again. The lock is released either way, so the player must tap again.
	/// </summary>
	void TapButtonCp()
	{
		if(!CardSelected()) return;
		
		if(m_Lock) return;
		m_Lock = true;
		m_CPFlow = true;
		
		if(m_PriceCP <= m_UserCP) {
			UnitEditDataBaseScript dataBaseScript = UnitEditApplicationScript.DataBase;
			// Each new CP attempt starts outside the retry state and captures the current add
			// monster and retry price.
			m_RetryFlow = false;
			m_TryAddMonsterUniqId = m_AddMonsterUniqId;
			m_TryAddMonster = m_AddMonster;
			m_RetryCP = dataBaseScript.GetAgainCp();

			MonsterDataBase.Monster monster1  = AppGlobal.GetMonster(m_AddMonster.m_id);
			MonsterSkillDataBase.Skill skill1 = AppGlobal.GetMonsterSkill(m_AddMonster.skills[0].id);
			MonsterDataBase.Monster monster2  = AppGlobal.GetMonster(m_BaseMonster.m_id);
			UnitEditCommonDefine.Wildcard wildcard = new UnitEditCommonDefine.Wildcard();
			wildcard.monsterName1 = AppGlobal.GetMonsterAwakeName(monster1.name, m_AddMonster.uniqData.awake_level, (m_AddMonster.edition != null) ? m_AddMonster.edition.type : 0);
			wildcard.monsterName2 = AppGlobal.GetMonsterAwakeName(monster2.name, m_BaseMonster.uniqData.awake_level, (m_BaseMonster.edition != null) ? m_BaseMonster.edition.type : 0);
			wildcard.skillName1 = skill1.name;
			wildcard.value1 = m_PriceCP.ToString();
			wildcard.value2 = m_RetryCP.ToString();
			wildcard.retry  = dataBaseScript.CanAgain();
			
			UnitEditApplicationScript.OpenOkCancelWindow(UnitEditCommonDefine.MessageType.SkillLearnCP, okAction, cancelAction, null, wildcard);
		}
		else {
			CPPurchaseFlowScript.Done done = delegate(CPPurchaseFlowScript.RESULT result, int cp) {
				if(result == CPPurchaseFlowScript.RESULT.DONE) {
					UnitEditApplicationScript.UpdateDataBase_CpPurchase(cp, setText);
				}
				m_Lock = false;
			};
			UnitEditApplicationScript.OpenCpPurchaseFlow(m_UserCP, done);
		}
	}
	
	/// <summary>
	/// Never checks the DP balance here. The confirmation handlers are local lambdas that shadow
	/// the member okAction and cancelAction, and they always send the retry flag as false.
	/// </summary>
	void TapButtonDp()
	{
		if(!CardSelected()) return;
		
		if(m_Lock) return;
		m_Lock = true;
		m_CPFlow = false;
		m_TryAddMonsterUniqId = m_AddMonsterUniqId;
		m_TryAddMonster = m_AddMonster;
		
		Action<UnitEditCommonDefine.UserData> okAction = delegate(UnitEditCommonDefine.UserData _userData) {
			Action successAction = () => {
				m_CkeckMode = true;
				m_Lock = false;
			};
			Action failureAction = () => {
				m_Lock = false;
			};
			ServerWebRequest.ErrorDelegate edlgt = (ServerConst.RESPONSE_TYPE type, bool isFatal) => {
				m_Lock = false;
			};

			new UnitEditUpdater.SkillLearnExec(edlgt, successAction, failureAction, m_BaseMonsterUniqId, false, m_TryAddMonsterUniqId, false);
		};
		Action<UnitEditCommonDefine.UserData> cancelAction = delegate(UnitEditCommonDefine.UserData _userData) {
			m_Lock = false;
		};

		MonsterDataBase.Monster monster1  = AppGlobal.GetMonster(m_AddMonster.m_id);
		MonsterSkillDataBase.Skill skill1 = AppGlobal.GetMonsterSkill(m_AddMonster.skills[0].id);
		MonsterDataBase.Monster monster2  = AppGlobal.GetMonster(m_BaseMonster.m_id);
		UnitEditCommonDefine.Wildcard wildcard = new UnitEditCommonDefine.Wildcard();
		wildcard.monsterName1 = AppGlobal.GetMonsterAwakeName(monster1.name, m_AddMonster.uniqData.awake_level, (m_AddMonster.edition != null) ? m_AddMonster.edition.type : 0);
		wildcard.monsterName2 = AppGlobal.GetMonsterAwakeName(monster2.name, m_BaseMonster.uniqData.awake_level, (m_BaseMonster.edition != null) ? m_BaseMonster.edition.type : 0);
		wildcard.skillName1 = skill1.name;
		wildcard.value1 = m_PriceDP.ToString();
		
		UnitEditApplicationScript.OpenOkCancelWindow(UnitEditCommonDefine.MessageType.SkillLearnDP, okAction, cancelAction, null, wildcard);
	}
	
	void TapPrev()
	{
		tapPage(-1);
	}
	
	void TapNext()
	{
		tapPage(+1);
	}
	
	/// <summary>
	/// Same rebuild as initCardsFile, but moves the page by addition and leaves the tab text
	/// unchanged.
	/// </summary>
	void tapPage(int addition)
	{
		UnitEditDataBaseScript dataBaseScript = UnitEditApplicationScript.DataBase;
		
		List<UnitEditCommonDefine.CardData> addMonsterList = dataBaseScript.GetAddMonsterList();
		
		linkOffCardButton();
		float scroll = (m_MonsterScrollList != null) ? m_MonsterScrollList.ScrollPosition : 0;
		m_MonsterScrollList = InitScrollList(m_MonsterScrollListTransform, m_ScrollListResource);
		
		UnitEditCardsFile.CalcPageInfo(ref m_MonsterCardPageNum, ref m_MonsterCardPageIndex, ref m_MonsterCardListIndex, ref m_MonsterCardDispNum, addMonsterList, addition, true);
		UnitEditCardsFile.SetScrollListMonsterShort(m_MonsterScrollList, addMonsterList, GetCacheCardButtonOfCardsFileSkill, InstantiateCardButtonOfCardsFileSkill, SetCardOptionOfCardsFile, m_MonsterCardListIndex, m_MonsterCardDispNum);
		
		m_MonsterScrollList.ScrollPosition = scroll;
		deactiveOffCardButton();
		
		m_PageText.Text = (m_MonsterCardPageIndex+1) + "/" + m_MonsterCardPageNum;
	}
	
	/// <summary>
	/// Asks the server for the skill-learn list for the current selection. If locked, it sends
	/// nothing and calls done at once, so callers' continuations still run. Every response path
	/// releases the lock and then calls done.
	/// </summary>
	void AccessSkillLearnList(Action done = null)
	{
		if(m_Lock) {
			if(done != null) {
				done();
			}
			return;
		}
		m_Lock = true;
		
		Action<UnitEditCommonDefine.UserData> successAction = delegate(UnitEditCommonDefine.UserData data) {
			m_Lock = false;
			if(done != null) {
				done();
			}
		};
		Action<UnitEditCommonDefine.UserData> failureAction = delegate(UnitEditCommonDefine.UserData data) {
			m_Lock = false;
			if(done != null) {
				done();
			}
		};
		ServerWebRequest.ErrorDelegate edlgt = delegate(ServerConst.RESPONSE_TYPE type, bool isFatal) {
			m_Lock = false;
			if(done != null) {
				done();
			}
		};
		
		UnitEditCommonDefine.UnitFormData uf = new UnitEditCommonDefine.UnitFormData();
		uf.dropCheck = false;
		uf.networkType = UnitEditCommonDefine.NetworkType.SkillLearn;
		// The form is marked as a base selection exactly when no base id is recorded.
		uf.isBase = (m_BaseMonsterUniqId == null);
		uf.baseMonsterUniqId = m_BaseMonsterUniqId;
		if(m_AddMonsterUniqId != null) {
			uf.addMonsterUniqIdArray = new UnitEditCommonDefine.UnitEditUniqId[] { m_AddMonsterUniqId };
		}
		else {
			uf.addMonsterUniqIdArray = null;
		}
		UnitEditCommonDefine.UserData userData = new UnitEditCommonDefine.UserData();
		userData.droppedObject = null;
		userData.cardData = null;
		userData.unitFormData = uf;
		new UnitEditUpdater.SkillLearnList(edlgt, successAction, failureAction, userData);
	}
	
	/// <summary>
	/// Rebuilds the list using the CalcPageInfo overload that takes a UnitEditUniqId in place of a
	/// page step.
	/// </summary>
	public override void SetMonsterPage(UnitEditCommonDefine.UnitEditUniqId uniqId)
	{
		UnitEditDataBaseScript dataBaseScript = UnitEditApplicationScript.DataBase;
		
		List<UnitEditCommonDefine.CardData> addMonsterList = dataBaseScript.GetAddMonsterList();
		
		linkOffCardButton();
		float scroll = (m_MonsterScrollList != null) ? m_MonsterScrollList.ScrollPosition : 0;
		m_MonsterScrollList = InitScrollList(m_MonsterScrollListTransform, m_ScrollListResource);
		
		UnitEditCardsFile.CalcPageInfo(ref m_MonsterCardPageNum, ref m_MonsterCardPageIndex, ref m_MonsterCardListIndex, ref m_MonsterCardDispNum, addMonsterList, uniqId, true);
		UnitEditCardsFile.SetScrollListMonsterShort(m_MonsterScrollList, addMonsterList, GetCacheCardButtonOfCardsFileSkill, InstantiateCardButtonOfCardsFileSkill, SetCardOptionOfCardsFile, m_MonsterCardListIndex, m_MonsterCardDispNum);
		
		m_MonsterScrollList.ScrollPosition = scroll;
		deactiveOffCardButton();
		
		m_PageText.Text = (m_MonsterCardPageIndex+1) + "/" + m_MonsterCardPageNum;
	}
	
	/// <summary>
	/// Records the new base and its id before the request, so the request carries that base.
	/// </summary>
	public override void SetBaseMonster(SIM_Monster basemonster, Action done)
	{
		m_BaseMonster = basemonster;
		m_BaseMonsterUniqId = new UnitEditCommonDefine.UnitEditUniqId(m_BaseMonster);
		
		AccessSkillLearnList(done);
	}

	/// <summary>
	/// Does nothing until a base has been chosen; otherwise it requests the list again with no
	/// continuation.
	/// </summary>
	public override void Refresh(UnitEditDataBaseScript dataBaseScript)
	{
		if(m_BaseMonsterUniqId == null) return;

		AccessSkillLearnList();
	}

	#endregion

	/// <summary>
	/// Releases the lock and has no other effect.
	/// </summary>
	private void air()
	{
		m_Lock = false;
	}
}
