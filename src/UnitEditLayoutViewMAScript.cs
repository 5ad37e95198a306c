/*
 * Runs an edit screen where the player sets a base monster and material cards, then confirms an
 * awake request that is sent to the server. Cards come from a paged scroll list in one of two
 * modes: the owned monster list, paged locally, or a present list paged by the server.
 * Drag-and-drop handlers registered on each card turn a drop into a UnitFormData that describes
 * the new base and material selection. Setup rebuilds the base card, the list and the material
 * slots from the data base script. After a confirmed request succeeds, m_CkeckMode makes the next
 * Setup play the synthesis effect first and rebuild only when the light effect is removed. m_Lock
 * is checked by every request path here, so a new request is refused until the pending one's
 * callback clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Layout view for the awake edit screen; the base class calls Setup, SetMonsterPage,
/// SetBaseMonster and Refresh on it.
/// </summary>
public class UnitEditLayoutViewMAScript : UnitEditLayoutBase
{
	public Transform m_RootTransform = null;
	public Transform m_MonsterScrollListTransform = null;
	public UIPanelTab m_MonsterPanelTab = null;
	/// <summary>
	/// Present tab; initBaseMonster hides it whenever no base monster is set, so present mode can
	/// only be entered with a base.
	/// </summary>
	public UIPanelTab m_PresentPanelTab = null;
	public Transform m_WindowParentTransform = null;
	public PackedSprite m_DropTargetSprite = null;
	public Transform m_BaseCardTransform = null;
	public GameObject m_Instruction = null;
	/// <summary>
	/// Material slot transforms; their count is also the cap on how many materials a drop onto the
	/// target area may add.
	/// </summary>
	public Transform[] m_AddCardTransformArray = null;
	/// <summary>
	/// Objects shown only while a base monster is set; Awake hides them and initTargetCard toggles
	/// them on each rebuild.
	/// </summary>
	public GameObject[] m_HideObjectWhenBaseMonsterNotSet = null;
	public PackedSprite m_AddCardSprite = null;
	public SpriteText m_MonsterAwakeValueText = null;
	public GameObject m_BoxPage = null;
	public SpriteText m_PageText = null;
	public UIButton m_PageButton = null;
	/// <summary>
	/// Arrow helper that is handed the current scroll list every frame in Update.
	/// </summary>
	public UnitEditScrollListArrowScript m_ScrollListArrowScript = null;

	// カード一覧
	private UIScrollList m_MonsterScrollList = null;

	// ベースモンスター
	private SIM_Monster m_BaseMonster = null;
	// ベースモンスター（更新チェック用）
	private SIM_Monster m_BaseMonsterBackup = null;

	// 進化素材モンスター
	private SIM_Monster[] m_AddMonsterArray = null;

	// ベースモンスター固有ID
	private UnitEditCommonDefine.UnitEditUniqId m_BaseMonsterUniqId = null;
	// 進化素材モンスター固有ID
	private UnitEditCommonDefine.UnitEditUniqId[] m_AddMonsterUniqIdArray = null;

	// モードの種類
	private enum MODE
	{
		/// <summary>
		/// Local paging: page count and index come from UnitEditCardsFile.CalcPageInfo over the
		/// owned card list.
		/// </summary>
		MONSTER_LIST,		// モンスター一覧
		/// <summary>
		/// Server paging: page count and page come from the data base script, and requests use the
		/// _Present network type with a 1-based page.
		/// </summary>
		PRESENT_LIST		// プレゼント中モンスター一覧
	}
	// 現在のモード
	private MODE m_Mode = MODE.MONSTER_LIST;

	/// <summary>
	/// Set in the done callback of a confirmed awake request; the next Setup sees it, plays the
	/// synthesis effect instead of rebuilding at once, and clears it.
	/// </summary>
	bool m_CkeckMode = false;

	/// <summary>
	/// Telop taken from the "telop" key of the awake response; it is shown after the result OK
	/// window closes and then emptied, so it appears once.
	/// </summary>
	string m_StrAwakeTelop = string.Empty;

	// スクロールリストリソース
	private UnityEngine.Object m_ScrollListResource = null;
	// 覚醒のゲージ用エフェクトのリソース
	private UnityEngine.Object m_GaugeEffectResource = null;
	// 覚醒のエッジ光のエフェクトのリソース
	private UnityEngine.Object m_LightEffectResource = null;
	// 覚醒失敗時のエッジ光のエフェクトのリソース
	private UnityEngine.Object m_FlushEffectResource = null;


	// 二重タッチ防止用
	private bool m_Lock = false;

	// モンスター：カードページ総数
	private int m_MonsterCardPageNum = 0;
	// モンスター：カードページインデックス
	private int m_MonsterCardPageIndex = 0;
	// モンスター：カードリスト先頭インデックス
	private int m_MonsterCardListIndex = 0;
	// モンスター：カード表示数
	private int m_MonsterCardDispNum = 0;



	// ========== MonoBehaviour

	private void Awake()
	{
		// スクロールリストリソースロード
		m_ScrollListResource = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditScrollListShortPrefab");
		// 覚醒のゲージ用エフェクトのリソース
		m_GaugeEffectResource = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditCardSynthesisEffectPrefab");
		// 覚醒のエッジ光のエフェクトのリソース
		m_LightEffectResource = ResourceManager.Load("SIM/UnitEdit/Effects/eff_unt_cardlight");
		// 覚醒失敗時のエッジ光のエフェクトのリソース
		m_FlushEffectResource = ResourceManager.Load("SIM/UnitEdit/Effects/eff_unt_cardlight");
	

		// Frame window and hidden base-only objects are set up before the first Setup, so the
		// screen starts in its no-base state.
		instantiateSubWindow(m_WindowParentTransform);
		foreach (var go in m_HideObjectWhenBaseMonsterNotSet)
		{
			go.SetActive(false);
		}
	}

	private void Start()
	{
		m_Mode = MODE.MONSTER_LIST;
		// Selects the monster tab by its state named "True", matching the MONSTER_LIST mode set
		// just above.
		m_MonsterPanelTab.SetState(m_MonsterPanelTab.GetStateIndex("True"));

		// タブの高さを調整（オートレイアウトが機能してないため暫定対処）
		float tabHeight = AppGlobal.GetStandardOrthographicSize();
		// Only y is replaced with the standard orthographic size; x and z keep their current
		// values.
		m_RootTransform.position = new Vector3(m_RootTransform.position.x, tabHeight, m_RootTransform.position.z);
	}

	private void Update() {
		// Assigned every frame because each list rebuild replaces m_MonsterScrollList with a new
		// object, and the arrows must follow the current one.
		m_ScrollListArrowScript.ScrollList = m_MonsterScrollList;
	}

	/// <summary>
	/// Instantiates the Window05 frame under the parent, offsets it by (235, 86) from the parent's
	/// position, sizes it 368 x 80, and moves it to the BG layer.
	/// </summary>
	private void instantiateSubWindow(Transform parentTransform)
	{
		NinePartsWindow window;
		UnityEngine.Object resource = ResourceManager.Load("Window/Window05");
		GameObject gameObject = UnityEngine.Object.Instantiate(resource) as GameObject;

		gameObject.transform.parent = parentTransform;
		gameObject.transform.position = parentTransform.position;
		// Translate uses the object's own axes by default, so the offset is applied after snapping
		// to the parent's position.
		gameObject.transform.Translate(235.0f, 86.0f, 0.0f);

		window = gameObject.GetComponent< NinePartsWindow >();
		window.m_WindowSize = new Vector2( 368.0f, 80.0f );

		int layer = LayerMask.NameToLayer("BG");
		// Recursive, so every child part of the nine-part window renders on the BG layer too.
		GameObjectUtility.SetLayerRecursively(gameObject.transform, layer);
	}
	public override void Setup(UnitEditDataBaseScript dataBaseScript)
	{
		// Normal path. initBaseMonster must come first, because initCardsFile and initTargetCard
		// both read m_BaseMonster for tab text, card placement and the awake value.
		if (!m_CkeckMode)
		{
			initBaseMonster(dataBaseScript);
			initCardsFile(dataBaseScript);
			initTargetCard(dataBaseScript, dataBaseScript.GetSimMonsterUnit());
			// The telop is cleared in the data base after display, so a later Setup does not show
			// it again.
			if(dataBaseScript.GetTelop().Length > 0) {
				UnitEditApplicationScript.OpenInformationBar(HTMLUtility.ProcessNewLine(dataBaseScript.GetTelop()));
				dataBaseScript.ClearTelop();
			}


			
		}
		else
		{
			// Check-mode path: card updates are skipped and touch is masked while the effect
			// plays; removeEffect restores both.
			CardMonsterInitializeScript.UpdateSkip = true;
			
			UnitEditApplicationScript.TouchMask = true;
			
			GameObject effectMonsterAwake = UnityEngine.Object.Instantiate(m_GaugeEffectResource) as GameObject;
			SceneManager.AppendSceneRoot(effectMonsterAwake);
			UnitEditCardSynthesisEffectScript effectScript = effectMonsterAwake.GetComponent<UnitEditCardSynthesisEffectScript>();

			// Runs when the synthesis effect ends. A nonzero GetResult picks the flush effect,
			// otherwise the light effect; either is placed at (235, -40) in the scene root.
			System.Action synthesisEndCallback = () =>
			{
				// 覚醒エフェクトから覚醒/覚醒失敗コールバックが戻ってきた際の処理を記述
				GameObject effectLight = null;
				if(dataBaseScript.GetResult() != 0) {
					effectLight = UnityEngine.Object.Instantiate(m_FlushEffectResource) as GameObject;
				}
				else {
					effectLight = UnityEngine.Object.Instantiate(m_LightEffectResource) as GameObject;
				}
				SceneManager.AppendSceneRoot(effectLight);
				effectLight.transform.position = new Vector3(235.0f, -40.0f, 0.0f);

				// The counter component is added if the effect prefab lacks it, so StartCountDown
				// below always has a target.
				UnitEditCounterScript counterScript = effectLight.GetComponent<UnitEditCounterScript>();
				if (counterScript == null)
				{
					counterScript = effectLight.AddComponent<UnitEditCounterScript>();
				}

				// Destroys the light effect, then rebuilds the whole view from the data base,
				// which now holds the post-request state. The telop and bonus message are shown
				// only after the result OK window is closed.
				Action<GameObject> removeEffect = (GameObject go) =>
				{
					// エフェクトが削除された際の画面更新処理を記述
					UnityEngine.Object.Destroy(go);
				
					initBaseMonster(dataBaseScript);
					initCardsFile(dataBaseScript);
					initTargetCard(dataBaseScript, dataBaseScript.GetSimMonsterUnit());
					UnitEditApplicationScript.TouchMask = false;
					CardMonsterInitializeScript.UpdateSkip = false;
					UnitEditApplicationScript.OpenOkWindow(dataBaseScript.GetMessage(), () =>
						{
							if (m_StrAwakeTelop.Length > 0) {
								UnitEditApplicationScript.OpenInformationBar(HTMLUtility.ProcessNewLine(m_StrAwakeTelop));
								m_StrAwakeTelop = string.Empty;
							}
							string bonusMessage = dataBaseScript.GetBonusMessage();
							if (bonusMessage.Length > 0) {
								UnitEditApplicationScript.WaitOpenOkWindow(bonusMessage, null);
							}
						});

				};
				// Hands removeEffect and the light object to the counter with a count of 60; the
				// rebuild waits until the counter fires.
				counterScript.StartCountDown(60, removeEffect, effectLight);
			};
			// The effect pulls its inputs through out parameters: the base is the backup copied
			// before the request, so it still shows the earlier state; success and levelUp are
			// always false here.
			UnitEditCardSynthesisEffectScript.BeginAction synthesisAnimEndCallback = (out SIM_Monster baseMonster, out SIM_Monster[] addMonsterArray, out bool success, out bool levelUp) =>
			{
				baseMonster = m_BaseMonsterBackup;
				addMonsterArray = m_AddMonsterArray;
				success = false;
				levelUp = false;
			};
			effectScript.SetupMonsterAwake(synthesisAnimEndCallback, synthesisEndCallback);

			// Cleared so the following Setup takes the normal rebuild path again.
			m_CkeckMode = false;
		}
	}
	private void initBaseMonster(UnitEditDataBaseScript dataBaseScript)
	{
		SIM_Monster work = dataBaseScript.GetBaseMonster();
		// A base that appears while no uniq id is recorded yet resets the list to its first page.
		if(work != null && m_BaseMonsterUniqId == null) {
			m_MonsterCardPageIndex = 0;
		}
		m_BaseMonster = work;

		// Without a base, the view falls back to monster mode and hides the present tab; Value =
		// true selects the monster tab.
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
	/// <summary>
	/// Rebuilds the card list for the current mode, keeping the scroll position, and updates the
	/// tab texts and page display.
	/// </summary>
	private void initCardsFile(UnitEditDataBaseScript dataBaseScript)
	{
		List<UnitEditCommonDefine.CardData> cardDataList = dataBaseScript.GetAddMonsterList();

		// Card buttons are unlinked before the list is replaced and deactivated after it is
		// filled; tapPage and SetMonsterPage use the same order.
		linkOffCardButton();

		float oldScrollPosition = m_MonsterScrollList != null ? m_MonsterScrollList.ScrollPosition : 0.0f;

		m_MonsterScrollList = InitScrollList(m_MonsterScrollListTransform, m_ScrollListResource);
		
		// An addition of 0 recomputes page info without moving to another page.
		UnitEditCardsFile.CalcPageInfo(ref m_MonsterCardPageNum, ref m_MonsterCardPageIndex, ref m_MonsterCardListIndex, ref m_MonsterCardDispNum, cardDataList, 0, true);

		// Present mode overrides local paging with server data: GetPage is 1-based, so page 3
		// gives index 2, and the whole returned list is shown from index 0.
		if(m_Mode == MODE.PRESENT_LIST){
			m_MonsterCardPageNum  = dataBaseScript.GetPageMax();
			m_MonsterCardPageIndex  = dataBaseScript.GetPage() - 1;
			m_MonsterCardListIndex  = 0;
			m_MonsterCardDispNum  = cardDataList.Count;
		}

		UnitEditCardsFile.SetScrollListMonsterShort(m_MonsterScrollList, cardDataList,
			GetCacheCardButtonOfCardsFileSkill, InstantiateCardButtonOfCardsFileSkill, SetCardOptionOfCardsFile,
			m_MonsterCardListIndex, m_MonsterCardDispNum);

		m_MonsterScrollList.ScrollPosition = oldScrollPosition;

		deactiveOffCardButton();

		// With a base, present mode shows the present count and total; monster mode shows the
		// listed cards against the full monster list. Without a base, the total is the monster
		// maximum.
		if (m_BaseMonster != null)
		{
			int num = 0;
			int total = 0;
			if (m_Mode == MODE.PRESENT_LIST)
			{
				num = dataBaseScript.GetNumPresent();
				total = dataBaseScript.GetTotalPresent();
			}
			else
			{
				num = cardDataList.Count;
				total = dataBaseScript.GetMonsterList().Count;
			}
			m_MonsterPanelTab.Text = MLTable.GetString(3090).Replace("[VALUE_01]", num.ToString()).Replace("[VALUE_02]", total.ToString());
		}
		else
		{
			m_MonsterPanelTab.Text = MLTable.GetString(3090).Replace("[VALUE_01]", cardDataList.Count.ToString()).Replace("[VALUE_02]", dataBaseScript.GetMonsterMax().ToString());
		}
		m_PresentPanelTab.Text = MLTable.GetString(3155);

		// Shown 1-based, for example index 0 of 5 pages reads "1/5".
		m_PageText.Text = (m_MonsterCardPageIndex + 1) + "/" + m_MonsterCardPageNum;
		// Present mode hides the box page and shows the page button, which opens the page input
		// window through TapPage.
		if(m_Mode == MODE.PRESENT_LIST) {
			m_BoxPage.SetActive( false );
			m_PageButton.gameObject.SetActive( true );
		}
		else {
			m_BoxPage.SetActive( true );
			m_PageButton.gameObject.SetActive( false );
		}

	}

	/// <summary>
	/// Places the base card and material cards, then records the base snapshot and the uniq ids
	/// that the drop handlers and the confirm request read.
	/// </summary>
	private void initTargetCard(UnitEditDataBaseScript dataBaseScript, List<SIM_MonsterUnit> unitlist)
	{
		// ベースモンスター
		UnitEditTargetCard.SetBaseCard(m_BaseMonster, m_BaseCardTransform,
			UnitEditInstantiateCard.InstantiateCardButtonOfTargetCard, SetCardOptionOfTargetCard, unitlist);
		if (m_BaseMonster != null)
		{
			if (m_BaseMonsterBackup == null) {		// ある限り作らないことで、処理リソースを短縮化←isActive=falseで管理しているため問題なし
				m_BaseMonsterBackup = new SIM_Monster();
			}
			// The backup is refreshed on every rebuild, so it holds the base as it was before the
			// next awake request.
			m_BaseMonster.CopyTo(m_BaseMonsterBackup);
			m_BaseMonsterUniqId = new UnitEditCommonDefine.UnitEditUniqId(m_BaseMonster);
		}
		else
		{
			m_BaseMonsterUniqId = null;
		}

		// 進化素材モンスター
		List<SIM_Monster> addMonsterList = dataBaseScript.GetAddRequestMonsterArray();
		// An empty material list sets both arrays to null rather than to empty arrays; other
		// methods test for null to mean no materials.
		if (addMonsterList.Count > 0)
		{
			m_AddMonsterArray = addMonsterList.ToArray();

			m_AddMonsterUniqIdArray = new UnitEditCommonDefine.UnitEditUniqId[addMonsterList.Count];
			for (int i = 0; i < addMonsterList.Count; i++)
			{
				m_AddMonsterUniqIdArray[i] = new UnitEditCommonDefine.UnitEditUniqId(addMonsterList[i]);
			}
		}
		else
		{
			m_AddMonsterArray = null;
			m_AddMonsterUniqIdArray = null;
		}

		UnitEditTargetCard.SetAddCards(addMonsterList, m_AddCardTransformArray,
			UnitEditInstantiateCard.InstantiateCardButtonOfTargetCard, SetCardOptionOfTargetCard, unitlist);

		bool targetCardExists = (m_BaseMonster != null);
		foreach (var go in m_HideObjectWhenBaseMonsterNotSet)
		{
			go.SetActive(targetCardExists);
		}

		m_Instruction.SetActive(!targetCardExists);

		if (targetCardExists) {
			// The text is the current awake exp followed by the localized string, with the exp the
			// materials would add.
			int exp = m_BaseMonster.uniqData.awake_exp;
			int add = dataBaseScript.GetAddAwakeExp();
			m_MonsterAwakeValueText.Text = exp.ToString() + MLTable.GetString(3132).Replace("[VALUE_01]", add.ToString());
			MonsterDataBase.Monster mon = AppGlobal.GetMonster(m_BaseMonster.m_id);
			// The plate size follows whether the base monster's size is nonzero.
			UnitEditTargetCard.SetCardPlateSize(m_AddCardSprite, mon.size != 0);
		}
	}


	/// <summary>
	/// モンスターカードファイルにて表示されているカードオブジェクトに対する処理を実行
	/// </summary>
	/// <param name="cardGameObject">カードオブジェクト</param>
	private void SetCardOptionOfCardsFile(GameObject cardGameObject)
	{
		// Cards in the list register only the target-card handler, so they can be dropped onto the
		// target area and nowhere else.
		UnitEditInstantiateCard.SetState(cardGameObject, true, false);

		UnitEditCardDragDropDelegateHolderScript script = cardGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
		script.cardsFileFuncSetList.Clear();
		script.unitsFuncSetList.Clear();
		script.targetCardFuncSetList.Clear();
		script.targetCardFuncSetList.Add(new UnitEditCardDragDropDelegateHolderScript.FuncSet(CalcDropTargetPositionOfTargetCard, GetDroppedFormDataOfTargetCard));

		int layer = LayerMask.NameToLayer("Yuka");
		GameObjectUtility.SetLayerRecursively(cardGameObject.transform, layer);
	}

	/// <summary>
	/// ターゲットカードにて表示されているカードオブジェクトに対する処理を実行
	/// </summary>
	/// <param name="cardGameObject">カードオブジェクト</param>
	private void SetCardOptionOfTargetCard(GameObject cardGameObject)
	{
		// Cards in the target slots register only the cards-file handler, so they can only be
		// dropped back into the list.
		UnitEditInstantiateCard.SetState(cardGameObject, true, false);

		UnitEditCardDragDropDelegateHolderScript script = cardGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
		script.cardsFileFuncSetList.Clear();
		script.cardsFileFuncSetList.Add(new UnitEditCardDragDropDelegateHolderScript.FuncSet(CalcDropTargetPositionOfCardsFile, GetDroppedFormDataOfCardsFile));
		script.unitsFuncSetList.Clear();
		script.targetCardFuncSetList.Clear();

		int layer = LayerMask.NameToLayer("Yuka");
		GameObjectUtility.SetLayerRecursively(cardGameObject.transform, layer);
	}


	/// <summary>
	/// カードファイルにドロップされた際の処理に使われるワールド座標を算出する（左下->右上）
	/// </summary>
	/// <returns>スクリーン座標（左下/右上）</returns>
	private Vector3[] CalcDropTargetPositionOfCardsFile()
	{
		// Rectangle centred on the list with its viewable area; for example, centre (0,0) and area
		// 400 x 300 give (-200,-150) and (200,150).
		UIScrollList frameObject = m_MonsterScrollList;

		Vector3 v = frameObject.transform.position;
		float hw = frameObject.viewableArea.x * 0.5f;
		float hh = frameObject.viewableArea.y * 0.5f;

		Vector3[] result = new Vector3[] { new Vector3(v.x - hw, v.y - hh, v.z), new Vector3(v.x + hw, v.y + hh, v.z) };

		return result;
	}

	/// <summary>
	/// ターゲットカードへドロップされた際の処理に使われるワールド座標を算出する（左下->右上）
	/// </summary>
	/// <returns>スクリーン座標（左下/右上）</returns>
	private Vector3[] CalcDropTargetPositionOfTargetCard()
	{
		// Same rectangle rule as the list, using the drop target sprite's width and height.
		Vector3 v = m_DropTargetSprite.gameObject.transform.position;
		float hw = m_DropTargetSprite.width * 0.5f;
		float hh = m_DropTargetSprite.height * 0.5f;

		Vector3[] result = new Vector3[] { new Vector3(v.x - hw, v.y - hh, v.z), new Vector3(v.x + hw, v.y + hh, v.z) };

		return result;
	}


	/// <summary>
	/// ターゲットカードへドロップされたカード情報を、UnitEditUpdaterへ情報転送するためのUnitFormData形式に変換する
	/// </summary>
	/// <param name="cardPosition">カードのワールド座標</param>
	/// <param name="screenPositionArray">ドロップ対象オブジェクトの範囲座標（左下/右上）</param>
	/// <param name="cardData">カード情報</param>
	/// <returns>UnitFormData</returns>
	private UnitEditCommonDefine.UnitFormData GetDroppedFormDataOfCardsFile(Vector3 cardPosition, Vector3[] screenPositionArray, UnitEditCommonDefine.CardData cardData)
	{
		// Handles a target card dragged back into the list, which removes it from the selection.
		UnitEditCommonDefine.UnitFormData formData = new UnitEditCommonDefine.UnitFormData();
		formData.dropCheck = false;

		if(m_Mode == MODE.MONSTER_LIST) {
			formData.networkType = UnitEditCommonDefine.NetworkType.MonsterAwake;
		}
		else {
			formData.networkType = UnitEditCommonDefine.NetworkType.MonsterAwake_Present;
			formData.page = m_MonsterCardPageIndex + 1;
		}

		// Dropping the base card clears the whole selection: both the base and the materials are
		// sent as null.
		formData.isBase = (cardData.GetUniqId() == m_BaseMonsterUniqId);									// ベースモンスター有無確認
		if (formData.isBase)																				// ベースモンスター設定なら（進化素材側に設定した際には想定対象外）
		{
			formData.baseMonsterUniqId = null;
			formData.addMonsterUniqIdArray = null;
		}
		else
		{
			formData.baseMonsterUniqId = m_BaseMonsterUniqId;
			// Removing a material builds an array one shorter without the dropped id; for example
			// [A,B,C] minus B gives [A,C].
			if(m_AddMonsterUniqIdArray != null && m_AddMonsterUniqIdArray.Length > 1){
				//計算した結果、最終的に配列が空になるなら、何もしない
				formData.addMonsterUniqIdArray = new UnitEditCommonDefine.UnitEditUniqId[ m_AddMonsterUniqIdArray.Length - 1];
				int i = 0;
				foreach(var addMonster in m_AddMonsterUniqIdArray){
					if(addMonster != cardData.GetUniqId()) {
						formData.addMonsterUniqIdArray[i++] = addMonster;
					}
				}
			}
			else {
				formData.addMonsterUniqIdArray = null;
			}
		}
		return formData;
	}

	/// <summary>
	/// True when folding the material's edition into the base's through NextEdition gives a
	/// different edition; a null edition counts as 0.
	/// </summary>
	private bool CheckChangeEdtion(SIM_Monster basemonster, SIM_Monster addmonster) {
		int edition_base = basemonster.edition != null ? basemonster.edition.type : 0;
		int edition_add = addmonster.edition != null ? addmonster.edition.type : 0;
		return edition_base != NextEdition(edition_base, edition_add);
	}

	/// <summary>
	/// ターゲットカードへドロップされたカード情報を、UnitEditUpdaterへ情報転送するためのUnitFormData形式に変換する
	/// </summary>
	/// <param name="cardPosition">カードのワールド座標</param>
	/// <param name="screenPositionArray">ドロップ対象オブジェクトの範囲座標（左下/右上）</param>
	/// <param name="cardData">カード情報</param>
	/// <returns>UnitFormData</returns>
	private UnitEditCommonDefine.UnitFormData GetDroppedFormDataOfTargetCard(Vector3 cardPosition, Vector3[] screenPositionArray, UnitEditCommonDefine.CardData cardData)
	{
		// Handles a list card dropped onto the target area. The card's height within the drop
		// rectangle decides whether it becomes the base or a material.
		UnitEditCommonDefine.UnitFormData formData = new UnitEditCommonDefine.UnitFormData();
		formData.dropCheck = false;
		if(m_Mode == MODE.MONSTER_LIST) {
			formData.networkType = UnitEditCommonDefine.NetworkType.MonsterAwake;
		}
		else  {
			formData.networkType = UnitEditCommonDefine.NetworkType.MonsterAwake_Present;
			formData.page = m_MonsterCardPageIndex + 1;
		}

		// ベースモンスター側
		float hh = screenPositionArray[1].y - screenPositionArray[0].y;
		float y = cardPosition.y - screenPositionArray[0].y;
		float m = y / hh;
		formData.isBase = (m < 0.5f);
		if (formData.isBase)
		{
			// A present card can never become the base; null is returned instead of form data.
			if (cardData.MonsterData.IsPresent())
			{
				return null;
			}

			formData.baseMonsterUniqId = cardData.GetUniqId();
			formData.addMonsterUniqIdArray = null;
		}
		// 進化素材モンスター側 
		else
		{
			// ベースモンスターが未設定なら
			if (m_BaseMonsterUniqId == null)
			{
				return null;
			}

			formData.baseMonsterUniqId = m_BaseMonsterUniqId;

			// At maximum awake exp only one material is allowed, and it must either have a nonzero
			// variation or change the base's edition; otherwise a message is shown and null is
			// returned.
			int exp = m_BaseMonster.uniqData.awake_exp;							// 現在の経験値
			if(exp >= UnitEditApplicationScript.DataBase.GetMaxAwakeExp()) 		// 最大値なら進化素材一つしか使わない
			{
				if (m_AddMonsterUniqIdArray != null) {
					UnitEditApplicationScript.OpenOkWindow(UnitEditCommonDefine.MessageType.MonsterAwakeOnlyMarkOne, null);
					return null;
				}
				MonsterDataBase.Monster mon = AppGlobal.GetMonster(cardData.MonsterData.GetMonsterId());
				if (mon.variation == 0 && !CheckChangeEdtion(m_BaseMonster, cardData.MonsterData.GetSimMonster())) {
					UnitEditApplicationScript.OpenOkWindow(UnitEditCommonDefine.MessageType.MonsterAwakeOnlyMarkOne, null);
					return null;
				}
			}
			if (m_AddMonsterUniqIdArray != null)
			{
				// 枠数を超えたら処理を中止
				if (m_AddMonsterUniqIdArray.Length + 1 > m_AddCardTransformArray.Length)
				{
					return null;
				}

				// The dropped id is appended after the existing materials, keeping their order.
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

	private bool CardSelected()
	{
		// True only with a base and at least one material id.
		return ( m_BaseMonster != null ) && (m_AddMonsterUniqIdArray != null) && (m_AddMonsterUniqIdArray.Length > 0);
	}

	// 決定ボタンがタップされた際の処理
	private void TapButton()
	{
		if(!CardSelected()) {
			return;
		}
		if(m_AddMonsterUniqIdArray == null)  {
			return;
		}
		if(m_Lock) {
			return;
		}

		// Locked before the confirm window opens; cancel, done, fail and error each unlock.
		m_Lock = true;

		Action<UnitEditCommonDefine.UserData> applyCallback = (UnitEditCommonDefine.UserData _userData) =>
		{
			System.Action<Dictionary<string, object>> done = (Dictionary<string, object> _jsonDict) => {
				// Success sets check mode, so the next Setup plays the synthesis effect before
				// rebuilding.
				m_CkeckMode = true;
				m_Lock = false;
				m_StrAwakeTelop = _jsonDict.ContainsKey("telop") ? Convert.ToString(_jsonDict["telop"]) : string.Empty;
			};

			System.Action fail = () =>
			{
				m_Lock = false;
			};

			ServerWebRequest.ErrorDelegate error = (ServerConst.RESPONSE_TYPE type, bool isFatal) =>
			{
				m_Lock = false;
			};

			if(m_Mode == MODE.MONSTER_LIST) {
				new UnitEditUpdater.MonsterAwakeExec(error, done, fail, m_BaseMonsterUniqId, m_AddMonsterUniqIdArray);
			}
			else {
				// Present mode sends the 1-based page along with the selection.
				new UnitEditUpdater.MonsterAwakePresentExec(error, done, fail, m_BaseMonsterUniqId, (m_MonsterCardPageIndex + 1), m_AddMonsterUniqIdArray);
			}
		};

		Action<UnitEditCommonDefine.UserData> cancelCallback = (UnitEditCommonDefine.UserData _userData) => {
			m_Lock = false;
		};
		{
			String message;
			MonsterDataBase.Monster mon = AppGlobal.GetMonster(m_BaseMonster.m_id);
			// Bases with orb_type 2 get the orb confirmation text; all others get the exp-based
			// text.
			if(mon.orb_type == 2) {
				message = GetOrbConfirmMessage();
			}
			else {
				message = GetConfirmMessage();
			}
			UnitEditApplicationScript.OpenOkCancelWindow(message, applyCallback, cancelCallback);
		}
	}

	/// <summary>
	/// Edition merge rule: equal editions keep their value, and 0 on either side yields the other
	/// one. Two different nonzero editions give 3; for example 1 and 2 give 3, and 0 and 2 give 2.
	/// </summary>
	private int NextEdition(int edition_base, int edition_add)
	{
		if (edition_base == edition_add){
			return edition_base;
		}
		if (edition_add == 0) {
			return edition_base;
		}
		if (edition_base == 0) {
			return edition_add;
		}
		return 3;
	}

	private String GetOrbConfirmMessage()
	{
		String basemonstername;
		MonsterDataBase.Monster mon = AppGlobal.GetMonster(m_BaseMonster.m_id);
		basemonstername = AppGlobal.GetMonsterAwakeName(mon.name, m_BaseMonster.uniqData.awake_level, ( m_BaseMonster.edition != null ) ? m_BaseMonster.edition.type : 0 );

		int addexp = 0;
		int edition_base = (m_BaseMonster.edition != null) ? m_BaseMonster.edition.type : 0;
		int edition_next = edition_base;
		bool add_i = false;
		// Reads m_AddMonsterArray, which initTargetCard fills together with the id array checked
		// by CardSelected.
		for (int i = 0; i < m_AddMonsterArray.Length; ++i)
		{
			SIM_Monster monster = m_AddMonsterArray[i];
			addexp += monster.awake.add_exp;
			// Materials with no edition or edition 0 are skipped; the others are folded left to
			// right through NextEdition.
			if (monster.edition != null && monster.edition.type != 0) {
				if (monster.edition.type == 3) {
					add_i = true;
				}
				edition_next = NextEdition(edition_next, monster.edition.type);
			}
		}

		var message = MLTable.GetString( 593 ).Replace( "[VALUE_01]", basemonstername );
		message += "\n";
		if (addexp > 1){
			message += "\n" + MLTable.GetString( 594 );
		}
		if (edition_next != edition_base) {
			message += "\n" + MLTable.GetString( 615 );
		}
		return message;
	}
	/// <summary>
	/// Short edition-change line for editions 1, 2 and 3; for 3 the text depends on add_i, and any
	/// other value gives an empty string.
	/// </summary>
	private String NextEditionMessage(int next_edition, bool add_i)
	{
		switch (next_edition) {
		case 1:
			return MLTable.GetString( 609 );
		case 2:
			return MLTable.GetString( 610 );
		case 3:
			if (add_i) {
				return MLTable.GetString( 613 );
			}
			return MLTable.GetString( 611 );
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Full edition-change message with the monster name and card count filled in; edition 3
	/// without add_i uses a string with no placeholders, and other values give empty.
	/// </summary>
	private String NextEditionMessage(int next_edition, String monstername, int cardNum, bool add_i)
	{
		String message = string.Empty;
		switch (next_edition) {
		case 1:
			message = MLTable.GetString( 606 );
			message = message.Replace( "[VALUE_01]", monstername );
			message = message.Replace( "[VALUE_02]", cardNum.ToString() );
			break;
		case 2:
			message = MLTable.GetString( 607 );
			message = message.Replace( "[VALUE_01]", monstername );
			message = message.Replace( "[VALUE_02]", cardNum.ToString() );
			break;
		case 3:
			if (add_i) {
				message = MLTable.GetString( 614 );
				message = message.Replace( "[VALUE_01]", monstername );
				message = message.Replace( "[VALUE_02]", cardNum.ToString() );
			}
			else {
				message = MLTable.GetString( 608 );
			}
			break;
		default:
			break;
		}

		return message;
	}

	// 進化する確認メッセージ
	private String GetConfirmMessage()
	{
		String basemonstername;
		MonsterDataBase.Monster mon = AppGlobal.GetMonster(m_BaseMonster.m_id);
		basemonstername = AppGlobal.GetMonsterAwakeName(mon.name, m_BaseMonster.uniqData.awake_level, ( m_BaseMonster.edition != null ) ? m_BaseMonster.edition.type : 0 );

		int count = m_AddMonsterUniqIdArray.Length;
		bool maxover = false;
		int add_exp = 0;
		int variation = 0;
		int edition_base = (m_BaseMonster.edition != null) ? m_BaseMonster.edition.type : 0;
		int edition_next = edition_base;
		bool add_i = false;
		int total_exp = m_BaseMonster.uniqData.awake_exp;
		for (int i = 0; i < m_AddMonsterArray.Length; ++i)
		{
			SIM_Monster work = m_AddMonsterArray[i];
			total_exp += work.awake.add_exp;
			MonsterDataBase.Monster mon2 = AppGlobal.GetMonster(work.m_id);
			// When several materials have a variation, the last nonzero one wins.
			if(mon2.variation != 0) {
				variation = mon2.variation;
			}
			if (work.edition != null && work.edition.type != 0) {
				if (work.edition.type == 3) {
					add_i = true;
				}
				edition_next = NextEdition(edition_next, work.edition.type);
			}
		}

		if (total_exp > UnitEditApplicationScript.DataBase.GetMaxAwakeExp() ) {
			maxover = true;
		}

		int temp = Math.Min(total_exp, UnitEditApplicationScript.DataBase.GetMaxAwakeExp() );
		add_exp = temp - m_BaseMonster.uniqData.awake_exp;
		String strConstructResult ;
		// Nonzero gain: the exp line, then the optional over-max line, the variation line for 1 or
		// 2, and the edition-change line.
		if(add_exp !=  0){
			strConstructResult = MLTable.GetString( 589 );
			strConstructResult = strConstructResult.Replace( "[VALUE_01]", basemonstername );
			strConstructResult = strConstructResult.Replace( "[VALUE_02]", count.ToString() );
			strConstructResult = strConstructResult.Replace( "[VALUE_03]", add_exp.ToString() );
			strConstructResult += "\n";
			if(maxover) {
				strConstructResult += "\n" + MLTable.GetString( 590 )	;
				strConstructResult += "\n";
			}
			switch(variation) {
				case 0:
					break;
				case 1:
					strConstructResult += "\n" + MLTable.GetString( 591 );
					break;
				case 2:
					strConstructResult += "\n" + MLTable.GetString( 592 );
					break;
			}
			if (edition_next != edition_base) {
				strConstructResult += "\n" + NextEditionMessage( edition_next, add_i );	;
			}
		}
		else {
			// Zero gain, as with a base already at max. Variation 0, or any value other than 1 and
			// 2, shows the edition message if the edition changes, else the exp line with 0;
			// variations 1 and 2 have their own text plus the edition line.
			switch(variation) {
			case 0:
			default:
				if (edition_next != edition_base) {
					strConstructResult = NextEditionMessage( edition_next, basemonstername, count, add_i );	;
				}
				else {
					strConstructResult = MLTable.GetString( 589 );
					strConstructResult = strConstructResult.Replace( "[VALUE_01]", basemonstername );
					strConstructResult = strConstructResult.Replace( "[VALUE_02]", count.ToString() );
					strConstructResult = strConstructResult.Replace( "[VALUE_03]", add_exp.ToString() );
				}
				break;
			case 1:
				strConstructResult = MLTable.GetString( 603 );
				strConstructResult = strConstructResult.Replace( "[VALUE_01]", basemonstername );
				strConstructResult = strConstructResult.Replace( "[VALUE_02]", count.ToString() );
				if (edition_next != edition_base) {
					strConstructResult += "\n" + NextEditionMessage( edition_next, add_i );	;
				}
				break;
			case 2:
				strConstructResult = MLTable.GetString( 602 );
				strConstructResult = strConstructResult.Replace( "[VALUE_01]", basemonstername );
				strConstructResult = strConstructResult.Replace( "[VALUE_02]", count.ToString() );
				if (edition_next != edition_base) {
					strConstructResult += "\n" + NextEditionMessage( edition_next, add_i );	;
				}
				break;
			}
		}
		return strConstructResult;
	}

	/// <summary>
	/// Routes the step to server paging in present mode and to local paging otherwise; TapNext does
	/// the same with +1.
	/// </summary>
	private void TapPrev() {
		if(m_Mode == MODE.PRESENT_LIST) {
			tapPagePresent(-1);
		}
		else {
			tapPage(-1);
		}
	}
	private void TapNext() {
		if(m_Mode == MODE.PRESENT_LIST) {
			tapPagePresent(1);
		}
		else {
			tapPage(1);
		}
	}
	/// <summary>
	/// Same list rebuild as initCardsFile, but with a page step passed to CalcPageInfo and without
	/// touching the tab texts.
	/// </summary>
	private void tapPage(int addition)
	{
		UnitEditDataBaseScript dataBaseScript = UnitEditApplicationScript.DataBase;
		List<UnitEditCommonDefine.CardData> cardDataList = dataBaseScript.GetAddMonsterList();

		linkOffCardButton();

		float oldScrollPosition = m_MonsterScrollList != null ? m_MonsterScrollList.ScrollPosition : 0.0f;

		m_MonsterScrollList = InitScrollList(m_MonsterScrollListTransform, m_ScrollListResource);

		UnitEditCardsFile.CalcPageInfo(ref m_MonsterCardPageNum, ref m_MonsterCardPageIndex, ref m_MonsterCardListIndex, ref m_MonsterCardDispNum, cardDataList, addition, true);
		UnitEditCardsFile.SetScrollListMonsterShort(m_MonsterScrollList, cardDataList,
			GetCacheCardButtonOfCardsFileSkill, InstantiateCardButtonOfCardsFileSkill, SetCardOptionOfCardsFile,
			m_MonsterCardListIndex, m_MonsterCardDispNum);

		m_MonsterScrollList.ScrollPosition = oldScrollPosition;

		deactiveOffCardButton();

		m_PageText.Text = (m_MonsterCardPageIndex + 1) + "/" + m_MonsterCardPageNum;
	}

	private void tapPagePresent(int addition)
	{
		// Wraps the 1-based target page; with 5 pages, prev from index 0 gives 5, and next from
		// index 4 gives 6, which becomes 1.
		int idx = m_MonsterCardPageIndex + 1 + addition;
		if(idx<=0) {
			idx = m_MonsterCardPageNum;
		}else if ( idx > m_MonsterCardPageNum ){
			idx = 1;
		}
		AccessMonsterAwakePresentList(idx);
	}
	
	

	/// <summary>
	/// Wraps the current selection in UserData with no dropped object; isBase is true exactly when
	/// no base id is set, and the ids are copied into a new array.
	/// </summary>
	private UnitEditCommonDefine.UserData CurrentUserData(UnitEditCommonDefine.NetworkType networktype)
	{
		UnitEditCommonDefine.UnitFormData formData = new UnitEditCommonDefine.UnitFormData();
		formData.dropCheck = false;
		formData.networkType = networktype;

		formData.isBase = (m_BaseMonsterUniqId == null);
		formData.baseMonsterUniqId = m_BaseMonsterUniqId;

		if (m_AddMonsterUniqIdArray != null && m_AddMonsterUniqIdArray.Length > 0)
		{
			formData.addMonsterUniqIdArray = new UnitEditCommonDefine.UnitEditUniqId[m_AddMonsterUniqIdArray.Length];
			int i = 0;
			foreach (var monster in m_AddMonsterUniqIdArray)
			{
				formData.addMonsterUniqIdArray[i++] = monster;
			}
		}
		else
		{
			formData.addMonsterUniqIdArray = null;
		}

		UnitEditCommonDefine.UserData userData = new UnitEditCommonDefine.UserData();
		userData.droppedObject = null;
		userData.cardData = null;
		userData.unitFormData = formData;
		return userData;
	}

	/// <summary>
	/// Ignored while locked. All three callbacks unlock and then run the caller's done, so the
	/// caller continues however the request ends.
	/// </summary>
	private void AccessMonsterAwakeList(Action done = null)
	{
		if(m_Lock) {
			return;
		}
		m_Lock = true;

		Action<UnitEditCommonDefine.UserData> doneCallback = (UnitEditCommonDefine.UserData data) =>
		{
			m_Lock = false;
			if (done != null)
			{
				done();
			}
		};
		Action<UnitEditCommonDefine.UserData> failCallback = (UnitEditCommonDefine.UserData data) =>
		{
			m_Lock = false;
			if (done != null)
			{
				done();
			}
		};
		ServerWebRequest.ErrorDelegate errorCallback = (ServerConst.RESPONSE_TYPE type, bool isFatal) =>
		{
			m_Lock = false;
			if (done != null)
			{
				done();
			}
		};

		new UnitEditUpdater.MonsterAwakeList(errorCallback, doneCallback, failCallback, CurrentUserData(UnitEditCommonDefine.NetworkType.MonsterAwake));
	}

	// モンスタータブがタップされた際の処理
	private void TapTabMonster()
	{
		if(m_Mode == MODE.MONSTER_LIST) {
			return;
		}

		m_Mode = MODE.MONSTER_LIST;
		// Material ids are cleared before reloading, so ids picked in the other list are not
		// carried into the request.
		m_AddMonsterUniqIdArray = null;
		AccessMonsterAwakeList();
	}

	/// <summary>
	/// Page defaults to 0; all three callbacks only unlock.
	/// </summary>
	private void AccessMonsterAwakePresentList(int page = 0)
	{
		if(m_Lock) {
			return;
		}
		m_Lock = true;

		Action<UnitEditCommonDefine.UserData> doneCallback = (UnitEditCommonDefine.UserData data) =>
		{
			m_Lock = false;
		};
		Action<UnitEditCommonDefine.UserData> failCallback = (UnitEditCommonDefine.UserData data) =>
		{
			m_Lock = false;
		};
		ServerWebRequest.ErrorDelegate errorCallback = (ServerConst.RESPONSE_TYPE type, bool isFatal) =>
		{
			m_Lock = false;
		};

		new UnitEditUpdater.MonsterAwakePresentList(errorCallback, doneCallback, failCallback, CurrentUserData(UnitEditCommonDefine.NetworkType.MonsterAwake_Present), page);
	}

	// プレゼント中タブがタップされた際の処理
	private void TapTabPresent()
	{
		if(m_Mode == MODE.PRESENT_LIST) {
			return;
		}
		m_Mode = MODE.PRESENT_LIST;
		m_AddMonsterUniqIdArray = null;

		AccessMonsterAwakePresentList();
	}

	/// <summary>
	/// Rebuilds the list like tapPage, but CalcPageInfo gets a uniq id in place of a page step.
	/// </summary>
	public override void SetMonsterPage(UnitEditCommonDefine.UnitEditUniqId uniqId)
	{
		UnitEditDataBaseScript dataBaseScript = UnitEditApplicationScript.DataBase;
		List<UnitEditCommonDefine.CardData> cardDataList = dataBaseScript.GetAddMonsterList();

		linkOffCardButton();

		float oldScrollPosition = m_MonsterScrollList != null ? m_MonsterScrollList.ScrollPosition : 0.0f;

		m_MonsterScrollList = InitScrollList(m_MonsterScrollListTransform, m_ScrollListResource);

		UnitEditCardsFile.CalcPageInfo(ref m_MonsterCardPageNum, ref m_MonsterCardPageIndex, ref m_MonsterCardListIndex, ref m_MonsterCardDispNum, cardDataList, uniqId, true);
		UnitEditCardsFile.SetScrollListMonsterShort(m_MonsterScrollList, cardDataList,
			GetCacheCardButtonOfCardsFileSkill, InstantiateCardButtonOfCardsFileSkill, SetCardOptionOfCardsFile,
			m_MonsterCardListIndex, m_MonsterCardDispNum);

		m_MonsterScrollList.ScrollPosition = oldScrollPosition;

		deactiveOffCardButton();

		m_PageText.Text = (m_MonsterCardPageIndex + 1) + "/" + m_MonsterCardPageNum;
	}

	/// <summary>
	/// Sets the base and its id directly, then reloads the monster list and passes done on; the
	/// mode is not changed.
	/// </summary>
	public override void SetBaseMonster(SIM_Monster basemonster, Action done)
	{
		m_BaseMonster = basemonster;
		m_BaseMonsterUniqId = new UnitEditCommonDefine.UnitEditUniqId(m_BaseMonster);

		AccessMonsterAwakeList(done);
	}

	public override  void Refresh(UnitEditDataBaseScript dataBaseScript){
		// Without a base there is nothing to refresh; otherwise the current mode's list is
		// reloaded, with present using page 0.
		if (m_BaseMonsterUniqId == null)
		{
			return;
		}

		if(m_Mode == MODE.PRESENT_LIST) {
			AccessMonsterAwakePresentList(0);
		}
		else {
			AccessMonsterAwakeList();
		}
	}

	/// <summary>
	/// Opens the page input window under this view with the 1-based current page and the page
	/// count, polls it once per frame while its status is READY, and reads the status and page
	/// before destroying it.
	/// </summary>
	IEnumerator CoPage()
	{
		GameObject go = UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditInputPageWindow")) as GameObject;
		if (go != null){
			go.transform.parent = this.transform;

			var comp = go.GetComponent<PresentInputPageWindowScript>();
			if(comp != null)
			{
				comp.Init(this.m_MonsterCardPageIndex + 1, this.m_MonsterCardPageNum);
				while (true) 
				{
					if (comp.Status != PresentInputPageWindowScript.STATUS.READY) {
						break;
					}
					yield return null;
				}
				var status = comp.Status;
				var tmpPage = comp.GetPage();
				UnityEngine.Object.Destroy(go);
				switch(status){
					case PresentInputPageWindowScript.STATUS.CANCEL:
						break;
					case PresentInputPageWindowScript.STATUS.CONFIRM:
						// Only CONFIRM requests the chosen page; CANCEL and CLOSE just close the
						// window.
						this.AccessMonsterAwakePresentList(tmpPage);
						break;
					case PresentInputPageWindowScript.STATUS.CLOSE:
						break;
				}
			}
		}
	}
	void TapPage()
	{
		// The page window is polled in a coroutine, so the tap handler returns at once.
		StartCoroutine( CoPage() );
	}
}
