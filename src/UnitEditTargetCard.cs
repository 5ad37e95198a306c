/*
 * Static helpers that fill display slots with monster cards. Each slot transform is emptied first,
 * then a card is built through the caller's instantiate delegate from the monster combined with
 * the unit list, optionally adjusted by the option delegate, and parented at the slot's position
 * and rotation. SetBaseCard fills one slot, SetAddCards fills an array of slots from a list, and
 * SetCardPlateSize switches a plate sprite's pattern.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnitEditTargetCard
{
	// 指定Card背景表示
	public static void SetBaseCard(SIM_Monster monster, Transform transform, Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonDelegate, Action<GameObject> setCardOptionDelegate, List<SIM_MonsterUnit> unitlist)
	{
		GameObjectUtility.DestroyGameObjectChildren(transform);
		
		if (monster != null)
		{
			UnitEditMonsterData monsterData = new UnitEditMonsterData(monster, unitlist);
			GameObject card = instantiateCardButtonDelegate(UnitEditApplicationScript.MonsterCardPrefab, new UnitEditCommonDefine.CardData(monsterData));

			if (setCardOptionDelegate != null)
			{
				setCardOptionDelegate(card);
			}

			card.transform.parent = transform;
			card.transform.position = transform.position;
			card.transform.rotation = transform.rotation;
			// After parenting, the card is shifted -2 along the slot's local z axis.
			card.transform.Translate(0, 0, -2);
		}
	}

	// 指定Cardレベルアップ素材テーブルに素材Card背景表示(ルートで空のGameObjectのCard背景表示エリアにも対応)
	public static void SetAddCards(List<SIM_Monster> monsterList, Transform[] transformArray, Func<GameObject, UnitEditCommonDefine.CardData, GameObject> instantiateCardButtonDelegate, Action<GameObject> setCardOptionDelegate, List<SIM_MonsterUnit> unitlist)
	{
		// All slots are cleared before any is filled, so slots past the list's end or holding a
		// null monster end up empty.
		for (int i = 0; i < transformArray.Length; ++i)
		{
			GameObjectUtility.DestroyGameObjectChildren(transformArray[i]);
		}

		for (int i = 0; i < transformArray.Length; ++i)
		{
			if (i < monsterList.Count)
			{
				SIM_Monster monster = monsterList[i];
				if (monster != null)
				{
					UnitEditMonsterData monsterData = new UnitEditMonsterData(monster, unitlist);
					GameObject card = instantiateCardButtonDelegate(UnitEditApplicationScript.MonsterCardPrefab, new UnitEditCommonDefine.CardData(monsterData));

					if (setCardOptionDelegate != null)
					{
						setCardOptionDelegate(card);
					}

					card.transform.parent = transformArray[i];
					card.transform.position = transformArray[i].position;
					card.transform.rotation = transformArray[i].rotation;
					card.transform.Translate(0, 0, -2);
				}
			}
		}
	}

	public static void SetCardPlateSize(PackedSprite sprite, bool sizeL)
	{
		// sizeL selects pattern 1 and otherwise pattern 0.
		int pattern = sizeL ? 1 : 0;
		SpriteUtility.SetPattern(sprite, pattern);
	}
}
