/*
 * Holds the data passed along with a drag and drop in unit editing. UserData bundles the dropped
 * UI object with the card it stands for and the unit-form slot data. CardData wraps either a
 * monster record or a commander record. It is built from a GameObject by checking for the monster
 * holder component first and then the commander one. Its getters fall back in that same order.
 */
using UnityEngine;

namespace UnitEditCommonDefine
{
	public class UnitFormData
	{
		public int fieldId;
		public int unitIndex;
		public int position;
		public bool isMonster;
		public CardData[] cardDataArray;
		public UnitEditUniqId baseMonsterUniqId;
		public UnitEditUniqId[] addMonsterUniqIdArray;
		public bool isBase;
		public NetworkType networkType;
		public int page;
		//ドロップチェックするか（配布などでドロップチェックしたくない場合に設定する）初期はする
		public bool dropCheck = true;
	}

	public class UserData
	{
		public IUIObject droppedObject;
		public CardData cardData;
		public UnitFormData unitFormData;
	}

	/// <summary>
	/// Each constructor sets only one of the two properties and leaves the other null, so the
	/// getters test MonsterData first.
	/// </summary>
	public class CardData
	{
		public UnitEditMonsterData MonsterData { get; private set; }
		public UnitEditCommanderData CommanderData { get; private set; }

		public CardData(UnitEditMonsterData monsterData)
		{
			MonsterData = monsterData;
		}

		public CardData(UnitEditCommanderData commanderData)
		{
			CommanderData = commanderData;
		}

		/// <summary>
		/// Returns null when the object carries neither holder component, so callers must check the
		/// result.
		/// </summary>
		public static CardData Create(GameObject gameObject)
		{
			CardData cardData = CreateMonster(gameObject);
			if (cardData == null)
			{
				cardData = CreateCommander(gameObject);
			}
			return cardData;
		}

		public static CardData CreateMonster(GameObject gameObject)
		{
			UnitEditMonsterDataHolderScript unitEditMonsterDataHolder = gameObject.GetComponent<UnitEditMonsterDataHolderScript>();
			if (unitEditMonsterDataHolder != null)
			{
				return new CardData(unitEditMonsterDataHolder.Data);
			}
			return null;
		}

		public static CardData CreateCommander(GameObject gameObject)
		{
			UnitEditCommanderDataHolderScript unitEditCommanderDataHolder = gameObject.GetComponent<UnitEditCommanderDataHolderScript>();
			if (unitEditCommanderDataHolder != null)
			{
				return new CardData(unitEditCommanderDataHolder.Data);
			}
			return null;
		}


		public int GetCardIndex()
		{
			if (MonsterData != null)
			{
				return MonsterData.GetCardIndex();
			}
			if (CommanderData != null)
			{
				return CommanderData.GetCardIndex();
			}
			//指揮官未設定の場合はここに来る
			return 1;
		}

		public UnitEditUniqId GetUniqId()
		{
			if (MonsterData != null)
			{
				return MonsterData.GetUniqId();
			}
			if (CommanderData != null)
			{
				// The commander id is passed through the UnitEditUniqId constructor, while the
				// monster data already returns a UnitEditUniqId.
				return new UnitEditUniqId(CommanderData.GetUniqId());
			}
			//指揮官未設定の場合はここに来る
			return new UnitEditUniqId(1L);
		}
	}
}
