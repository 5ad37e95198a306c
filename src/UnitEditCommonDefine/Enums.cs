/*
 * Shared enums for unit editing: layouts, card and unit states, sort keys and order, sortie
 * errors, network requests, message kinds, tutorial steps and arrow layers. Every value is
 * implicit, so each number follows declaration order and inserting a member renumbers all the ones
 * after it.
 */
using System;
using UnityEngine;

namespace UnitEditCommonDefine
{
	public enum UnitLayout
	{
		CardsFile,
		CardsFile_Units,
		Units_Units,
		SkillUp,
		SkillLearn,
		MonsterAwake,
	};

	public enum LayoutType
	{
		Edit,
		Skill,
		Awake,
		None,
	};

	/// <summary>
	/// Values run 0 to 5 row by row, so index / 3 gives the row and index % 3 the column;
	/// BackCenter 4 gives row 1, column 1.
	/// </summary>
	public enum SquareIndex
	{
		FrontLeft,
		FrontCenter,
		FrontRight,
		BackLeft,
		BackCenter,
		BackRight,
	};

	public enum CardType
	{
		Commander,
		Monster,
	}

	public enum CommanderState
	{
		Wait,
		Unit,
		BattleSortie,
		BattleReturn,
		BattleReinforcement,
	};

	/// <summary>
	/// Shares names with CommanderState but not values: BattleReinforcement is 4 there and 5 here,
	/// so map between them by name.
	/// </summary>
	public enum MonsterState
	{
		Wait,
		Unit,
		BattleSortie,
		BattleReturn,
		Auction,
		BattleReinforcement,
		Create,
		Weapon,
	};

	public enum SortKey
	{
		None,
		Rarity,
		Race,
		Cost,
		Level,
		Attack,
		Defense,
		Intelli,
		Agility,
		Siege,
		Range,
		HeadCount,
		Stamina,
		Edition,
	};

	public enum SortOrder
	{
		Upper,
		Lower,
	};

	/// <summary>
	/// None is 0, so a default SortieError reads as None.
	/// </summary>
	public enum SortieError
	{
		None,
		Commander0,
		Formation,
		CostOver,
		Monster0,
		MonsterCreate,
		MonsterHeadCount0,
		StateBattleSortie,
		StateBattleReturn,
		StateReinforcement,
	};

	public enum NetworkType
	{
		Unit,
		SkillUp,
		SkillLearn,
		MonsterAwake,
		SkillUp_Present,
		MonsterAwake_Present,
	};

	public enum MessageType
	{
		Remove,
		Replace,

		SkillUpCP,
		SkillUpDP,
		SkillLearnCP,
		SkillLearnDP,
		MonsterAwake,
		Create,
		CreateCancel,
		Delete,
		StatusUp,
		StatusReset,

		UnitAutoSet,

		SkillDelete,
		SkillUpSccess,
		SkillUpSccessLvUp,
		SkillUpGreatSuccess,
		SkillUpGreatSuccessLvUp,
		SkillLearnSuccess,
		SkillLearnFailure,

		MonsterAwakeExpUp,
		MonsterAwakeSkillLvMaxUp,
		MonsterAwakeLvMax,

		Tutorial1,
		Tutorial2,
		Tutorial3,
		Tutorial4,

		DuelEntry,

		SysnthTutorial1,
		SysnthTutorial2,
		SysnthTutorial3,
		SysnthTutorial4,

		SysnthTutorialError1,
		SysnthTutorialError2,

		MonsterAwakeErrorOver,
		MonsterAwakeErrorIncrease,
		MonsterAwakeErrorVariation,

		SkillLearnCPRetry,

		MonsterAwakeOnlyMarkOne,
	};

	public enum TutorialValue
	{
		UnitCommanderSet,
		UnitMonsterSet,
		UnitEnd,

		SynthBaseSet,
		SynthAddSet,
		SynthExec,
		SynthEffect,
		SynthEnd,
		SynthFinished,
	};

	public enum ArrowLayer
	{
		None,

		CommanderCard,
		CommanderUnit,
		MonsterCard,
		MonsterUnit,
		SynthesisCard,
		SynthesisBase,
		SynthesisAdd,
		SynthesisExec,
	};
}
