/*
 * Builds card GameObjects for the unit-edit lists and decorates existing cards with level-up and
 * state badges. Each public Instantiate* method runs the shared instantiate step, which clones the
 * card prefab, copies the drag-drop delegates and the commander or monster data, and rebuilds the
 * card sprite. It then calls the matching Initialize* method, which gives the list script either
 * an onCounterZero callback or null, depending on the list and the card's state. Those callbacks
 * spawn a draggable 1.2-scale copy over the source card. SetLevelUp and SetState add, reuse or
 * remove named badge children.
 */
using UnityEngine;

public class UnitEditInstantiateCard
{
	/// <summary>
	/// When cardData is non-null it supplies the clone's data; otherwise the source holder's data
	/// is reused.
	/// </summary>
	public static GameObject InstantiateCardButtonOfCardsFileFullScreen(GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		GameObject newGameObject = instantiate(srcGameObject, cardData);

		InitializeCardButtonOfCardsFileFullScreen(newGameObject);

		// 戻り値
		return newGameObject;
	}

	/// <summary>
	/// Every branch passes null instead of an onCounterZero callback. Commander data is checked
	/// first, so a card holding both kinds is treated as a commander, and a card with neither
	/// holder, such as an enemy card, is left uninitialized.
	/// </summary>
	public static void InitializeCardButtonOfCardsFileFullScreen(GameObject newGameObject)
	{
		// カードを押せないようにする
		UnitEditCardOnListScript cardOnListScript = newGameObject.GetComponent<UnitEditCardOnListScript>();
		UnitEditCommanderDataHolderScript commanderHolder = newGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
		if (commanderHolder != null) {
			cardOnListScript.Initialize(null, commanderHolder.Data);
		}
		else {
			UnitEditMonsterDataHolderScript monsterHolder = newGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if (monsterHolder != null) {
				cardOnListScript.Initialize(null, monsterHolder.Data);
			}
		}
	}

	/// <summary>
	/// Same cloning as the full-screen variant, but the clone is wired by
	/// InitializeCardButtonOfCardsFile, so eligible cards get the drag callback.
	/// </summary>
	public static GameObject InstantiateCardButtonOfCardsFile(GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		GameObject newGameObject = instantiate(srcGameObject, cardData);

		InitializeCardButtonOfCardsFile(newGameObject);

		// 戻り値
		return newGameObject;
	}

