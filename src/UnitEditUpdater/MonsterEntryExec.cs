/*
 * Sends a request that enters a unit in a field. The request carries a field id, a unit index and
 * a regulation id, goes through the sim wrapper and not sim2, and adds no database update handler.
 */
using System;
using System.Collections.Generic;
using defin = UnitEditCommonDefine;
using sim = SimUnitEditUpdater;
using sim2 = SimUnitEditSkillUpdater;

namespace UnitEditUpdater
{
	public class MonsterEntryExec : Base
	{
		private int m_FieldId = -1;
		private int m_UnitIndex = -1;
		private int m_RagulationId;

		public MonsterEntryExec(
			ServerWebRequest.ErrorDelegate errorDelegate,
			System.Action									successAction,
			System.Action									failureAction,
			int fieldId,
			int unitIndex,
			int regulationId
		) : base("MonsterEntryExec", "monster_entry_exec", errorDelegate)
		{
			m_FieldId = fieldId;
			m_UnitIndex = unitIndex;
			m_RagulationId = regulationId;

			// Both callbacks take no arguments, so the response dictionary is dropped and the
			// caller learns only whether the call succeeded or failed.
			SuccessAction += (Dictionary<string, System.Object> dict) => { if (successAction != null) successAction(); };
			FailureAction += (Dictionary<string, System.Object> dict) => { if (failureAction != null) failureAction(); };

			setup();
		}

		protected override ServerWebRequest requestDelegate(
			ServerWebRequest.ResponseDelegate responseDelegate,
			ServerWebRequest.ErrorDelegate errorDelegate
		){
			// The regulation id is stored in m_RagulationId and sent as the last argument, after
			// the field id and the unit index.
			return sim.MonsterEntryExec.CallDelegate(true, responseDelegate, errorDelegate, m_FieldId, m_UnitIndex, m_RagulationId);
		}
	}
}
