namespace UnitEditCommonDefine
{
	public class CommonDefine
	{
		/// <summary>
		/// MLTable text ids of the unit edit messages.
		/// </summary>
		public enum MessageKey
		{
			/// <summary>
			/// Members are in ordinal name order and numbered from 0, so inserting one renumbers
			/// every later key.
			/// </summary>
			AutoPartyConfirm,
			CombError01,
			CombError02,
			CombPlanation01,
			CombPlanation02,
			CombPlanation03,
			CombPlanation04,
			CpButton,
			Duel_EntryConfirm,
			ExtraCp,
			MoveSkillCP,
			MoveSkillDP,
			MoveSkillFail,
			MoveSkillRetry,
			MoveSkillSuccess,
			MsgCombMaxIncrease,
			MsgCombMaxOver,
			MsgCombMaxVariation,
			Msg_ForgetSkillDecision,
			Msg_UnitFromgeConfirm,
			Replace,
			SameMarkCombError,
			Tutorial_Sim_01,
			Tutorial_Sim_02,
			Tutorial_Sim_03,
			Tutorial_Sim_04,
			UnitAdvanceGreatSuccess,
			UnitAdvanceGreatSuccessLevelUp,
			UnitAdvanceSkillUp,
			UnitAdvanceSuccess,
			UnitAlterCancel,
			UnitAlterDecision,
			UnitDelete,
			UnitEvo,
			UnitEvoExpUp,
			UnitEvoMax,
			UnitEvoSkillMax,
			UnitLaboConfirm,
			Upgrade_ConfirmCP,
			Upgrade_ConfirmDP,
			/// <summary>
			/// message_one comes last because lowercase sorts after uppercase in ordinal order.
			/// </summary>
			message_one,
		};
	}
}