	/// <summary>
	/// Only idle cards, and monster units on the current field, get onCounterZero_CardsFile; every
	/// other state gets null. While TutorialInfo.Mode is 3, each idle card also gets a tutorial
	/// arrow on the commander or monster card layer.
	/// </summary>
	public static void InitializeCardButtonOfCardsFile(GameObject newGameObject)
	{
		// ボタンの初期化
		UnitEditCardOnListScript cardOnListScript = newGameObject.GetComponent<UnitEditCardOnListScript>();
		UnitEditCommanderDataHolderScript commanderHolder = newGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
		if (commanderHolder != null) {
			if (commanderHolder.Data.GetState() == UnitEditCommonDefine.CommanderState.Wait) {
				cardOnListScript.Initialize(onCounterZero_CardsFile, commanderHolder.Data);
				if (UnitEditApplicationScript.TutorialInfo.Mode == 3) {
					UnitEditApplicationScript.AddTutorialArrow(newGameObject, UnitEditCommonDefine.ArrowLayer.CommanderCard);
				}
			}
			else {
				cardOnListScript.Initialize(null, commanderHolder.Data);
			}

		}
		else {
			UnitEditMonsterDataHolderScript monsterHolder = newGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if (monsterHolder != null) {
				switch(monsterHolder.Data.GetState()) {
				case UnitEditCommonDefine.MonsterState.Wait:
					cardOnListScript.Initialize(onCounterZero_CardsFile, monsterHolder.Data);
					if (UnitEditApplicationScript.TutorialInfo.Mode == 3) {
						UnitEditApplicationScript.AddTutorialArrow(newGameObject, UnitEditCommonDefine.ArrowLayer.MonsterCard);
					}
					break;
				case UnitEditCommonDefine.MonsterState.Unit:
					{
						// 別の畑のユニットは触れない
						int fieldId = monsterHolder.Data.GetFieldId();
						// A field id of 0 is accepted like the current field. For example, with
						// FieldId 5, a unit on field 5 or 0 gets the callback, while one on field
						// 7 gets null.
						if (fieldId == 0 || fieldId == UnitEditApplicationScript.FieldId) {
							cardOnListScript.Initialize(onCounterZero_CardsFile, monsterHolder.Data);
						}
						else {
							cardOnListScript.Initialize(null, monsterHolder.Data);
						}
					}
					break;
				default:
					// Any other state, including the battle states, yields a card with no
					// callback.
					cardOnListScript.Initialize(null, monsterHolder.Data);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Skill-layout variant; the clone is wired by InitializeCardButtonOfCardsFileSkill.
	/// </summary>
	public static GameObject InstantiateCardButtonOfCardsFileSkill(GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		GameObject newGameObject = instantiate(srcGameObject, cardData);

		InitializeCardButtonOfCardsFileSkill(newGameObject);

		// 戻り値
		return newGameObject;
	}

	public static void InitializeCardButtonOfCardsFileSkill(GameObject newGameObject)
	{
		UnitEditCardOnListScript cardOnListScript = newGameObject.GetComponent<UnitEditCardOnListScript>();
		UnitEditCommanderDataHolderScript commanderHolder = newGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
		// Commander cards are skipped here: Initialize is never called on their list script.
		if (commanderHolder != null) {
		}
		else {
			UnitEditMonsterDataHolderScript monsterHolder = newGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if (monsterHolder != null) {
				// Wait, Unit and Create monsters get the callback whatever their field id, unlike
				// in the cards-file list. Tutorial mode 8 adds an arrow on the synthesis card
				// layer.
				switch(monsterHolder.Data.GetState()) {
					case UnitEditCommonDefine.MonsterState.Wait:
				case UnitEditCommonDefine.MonsterState.Unit:
				case UnitEditCommonDefine.MonsterState.Create:
					cardOnListScript.Initialize(onCounterZero_CardsFile, monsterHolder.Data);
					if (UnitEditApplicationScript.TutorialInfo.Mode == 8) {
						UnitEditApplicationScript.AddTutorialArrow(newGameObject, UnitEditCommonDefine.ArrowLayer.SynthesisCard);
					}
					break;
				default:
					cardOnListScript.Initialize(null, monsterHolder.Data);
					break;
				}
			}
		}
	}

	public static GameObject InstantiateCardButtonOfUnits(GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		GameObject newGameObject = instantiate(srcGameObject, cardData);

		InitializeCardButtonOfUnits(newGameObject);

		// 戻り値
		return newGameObject;
	}

	/// <summary>
	/// Commanders in Unit state and monsters in Unit or Create state get onCounterZero_Units, which
	/// makes a unit-flagged drag copy. Idle cards get null here, the reverse of the cards-file
	/// list.
	/// </summary>
	public static void InitializeCardButtonOfUnits(GameObject newGameObject)
	{
		// ボタンの初期化
		UnitEditCardOnListScript cardOnListScript = newGameObject.GetComponent<UnitEditCardOnListScript>();
		UnitEditCommanderDataHolderScript commanderHolder = newGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
		if (commanderHolder != null) {
			if (commanderHolder.Data.GetState() == UnitEditCommonDefine.CommanderState.Unit) {
				cardOnListScript.Initialize(onCounterZero_Units, commanderHolder.Data);
			}
			else {
				cardOnListScript.Initialize(null, commanderHolder.Data);
			}

		}
		else {
			UnitEditMonsterDataHolderScript monsterHolder = newGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if (monsterHolder != null) {
				switch(monsterHolder.Data.GetState()) {
				case UnitEditCommonDefine.MonsterState.Unit:
				case UnitEditCommonDefine.MonsterState.Create:
					cardOnListScript.Initialize(onCounterZero_Units, monsterHolder.Data);
					break;
				default:
					cardOnListScript.Initialize(null, monsterHolder.Data);
					break;
				}
			}
		}
	}

	public static GameObject InstantiateCardButtonOfTargetCard(GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		GameObject newGameObject = instantiate(srcGameObject, cardData);

		InitializeCardButtonOfTargetCard(newGameObject);

		// 戻り値
		return newGameObject;
	}

	/// <summary>
	/// Wires onCounterZero_CardsFile for any commander or monster card, whatever its state or
	/// field.
	/// </summary>
	public static void InitializeCardButtonOfTargetCard(GameObject newGameObject)
	{
		UnitEditCardOnListScript cardOnListScript = newGameObject.GetComponent<UnitEditCardOnListScript>();
		UnitEditCommanderDataHolderScript commanderHolder = newGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
		if (commanderHolder != null) {
			cardOnListScript.Initialize(onCounterZero_CardsFile, commanderHolder.Data);
		}
		else {
			UnitEditMonsterDataHolderScript monsterHolder = newGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if (monsterHolder != null) {
				cardOnListScript.Initialize(onCounterZero_CardsFile, monsterHolder.Data);
			}
		}
	}

	/// <summary>
	/// Clones with null cardData, so the copy reuses the source's own data. It then hands the drop
	/// delegate, the source card and the isUnitCard flag to the dragged script.
	/// </summary>
	private static GameObject instantiateCardButtonOfDragDrop(GameObject srcGameObject, bool isUnitCard)
	{
		GameObject newGameObject = instantiate(srcGameObject, null);

		// 新しいオブジェクトの初期化
		// ドラッグドロップ情報を作成
  		UnitEditCardDraggedScript cardScript = newGameObject.GetComponent<UnitEditCardDraggedScript>();
		cardScript.Initialize(UnitEditCardDragDropDelegate.OnDroppedDelegate, srcGameObject, isUnitCard);

		return newGameObject;
	}

	/// <summary>
	/// Spawns a non-unit drag copy laid over the source at z 0, scaled 1.2, and moves it with all
	/// its children to the Character layer. If the UI manager holds a pointer on the source's
	/// button and is a UnitEditUIManagerScript, that pointer is detargeted and the manager is
	/// updated again; any other manager type is left as is.
	/// </summary>
	private static void onCounterZero_CardsFile(GameObject srcGameObject)
	{
		GameObject newGameObject = instantiateCardButtonOfDragDrop(srcGameObject, false);

		newGameObject.transform.position = new Vector3(srcGameObject.transform.position.x, srcGameObject.transform.position.y, 0.0f);
		newGameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		int characterLayer = LayerMask.NameToLayer("Character");
		GameObjectUtility.SetLayerRecursively(newGameObject.transform, characterLayer);

		if (UIManager.Exists()) {
			UnitEditUIButtonScript uiButton = srcGameObject.GetComponent<UnitEditUIButtonScript>();
			POINTER_INFO pi;
			if (UIManager.instance.GetPointer(uiButton, out pi)) {
				UnitEditUIManagerScript uiManager = UIManager.instance as UnitEditUIManagerScript;
				if (uiManager != null) {
					uiManager.DetargetDeactivatePointer(pi.id);
					uiManager.Reupdate();
				}
			}

		}
	}

	/// <summary>
	/// Unit-list counterpart. The copy keeps the layer it was cloned with, and instead of being
	/// detargeted, the pointer is passed to Retarget together with the source button and the copy's
	/// button.
	/// </summary>
	private static void onCounterZero_Units(GameObject srcGameObject)
	{
		GameObject newGameObject = instantiateCardButtonOfDragDrop(srcGameObject, true);

		newGameObject.transform.position = new Vector3(srcGameObject.transform.position.x, srcGameObject.transform.position.y, 0.0f);
		newGameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

		if (UIManager.Exists()) {
			UnitEditUIButtonScript uiButtonSource = srcGameObject.GetComponent<UnitEditUIButtonScript>();
			UnitEditUIButtonScript uiButtonTarget = newGameObject.GetComponent<UnitEditUIButtonScript>();
			UIManager.instance.Retarget(uiButtonSource, uiButtonTarget);
		}
	}

	/// <summary>
	/// Shared clone step. cardData takes priority; when it is null, the source holder's data is
	/// reused, which is how drag copies mirror their source. Commander data is checked before
	/// monster data, and a card with neither skips the sprite rebuild but still gets the cleanup
	/// below.
	/// </summary>
	private static GameObject instantiate(GameObject srcGameObject, UnitEditCommonDefine.CardData cardData)
	{
		// カード生成
		UnitEditThisPrefabScript unitEditThisPrefabScript = srcGameObject.GetComponent<UnitEditThisPrefabScript>();
		// The clone comes from the object referenced by the source's UnitEditThisPrefabScript, not
		// from srcGameObject itself.
		GameObject newGameObject = GameObject.Instantiate(unitEditThisPrefabScript.This) as GameObject;

		// ドラッグドロップとかの情報をコピー
		UnitEditCardDragDropDelegateHolderScript srcCardDragDropDelegateHolder = srcGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
		UnitEditCardDragDropDelegateHolderScript newCardDragDropDelegateHolder = newGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
		newCardDragDropDelegateHolder.Create(srcCardDragDropDelegateHolder);

		// 司令官
		UnitEditCommanderDataHolderScript srcCommanderDataHolder = srcGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
		if (srcCommanderDataHolder != null) {
			UnitEditCommanderData commanderData = (cardData != null) ? cardData.CommanderData : srcCommanderDataHolder.Data;
			// クローンにデータを設定
			UnitEditCommanderDataHolderScript newCommanderDataHolder = newGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
			newCommanderDataHolder.Data = commanderData;

			// ClickEventはインスタンスのCommanderCardSpritePrefabに乗っているので、セルフインスタンスの（default）を削除する
			Transform defaultCommanderCardPrefab = newGameObject.transform.FindChild("CommanderCardPrefab(Clone)");
			if (defaultCommanderCardPrefab != null) {
				GameObject.Destroy(defaultCommanderCardPrefab.gameObject);
			}

			// スプライトの作成
			GameObject newSprite = GameObject.Instantiate(UnitEditApplicationScript.CommanderCardSpritePrefab) as GameObject;
			CardCommanderInitializeScript cardCommanderInitializeScript = newSprite.GetComponent<CardCommanderInitializeScript>();
			cardCommanderInitializeScript.Initialize(commanderData.GetSimCommander());
			newSprite.transform.parent = newGameObject.transform;
			newSprite.transform.position = newGameObject.transform.position;
			// Offsets the sprite by +1 on its local z, the opposite of the -1 used for the state
			// badge.
			newSprite.transform.Translate(0.0f, 0.0f, 1.0f);
		}
		else {
			// モンスターカード
			UnitEditMonsterDataHolderScript srcMonsterDataHolder = srcGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if (srcMonsterDataHolder != null) {
				UnitEditMonsterData monsterData = (cardData != null) ? cardData.MonsterData : srcMonsterDataHolder.Data;
				// クローンにデータを設定
				UnitEditMonsterDataHolderScript newMonsterDataHolder = newGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
				newMonsterDataHolder.Data = monsterData;

				// ClickEventはインスタンスのMonsterCardSpritePrefabに乗っているので、セルフインスタンスの（default）を削除する
				Transform defaultMonsterCardPrefab = newGameObject.transform.FindChild("MonsterCardPrefab(Clone)");
				if (defaultMonsterCardPrefab != null) {
					GameObject.Destroy(defaultMonsterCardPrefab.gameObject);
				}

				// スプライトの作成
				GameObject newSprite = GameObject.Instantiate(UnitEditApplicationScript.MonsterCardSpritePrefab) as GameObject;
				CardMonsterInitializeScript cardMonsterInitializeScript = newSprite.GetComponent<CardMonsterInitializeScript>();
				CardMonsterInitializeScript.Display showLevelup;
				// The current layout picks what the monster sprite shows: the Skill layout shows
				// Display.Skills, the Awake layout shows Display.Awake, and any other layout falls
				// back to Display.HeadCount.
				switch(UnitEditApplicationScript.LayoutType) {
				default:
					showLevelup = CardMonsterInitializeScript.Display.HeadCount;
					break;
				case UnitEditCommonDefine.LayoutType.Skill:
					showLevelup = CardMonsterInitializeScript.Display.Skills;
					break;
				case UnitEditCommonDefine.LayoutType.Awake:
					showLevelup = CardMonsterInitializeScript.Display.Awake;
					break;
				}
				cardMonsterInitializeScript.Initialize(monsterData.GetSimMonster(), showLevelup);
				newSprite.transform.parent = newGameObject.transform;
				newSprite.transform.position = newGameObject.transform.position;
				newSprite.transform.Translate(0.0f, 0.0f, 1.0f);
			}
			else {
				// 敵カード
			}
		}
		
		Transform unitEditCardParam = newGameObject.transform.FindChild("UnitEditCardParam");
		if (unitEditCardParam != null) {
			// Unity destroys objects only at the end of the frame, so the child is unparented
			// first. This removes it from the hierarchy at once, and FindChild and the layer pass
			// below no longer see it.
			unitEditCardParam.parent = null;
			GameObject.Destroy(unitEditCardParam.gameObject);
		}
		Transform tutorialArrowParam = newGameObject.transform.FindChild("TutorialArrow");
		if (tutorialArrowParam != null) {
			tutorialArrowParam.parent = null;
			GameObject.Destroy(tutorialArrowParam.gameObject);
		}
		// Re-applies the root's layer to every descendant, including the newly parented sprite,
		// which arrives with its own prefab's layer.
		GameObjectUtility.SetLayerRecursively(newGameObject.transform, newGameObject.layer);
		
		return newGameObject;
	}

	/// <summary>
	/// Shows the level-up badge only on monster cards whose data reports IsLevelUp. Commander
	/// cards, enemy cards and monsters without a level-up lose any existing badge. Repeated calls
	/// reuse an existing badge rather than adding a second one.
	/// </summary>
	public static void SetLevelUp(GameObject cardGameObject)
	{
		bool removeFlag = true;

		UnitEditCommanderDataHolderScript commanderDataHolder = cardGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
		if (commanderDataHolder != null) {
		}
		else {
			UnitEditMonsterDataHolderScript monsterDataHolder = cardGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if (monsterDataHolder != null) {
				UnitEditMonsterData monsterData = monsterDataHolder.Data;
				if (monsterData.IsLevelUp()) {
					instantiateCardLevelUp(cardGameObject);
					removeFlag = false;
				}
			}
			else {
				// 敵カード
			}
		}
		
		if (removeFlag) {
			Transform levelUpParam = cardGameObject.transform.FindChild("UnitEditCardLevelUp");
			if (levelUpParam != null) {
				levelUpParam.parent = null;
				GameObject.Destroy(levelUpParam.gameObject);
			}
		}
	}
	
	/// <summary>
	/// Looks the badge up by the fixed name UnitEditCardLevelUp, which it also assigns on creation
	/// so that later calls and SetLevelUp's removal can find it. An existing badge is left as is.
	/// </summary>
	private static void instantiateCardLevelUp(GameObject cardGameObject)
	{
		GameObject levelUpGameObject = null;
		// 子に目的のオブジェクトがなければ生成、あるならそのデータを変更
		Transform levelUp = cardGameObject.transform.FindChild("UnitEditCardLevelUp");
		if (levelUp != null) {
			levelUpGameObject = levelUp.gameObject;
		}
		
		if (levelUpGameObject == null) {
			// 生成
			levelUpGameObject = GameObject.Instantiate(UnitEditApplicationScript.CardLevelUpResource) as GameObject;
			levelUpGameObject.name = "UnitEditCardLevelUp";
			levelUpGameObject.transform.parent = cardGameObject.transform;
			levelUpGameObject.transform.position = cardGameObject.transform.position;
			UnitEditMonsterDataHolderScript monsterHolder = cardGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if (monsterHolder != null) {
				if (monsterHolder.Data.IsSizeL()) {
					// Large monsters get the badge at local y -31 and others at -12, keeping the
					// original x and z.
					levelUpGameObject.transform.localPosition = new Vector3(levelUpGameObject.transform.localPosition.x, -31.0f, levelUpGameObject.transform.localPosition.z);
				}
				else {
					levelUpGameObject.transform.localPosition = new Vector3(levelUpGameObject.transform.localPosition.x, -12.0f, levelUpGameObject.transform.localPosition.z);
				}
			}
		}
	}

	/// <summary>
	/// Picks a state label for a commander or monster card and shows it in a reused or new
	/// UnitEditCardState child, or removes that child when the label is empty. displayUnit controls
	/// whether Unit state is labelled on the current field. unitNumberCheck switches cards on
	/// another field to string 3175 and appends the 1-based unit number to unit labels.
	/// </summary>
	public static void SetState(GameObject cardGameObject, bool displayUnit, bool unitNumberCheck)
	{
		bool removeFlag = true;

		UnitEditCommanderDataHolderScript commanderDataHolder = cardGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
		if (commanderDataHolder != null) {
			UnitEditCommanderData commanderData = commanderDataHolder.Data;
			string stateText = string.Empty;
			int fieldId = commanderData.GetFieldId();
			// Field id 0 counts as the current field. A commander on another field gets string
			// 3175 when unitNumberCheck is set and 3174 otherwise, whatever its state.
			if (fieldId != 0 && fieldId != UnitEditApplicationScript.FieldId) {
				if (unitNumberCheck) {
					stateText = MLTable.GetString(3175);
				}
				else {
					stateText = MLTable.GetString(3174);
				}
			}
			else {
				switch(commanderData.GetState()) {
				case UnitEditCommonDefine.CommanderState.Wait:
					break;
				case UnitEditCommonDefine.CommanderState.Unit:
					if (displayUnit) {
						if (unitNumberCheck) {
							// GetUnitIndex is zero-based, so index 0 shows as string 3174 followed
							// by 1.
							stateText = MLTable.GetString(3174) + (commanderData.GetUnitIndex() + 1);
						}
						else {
							stateText = MLTable.GetString(3174);
						}
					}
					break;
				case UnitEditCommonDefine.CommanderState.BattleSortie:
					stateText = MLTable.GetString(3177);
					break;
				case UnitEditCommonDefine.CommanderState.BattleReturn:
					stateText = MLTable.GetString(3178);
					break;
				case UnitEditCommonDefine.CommanderState.BattleReinforcement:
					stateText = MLTable.GetString(3179);
					break;
				default:
					// Unlisted states still produce a label, "state" plus the enum value, so the
					// badge is kept for them.
					stateText = "state" + commanderData.GetState();
					break;
				}
			}
			if (stateText != string.Empty) {
				instantiateCardState(cardGameObject, stateText);
				removeFlag = false;
			}
		}
		else {
			UnitEditMonsterDataHolderScript monsterDataHolder = cardGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if (monsterDataHolder != null) {
				UnitEditMonsterData monsterData = monsterDataHolder.Data;
				string stateText = string.Empty;
				int fieldId = monsterData.GetFieldId();
				if (fieldId != 0 && fieldId != UnitEditApplicationScript.FieldId) {
					if (unitNumberCheck) {
						stateText = MLTable.GetString(3175);
					}
					else {
						// On another field without unitNumberCheck, the monster's state picks the
						// label. Unit and any unlisted state both give string 3174 regardless of
						// displayUnit, and only Wait gives no label.
						switch(monsterData.GetState()) {
						case UnitEditCommonDefine.MonsterState.Wait:
							break;
						default:
						case UnitEditCommonDefine.MonsterState.Unit:
							stateText = MLTable.GetString(3174);
							break;
						case UnitEditCommonDefine.MonsterState.BattleSortie:
							stateText = MLTable.GetString(3177);
							break;
						case UnitEditCommonDefine.MonsterState.BattleReturn:
							stateText = MLTable.GetString(3178);
							break;
						case UnitEditCommonDefine.MonsterState.Auction:
							stateText = MLTable.GetString(3180);
							break;
						case UnitEditCommonDefine.MonsterState.BattleReinforcement:
							stateText = MLTable.GetString(3179);
							break;
						case UnitEditCommonDefine.MonsterState.Create:
							stateText = MLTable.GetString(3181);
							break;
						case UnitEditCommonDefine.MonsterState.Weapon:
							stateText = MLTable.GetString(3182);
							break;
						}
					}
				}
				else {
					// On the current field, the mapping matches the commander one, extended with
					// Auction, Create and Weapon, which map to strings 3180, 3181 and 3182.
					switch(monsterData.GetState()) {
					case UnitEditCommonDefine.MonsterState.Wait:
						break;
					case UnitEditCommonDefine.MonsterState.Unit:
						if (displayUnit) {
							if (unitNumberCheck) {
								stateText = MLTable.GetString(3174) + (monsterData.GetUnitIndex() + 1);
							}
							else {
								stateText = MLTable.GetString(3174);
							}
						}
						break;
					case UnitEditCommonDefine.MonsterState.BattleSortie:
						stateText = MLTable.GetString(3177);
						break;
					case UnitEditCommonDefine.MonsterState.BattleReturn:
						stateText = MLTable.GetString(3178);
						break;
					case UnitEditCommonDefine.MonsterState.Auction:
						stateText = MLTable.GetString(3180);
						break;
					case UnitEditCommonDefine.MonsterState.BattleReinforcement:
						stateText = MLTable.GetString(3179);
						break;
					case UnitEditCommonDefine.MonsterState.Create:
						stateText = MLTable.GetString(3181);
						break;
					case UnitEditCommonDefine.MonsterState.Weapon:
						stateText = MLTable.GetString(3182);
						break;
					default:
						stateText = "state" + monsterData.GetState();
						break;
					}
				}
				if (stateText != string.Empty) {
					instantiateCardState(cardGameObject, stateText);
					removeFlag = false;
				}
			}
			else {
				// 敵カード
			}
		}
		
		// Reached for empty labels, enemy cards and cards with no holder, so a badge left from an
		// earlier call is detached and destroyed.
		if (removeFlag) {
			Transform stateParam = cardGameObject.transform.FindChild("UnitEditCardState");
			if (stateParam != null) {
				stateParam.parent = null;
				GameObject.Destroy(stateParam.gameObject);
			}
		}
	}

	/// <summary>
	/// Reuses the UnitEditCardState child if present. Otherwise it creates the child from
	/// CardStateResource, names it for later lookups, and offsets it by -1 on z from the card.
	/// </summary>
	private static void instantiateCardState(GameObject cardGameObject, string stateText)
	{
		GameObject stateGameObject = null;
		// 子に目的のオブジェクトがなければ生成、あるならそのデータを変更
		Transform state = cardGameObject.transform.FindChild("UnitEditCardState");
		if (state != null) {
			stateGameObject = state.gameObject;
		}

		if (stateGameObject == null) {
			// 生成
			stateGameObject = GameObject.Instantiate(UnitEditApplicationScript.CardStateResource) as GameObject;
			stateGameObject.name = "UnitEditCardState";
			stateGameObject.transform.parent = cardGameObject.transform;
			stateGameObject.transform.position = cardGameObject.transform.position;
			stateGameObject.transform.Translate(0.0f, 0.0f, -1.0f);
			UnitEditMonsterDataHolderScript monsterHolder = cardGameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if (monsterHolder != null) {
				if (monsterHolder.Data.IsSizeL()) {
					stateGameObject.transform.localPosition = new Vector3(stateGameObject.transform.localPosition.x, -31.0f, stateGameObject.transform.localPosition.z);
				}
				else {
					stateGameObject.transform.localPosition = new Vector3(stateGameObject.transform.localPosition.x, -12.0f, stateGameObject.transform.localPosition.z);
				}
			}
			// The commander check runs after the monster one, so commander cards always use y -31,
			// like large monsters.
			UnitEditCommanderDataHolderScript commanderHolder = cardGameObject.GetComponent<UnitEditCommanderDataHolderScript>();
			if (commanderHolder != null) {
				stateGameObject.transform.localPosition = new Vector3(stateGameObject.transform.localPosition.x, -31.0f, stateGameObject.transform.localPosition.z);
			}
		}
		
		// テキストデータ変更
		SpriteText spriteText = stateGameObject.transform.FindChild("Text").GetComponent<SpriteText>();
		spriteText.Text = stateText;
	}
}
