/*
 * Builds and fills the unit panels of the unit edit screen and maps a dropped card to a slot.
 * InstantiateUnit creates eight panels named "Unit 0" to "Unit 7" under a root that carries
 * UnitEditUnitDragCheckScript, and InstantiateInfoPlate adds the info plate. SetUnitLayout clears
 * each panel and, for units found in the list for the field, places monster and commander cards
 * through the given factory. Panels are looked up by "Unit " plus index, so names and child count
 * must stay in step. CalcDropTargetPosition gives a panel button's corners, which the position
 * overload of GetDroppedFormData turns into a 3×3 cell and then into form data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnitEditUnits {
	//--------------------------------------------------------------
	//  Memberのインスタンス定義
	//--------------------------------------------------------------
	private static readonly int[] r_MonsterSizeSPositionMaskTable = new int[] {1, 2, 4, 8, 16, 32};
	/// <summary>
	/// Entry i of the S table pairs with MonsterSizeSLayoutsArray[i], and entry i of this table
	/// pairs with MonsterSizeLLayoutsArray[i]. Each L mask is the OR of S masks i and i+3: 9 = 1|8,
	/// 18 = 2|16, 36 = 4|32.
	/// </summary>
	private static readonly int[] r_MonsterSizeLPositionMaskTable = new int[] {9, 18, 36};
	/// <summary>
	/// Indexed [height index, width index] in GetDroppedFormData: rows 0–2 are Left, Center and
	/// Right, and columns 0 and 1 are Front and Back; width index 2 has no column.
	/// </summary>
	private static readonly UnitEditCommonDefine.SquareIndex[,] r_SquareIndexTable = new UnitEditCommonDefine.SquareIndex[,] {
		{UnitEditCommonDefine.SquareIndex.FrontLeft, UnitEditCommonDefine.SquareIndex.BackLeft},
		{UnitEditCommonDefine.SquareIndex.FrontCenter, UnitEditCommonDefine.SquareIndex.BackCenter},
		{UnitEditCommonDefine.SquareIndex.FrontRight, UnitEditCommonDefine.SquareIndex.BackRight}
	};

	/// <summary>
	/// Cast to int as the PackedSprite pattern index in setGlid: Disable 0, Enable 1, None 2.
	/// </summary>
	public enum LayoutType {
		Disable,
		Enable,
		None
	}

	public static void InstantiateInfoPlate(Transform infoRootTransform, Action unitAutoSetaction) {
		UnityEngine.Object prefab = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditUnitInfoPrefab");
		GameObject game = UnityEngine.Object.Instantiate(prefab) as GameObject;

		// ユニットInfo部分をInstantiate
		game.transform.parent = infoRootTransform;
		game.transform.position = infoRootTransform.position;

		UnitEditUnitInfoScript infoScript = game.GetComponent<UnitEditUnitInfoScript>();
		infoScript.SetupUnitAutoSetAction(unitAutoSetaction);
	}

	public static void ChangeInfoPlate(Transform infoRootTransform, Transform unitRootTransform, int unitIndex, SharedSystemFont2Script sharedSystemFont, TextWriterScript textWriter) {
		// ユニットInfo部分を書き換え
		Transform infoTransform = infoRootTransform.transform.FindChild("UnitEditUnitInfoPrefab(Clone)");
		if (infoTransform != null) {
			UnitEditUnitInfoScript infoScript = infoTransform.GetComponent<UnitEditUnitInfoScript>();
			
			// 編成情報が格納されているTranformを取得
			Transform unitTransform = unitRootTransform.FindChild("Unit " + unitIndex);
			// A child named "Unit " plus unitIndex must exist under the unit root.
			GameObject unitGameObject = unitTransform.gameObject;
			UnitEditUnitDataHolderScript unitDataHolderScript = unitGameObject.GetComponent<UnitEditUnitDataHolderScript>();

			infoScript.SetupText(unitDataHolderScript, sharedSystemFont, textWriter);
		}
	}

	public static void InstantiateUnit(Transform unitRootTransform, bool layoutRight) {
		UnityEngine.Object resource = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditUnitPrefab");

		// Eight panels; the drag check's upper limit and the arrow script's hard-coded 7 both
		// match this count.
		for (int i = 0; i < 8; ++i) {
			instantiateUnit("Unit " + i, i, resource, unitRootTransform, layoutRight);
		}
	}

	private static void instantiateUnit(string objectName, int unitIndex, UnityEngine.Object resource, Transform unitRootTransform, bool layoutRight) {
		GameObject game = UnityEngine.Object.Instantiate(resource) as GameObject;
		game.name = objectName;
		game.transform.parent = unitRootTransform;
		game.transform.position = unitRootTransform.position;
		game.transform.rotation = unitRootTransform.rotation;
		
		UnitEditUnitDragMoveScript unitDragMove = game.GetComponent<UnitEditUnitDragMoveScript>();
		GameObject buttonGameObject = unitDragMove.ButtonGameObject;
		// Setup offsets the panel by its index, and only panels with index below UnitDisplayNum
		// start visible.
		unitDragMove.Setup(unitIndex, layoutRight, game.transform, unitIndex < UnitEditCommonDefine.UnitDisplayInfo.UnitDisplayNum);
		
		// ボタンの初期化.
		UIButton buttonRequestButton = buttonGameObject.GetComponent<UIButton>();
		// Each panel's button calls MoveRequest on the root's drag check script when the pointer
		// is released off it, so the root must carry that component.
		buttonRequestButton.scriptWithMethodToInvoke = unitRootTransform.GetComponent<UnitEditUnitDragCheckScript>();
		buttonRequestButton.methodToInvoke = "MoveRequest";
		buttonRequestButton.whenToInvoke = POINTER_INFO.INPUT_EVENT.RELEASE_OFF;
	}

	public static void ClearUnitLayout(Transform unitRootTransform) {
		// 全てクリアにして大元の枠のみ表示する
		int unitCount = unitRootTransform.childCount;
		// Iterates by child count but finds panels by name, so every index below the count needs a
		// matching "Unit " child.
		for (int i = 0; i < unitCount; ++i) {
			Transform unitTransform = unitRootTransform.FindChild("Unit " + i);
			clearUnitLayout(unitTransform);
		}
	}

	/// <summary>
	/// ユニットを編成する
	/// </summary>
	public static void SetUnitLayout(Transform unitRootTransform, List<UnitEditUnitData> unitDataList, UnitEditFieldData fieldData, Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonFunc, Action<GameObject> setCardOptionAction) {
		// フィールドデータを持たせる
		UnitEditFieldDataHolderScript fieldDataHolderScript = unitRootTransform.GetComponent<UnitEditFieldDataHolderScript>();
		// Stored so that GetDroppedFormData can fall back to this field when a panel holds no unit
		// data.
		fieldDataHolderScript.Data = fieldData;

		int unitCount = unitRootTransform.childCount;
		for (int i = 0; i < unitCount; ++i) {
			// ユニットトランスフォームを取得
			Transform unitTransform = unitRootTransform.FindChild("Unit " + i);

			// 一度全てクリアにして大元の枠のみ表示する
			clearUnitLayout(unitTransform);

			// 編成したユニット情報を取得する
			if (fieldData != null) {
				// Takes the first unit in the list whose field id and unit index both match; with
				// no match, the panel stays cleared.
				UnitEditUnitData unitData = getUnitData(i, fieldData.GetFieldId(), unitDataList);
				// Order matters: clear sets every slot to None and destroys its cards, disable
				// turns the slots of a used unit to Disable, and setUnitLayout then enables the
				// commander's slots.
				if (unitData != null) {
					// 大元の編成した枠を見えるようにする
					disableUnitLayout(unitTransform);

					// ユニットをUnitに反映する
					setUnitLayout(unitTransform, unitData, instantiateCardButtonFunc, setCardOptionAction);
				}
			}
		}
	}

	private static UnitEditUnitData getUnitData(int unitIndex, int fieldId, List<UnitEditUnitData> unitDataList) {
		return unitDataList.Find(delegate(UnitEditUnitData u) {
			return u.GetFieldId() == fieldId && u.GetUnitIndex() == unitIndex;
		});
	}

	/// <summary>
	/// ユニット情報に従ってレイアウトする
	/// </summary>
	private static void setUnitLayout(Transform unitTransform, UnitEditUnitData unitData, Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonFunc, Action<GameObject> setCardOptionAction) {
		// ユニットにユニットのフィールドデータ(ID)を持たせる
		UnitEditUnitDataHolderScript unitDataHolderScript = unitTransform.gameObject.GetComponent<UnitEditUnitDataHolderScript>();
		unitDataHolderScript.Data = unitData;

		UnitEditUnitsScript unitsScript = unitTransform.GetComponent<UnitEditUnitsScript>();

		UnitEditCommanderData commanderData = unitData.GetCommanderData();
		if (commanderData != null) {
			// Each layout value indexes into the size S slots, which are switched to the Enable
			// pattern.
			int[] layouts = commanderData.GetLayouts();
			foreach (int index in layouts) {
				// リーダーシーツを入れる
				GameObject layout = unitsScript.MonsterSizeSLayoutsArray[index];
				setGlid(layout, LayoutType.Enable);

				if (UnitEditApplicationScript.TutorialInfo.Mode == (int)UnitEditCommonDefine.TutorialMode.Indication) {
					UnitEditApplicationScript.AddTutorialArrow(layout, UnitEditCommonDefine.ArrowLayer.MonsterUnit);
				}
			}
		}
		// Slot i receives the monster whose position mask is S table entry i; empty masks leave
		// the slot without a card.
		for (int i = 0; i < r_MonsterSizeSPositionMaskTable.Length; ++i) {
			UnitEditMonsterData monsterData = unitData.GetMonsterData(r_MonsterSizeSPositionMaskTable[i]);
			if (monsterData != null) {
				// モンスターカードを入れる
				GameObject cardPrefab = instantiateCardButtonFunc(UnitEditApplicationScript.MonsterCardPrefab, new UnitEditCommonDefine.CardData(monsterData));
				if(setCardOptionAction != null) {
					setCardOptionAction(cardPrefab);
				}
				GameObject layout = unitsScript.MonsterSizeSLayoutsArray[i];
				Transform layoutTransform = layout.transform; 
				cardPrefab.transform.parent = layoutTransform;
				// A z of -2 places the card slightly in front of its slot; scale resets to one
				// under the slot.
				cardPrefab.transform.localPosition = new Vector3(0.0f, 0.0f, -2.0f);
				cardPrefab.transform.localScale = Vector3.one; 
			}
		}
		for (int i = 0; i < r_MonsterSizeLPositionMaskTable.Length; ++i) {
			UnitEditMonsterData monsterData = unitData.GetMonsterData(r_MonsterSizeLPositionMaskTable[i]);
			if (monsterData != null) {
				// モンスターカードを入れる
				GameObject cardPrefab = instantiateCardButtonFunc(UnitEditApplicationScript.MonsterCardPrefab, new UnitEditCommonDefine.CardData(monsterData));
				if(setCardOptionAction != null) {
					setCardOptionAction(cardPrefab);
				}
				// Size L monsters go into the L slots paired by index with the L mask table.
				GameObject layout = unitsScript.MonsterSizeLLayoutsArray[i];
				Transform layoutTransform = layout.transform; 
				cardPrefab.transform.parent = layoutTransform;
				cardPrefab.transform.localPosition = new Vector3(0.0f, 0.0f, -2.0f);
				cardPrefab.transform.localScale = Vector3.one; 
			}			
		}

		GameObject commanderLayout = unitsScript.CommanderLayout;
		UnitEditCommanderData cmdData = unitData.GetCommanderData();
		if (cmdData != null) {
			// リーダーカードを入れる
			GameObject commanderCard = instantiateCardButtonFunc(UnitEditApplicationScript.CommanderCardPrefab, new UnitEditCommonDefine.CardData(cmdData));
			if(setCardOptionAction != null) {
				setCardOptionAction(commanderCard);
			}
			Transform commanderTransform = commanderLayout.transform; 
			commanderCard.transform.parent = commanderTransform;
			commanderCard.transform.localPosition = new Vector3(0.0f, 0.0f, -2.0f);
			commanderCard.transform.localScale = Vector3.one; 
		}

		// チュートリアル:リーダーカード
		if (UnitEditApplicationScript.TutorialInfo.Mode == (int)UnitEditCommonDefine.TutorialMode.Indication) {
			UnitEditApplicationScript.AddTutorialArrow(commanderLayout, UnitEditCommonDefine.ArrowLayer.CommanderUnit);
		}
	}

	private static void clearUnitLayout(Transform unitTransform) {
		// ユニットデータを消す
		UnitEditUnitDataHolderScript unitDataHolderScript = unitTransform.gameObject.GetComponent<UnitEditUnitDataHolderScript>();
		// Clearing the holder's data makes GetDroppedFormData fall back to the field data for this
		// panel.
		unitDataHolderScript.Data = null;

		// ユニットデータピースを消す
		setUnitLayoutTyoe(unitTransform, LayoutType.None, true);
	}

	private static void disableUnitLayout(Transform unitTransform) {
		// ユニットデータピースの混入していない枠のみの電子を表示する
		setUnitLayoutTyoe(unitTransform, LayoutType.Disable, false);
	}

	/// <summary>
	/// Sets the pattern on every child of LayoutsTransform and, when asked, destroys the cards
	/// placed under each slot.
	/// </summary>
	private static void setUnitLayoutTyoe(Transform unitTransform, LayoutType layoutType, bool destroyChildren) {
		// ユニット編成専用スクリプトを取得
		UnitEditUnitsScript unitsScript = unitTransform.GetComponent<UnitEditUnitsScript>();

		Transform layoutsTransform = unitsScript.LayoutsTransform;
		// The layouts container is activated on every call, whichever pattern is applied.
		layoutsTransform.gameObject.SetActive(true);
		int layoutsCount = layoutsTransform.GetChildCount();
		for (int i = 0; i < layoutsCount; ++i) {
			Transform layoutTransform = layoutsTransform.GetChild(i);
			setGlid(layoutTransform.gameObject, layoutType);
			if (destroyChildren) {
				GameObjectUtility.DestroyGameObjectChildren(layoutTransform);
			}
		}
	}

	private static void setGlid(GameObject layoutGameObject, LayoutType layoutType) {
		PackedSprite layoutPackedSprite = layoutGameObject.GetComponent<PackedSprite>();
		SpriteUtility.SetPattern(layoutPackedSprite, (int)layoutType);
	}

	public static Vector3[] CalcDropTargetPosition(Transform unitRootTransform, int unitIndex) {
		GameObject unitGameObject = unitRootTransform.FindChild("Unit " + unitIndex).gameObject;
		UnitEditUnitDragMoveScript unitDragMove = unitGameObject.GetComponent<UnitEditUnitDragMoveScript>();
		GameObject buttonGameObject = unitDragMove.ButtonGameObject;
		UIButton buttonRequestButton = buttonGameObject.GetComponent<UIButton>();
		
		Vector3 pos = buttonGameObject.transform.position;
		// Uses half of the UIButton's width and height around the button's world position; element
		// 0 is the lower-left corner and element 1 the upper-right, both at the button's z.
		float halfWidth = buttonRequestButton.width * 0.5f;
		float halfHeight = buttonRequestButton.height * 0.5f;
		
		Vector3[] positionArray = new Vector3[] {
			new Vector3(pos.x - halfWidth, pos.y - halfHeight, pos.z),
			new Vector3(pos.x + halfWidth, pos.y + halfHeight, pos.z),
		};
		
		return positionArray;		
	}
	
	public static UnitEditCommonDefine.UnitFormData GetDroppedFormData(Transform unitRootTransform, int unitIndex, UnitEditCommonDefine.CardData cardData) {
		UnitEditCommonDefine.UnitFormData formData = new UnitEditCommonDefine.UnitFormData();
		
		GameObject unitGameObject = unitRootTransform.FindChild("Unit " + unitIndex).gameObject;
		UnitEditUnitDataHolderScript unitDataHolderScript = unitGameObject.GetComponent<UnitEditUnitDataHolderScript>();
		if(unitDataHolderScript.Data != null) {
			formData.fieldId = unitDataHolderScript.Data.GetFieldId();
			formData.unitIndex = unitDataHolderScript.Data.GetUnitIndex();
		}
		else {
			// ユニットにデータがない場合はフィールドデータを取得し設定
			UnitEditFieldDataHolderScript fieldDataHolderScript = unitRootTransform.GetComponent<UnitEditFieldDataHolderScript>();
			// With neither unit data nor field data, there is no form to fill and null is
			// returned.
			if (fieldDataHolderScript.Data == null) {
				return null;
			}
			formData.fieldId = fieldDataHolderScript.Data.GetFieldId();
			formData.unitIndex = unitIndex;
		}
		if (cardData.MonsterData != null) {
			formData.isMonster = true;
		}
		else {
			formData.isMonster = false;
		}
		
		return formData;
	}

	public static UnitEditCommonDefine.UnitFormData GetDroppedFormData(Vector3 cardPosition, Vector3[] screenPositionArray, Transform unitRootTransform, int unitIndex, UnitEditCommonDefine.CardData cardData) {
		// 座標量からDropした場所を判定作業
		Transform unitTransform = unitRootTransform.FindChild("Unit " + unitIndex);
		GameObject unitGameObject = unitTransform.gameObject;	// カードを配置するGameObject
		UnitEditUnitsScript unitsScript = unitGameObject.GetComponent<UnitEditUnitsScript>();
		Transform layoutsTransform = unitsScript.LayoutsTransform;

		//** 挿入ポイント特定
		float tapedSpaceWidthRate = (cardPosition.x - screenPositionArray[0].x) / (screenPositionArray[1].x - screenPositionArray[0].x);
		float tapedSpaceHeightRate = (cardPosition.y - screenPositionArray[0].y) / (screenPositionArray[1].y - screenPositionArray[0].y);
		int tapedSpaceWidthIndex = (int)(3 * tapedSpaceWidthRate);
		int tapedSpaceHeightIndex = (int)(3 * tapedSpaceHeightRate);

		// Flipped so that the left and bottom thirds map to index 2; for example, x rates 0.1, 0.5
		// and 0.9 give 2, 1 and 0. Values outside the button are truncated toward zero and then
		// clamped to 0..2.
		tapedSpaceWidthIndex = Mathf.Clamp(2 - tapedSpaceWidthIndex, 0, 2);
		tapedSpaceHeightIndex = Mathf.Clamp(2 - tapedSpaceHeightIndex, 0, 2);

		// Cell names join the two indexes, such as "Layout 21"; a missing cell yields null.
		Transform tapedSquareSpace = layoutsTransform.FindChild("Layout " + tapedSpaceWidthIndex + tapedSpaceHeightIndex);
		if (tapedSquareSpace != null) {
			//** UnitFormDataの作成
			UnitEditCommonDefine.UnitFormData formData = new UnitEditCommonDefine.UnitFormData();
			UnitEditUnitDataHolderScript unitDataHolderScript = unitGameObject.GetComponent<UnitEditUnitDataHolderScript>();
			if(unitDataHolderScript.Data != null) {
				formData.fieldId = unitDataHolderScript.Data.GetFieldId();
				formData.unitIndex = unitDataHolderScript.Data.GetUnitIndex();
			}
			else {
				UnitEditFieldDataHolderScript fieldDataHolderScript = unitRootTransform.GetComponent<UnitEditFieldDataHolderScript>();
				if(fieldDataHolderScript.Data != null) {
					formData.fieldId = fieldDataHolderScript.Data.GetFieldId();
					formData.unitIndex = unitIndex;
				}
				else {
					return null;
				}
			}
			
			if (cardData.MonsterData != null) {
				// Keeps monsters to width indexes 0 and 1, so drops in the third column return
				// null for monster cards.
				if (tapedSpaceHeightIndex < r_SquareIndexTable.GetLength(0) && tapedSpaceWidthIndex < r_SquareIndexTable.GetLength(1)) {
					formData.isMonster = true;
					formData.position = (int)r_SquareIndexTable[tapedSpaceHeightIndex, tapedSpaceWidthIndex];

					//** モンスター、sizeLチェック
					if (cardData.MonsterData.IsSizeL()) {
						formData.cardDataArray = new UnitEditCommonDefine.CardData[2];
						formData.cardDataArray[0] = getCardData(tapedSquareSpace, true);
						// XOR with 1 pairs columns 0 and 1, which gives the other half of a size L
						// slot.
						int anotherSquareSpaceWidthIndex = tapedSpaceWidthIndex ^ 1;
						formData.cardDataArray[1] = getCardData(layoutsTransform.FindChild("Layout " + anotherSquareSpaceWidthIndex + tapedSpaceHeightIndex), true);

						// 空の場合もあるのでL枠から取得を試みる
						if (formData.cardDataArray[0] == null && formData.cardDataArray[1] == null) {
							formData.cardDataArray[0] = getCardData(layoutsTransform.FindChild("Layout L" + tapedSpaceHeightIndex), true);
						}
					}
					else {
						formData.cardDataArray = new UnitEditCommonDefine.CardData[1];
						formData.cardDataArray[0] = getCardData(tapedSquareSpace, true);

						// 空の場合もあるのでL枠から取得を試みる
						if (formData.cardDataArray[0] == null) {
							formData.cardDataArray[0] = getCardData(layoutsTransform.FindChild("Layout L" + tapedSpaceHeightIndex), true);
						}
					}

					return formData;
				}
			}
			else {
				// リーダーカードは限られた場所のみドロップ出来る
				if (tapedSpaceHeightIndex == 1 && tapedSpaceWidthIndex == 2) {
					formData.isMonster = false;
					formData.cardDataArray = new UnitEditCommonDefine.CardData[1];
					formData.cardDataArray[0] = getCardData(tapedSquareSpace, false);

					return formData;
				}
			}
		}

		return null;
	}

	private static UnitEditCommonDefine.CardData getCardData(Transform layoutTransform, bool monster) {
		int childCount = layoutTransform.GetChildCount();
		// Only a slot with exactly one child yields card data; empty or crowded slots give null.
		if (childCount == 1) {
			if (monster) {
				return UnitEditCommonDefine.CardData.CreateMonster(layoutTransform.GetChild(0).gameObject);
			}
			else {
				return UnitEditCommonDefine.CardData.CreateCommander(layoutTransform.GetChild(0).gameObject);
			}
		}
		else {
			// レイアウトに入ってるGameObjectが無い場合はnullを返す
			return null;
		}
	}
}
