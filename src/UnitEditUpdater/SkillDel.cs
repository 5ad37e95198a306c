/*
 * Sends two simple requests: deleting one skill from a monster, and saving three pairs of sort key
 * and sort order. Each constructor stores its arguments, wraps the caller's callbacks, which take
 * no arguments, and then calls setup(). Only the skill deletion also adds a local database update
 * when it succeeds.
 */
using System;
using System.Collections.Generic;
using LitJson;
using defin = UnitEditCommonDefine;
using sim = SimUnitEditUpdater;
using sim2 = SimUnitEditSkillUpdater;

namespace UnitEditUpdater
{
	public class SkillDelExec : Base
	{
		private long m_BaseMonsterUniqId = -1;
		private int m_SkillId = -1;
    
		/// <summary>
		/// Unlike the awakening requests, this takes the monster's id as a raw long, so the caller
		/// chooses which identifier to send.
		/// </summary>
		public SkillDelExec(
			ServerWebRequest.ErrorDelegate errorDelegate,
			System.Action									successAction,
			System.Action									failureAction,
			long baseMonsterUniqId,
			int skillId
		) : base("SkillDelExec", "skill_del_exec", errorDelegate)
		{
			m_BaseMonsterUniqId = baseMonsterUniqId;
			m_SkillId = skillId;

			SuccessAction += (Dictionary<string, System.Object> dict) => { if (successAction != null) successAction(); };
			FailureAction += (Dictionary<string, System.Object> dict) => { if (failureAction != null) failureAction(); };

			// This is added after the caller's wrapper, so the caller's callback is subscribed
			// first.
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_SkillDeleteExec;
			
			setup();
		}

		protected override ServerWebRequest requestDelegate(
			ServerWebRequest.ResponseDelegate responseDelegate,
			ServerWebRequest.ErrorDelegate errorDelegate
		){
			return sim2.SkillDelExec.CallDelegate(true, responseDelegate, errorDelegate, m_BaseMonsterUniqId, m_SkillId);
		}
	}


	/// <summary>
	/// Stores three pairs of sort key and sort order and sends them to the server in slots 1, 2 and
	/// 3. No local data is changed on success.
	/// </summary>
	public class SortKeySet : Base
	{
		/// <summary>
		/// The default of -1 is always replaced in the constructor, because each of the six values
		/// is a required parameter.
		/// </summary>
		private int m_SortKey1 = -1;
		private int m_SortOrder1 = -1;
		private int m_SortKey2 = -1;
		private int m_SortOrder2 = -1;
		private int m_SortKey3 = -1;
		private int m_SortOrder3 = -1;
    
		public SortKeySet(
			ServerWebRequest.ErrorDelegate errorDelegate,
			System.Action									successAction,
			System.Action									failureAction,
			int sortKey1,
			int sortOrder1,
			int sortKey2,
			int sortOrder2,
			int sortKey3,
			int sortOrder3
		) : base("SortKeySet", "sort_key_set", errorDelegate)
		{
			m_SortKey1 = sortKey1;
			m_SortOrder1 = sortOrder1;
			m_SortKey2 = sortKey2;
			m_SortOrder2 = sortOrder2;
			m_SortKey3 = sortKey3;
			m_SortOrder3 = sortOrder3;

			SuccessAction += (Dictionary<string, System.Object> dict) => { if (successAction != null) successAction(); };
			FailureAction += (Dictionary<string, System.Object> dict) => { if (failureAction != null) failureAction(); };

			setup();
		}

		protected override ServerWebRequest requestDelegate(
			ServerWebRequest.ResponseDelegate responseDelegate,
			ServerWebRequest.ErrorDelegate errorDelegate
		){
			// The arguments alternate key and order for each slot. Swapping any two of them
			// changes which setting the server receives.
			return sim2.SortKeySet.CallDelegate(true, responseDelegate, errorDelegate, m_SortKey1, m_SortOrder1, m_SortKey2, m_SortOrder2, m_SortKey3, m_SortOrder3);
		}
	}
}
