/*
 * Builds four server requests for monster awakening. Each class is a subclass of Base that takes
 * the identifiers of a base monster and of added monsters, copies them into plain long arrays, and
 * attaches callbacks before calling setup(). The Exec and List pairs send each added monster's
 * u_id, and the Present pairs send its present_id instead. When Base asks for the request,
 * requestDelegate forwards the stored fields to the matching sim2 call. Each class also adds an
 * UnitEditApplicationScript.UpdateDataBase_* handler, so a successful response both reaches the
 * caller and updates local data.
 */
using System;
using System.Collections.Generic;
using LitJson;
using defin = UnitEditCommonDefine;
using sim = SimUnitEditUpdater;
using sim2 = SimUnitEditSkillUpdater;

namespace UnitEditUpdater
{
	/// <summary>
	/// Sends the base monster and the monsters added to it in one awakening request. Only the u_id
	/// of each identifier is kept.
	/// </summary>
	public class MonsterAwakeExec : Base
	{
		private long m_BaseMonsterUniqId = -1;
		/// <summary>
		/// Holds one u_id for each element of the constructor's array, in the same order, so the
		/// request lists the added monsters in the order the caller gave them.
		/// </summary>
		private long[] m_AddMonsterUniqIdArray;

		public MonsterAwakeExec(
			ServerWebRequest.ErrorDelegate errorDelegate,
			System.Action<Dictionary<string, System.Object>>	successAction,
			System.Action											failureAction,
			defin.UnitEditUniqId baseMonsterUniqId,
			defin.UnitEditUniqId[] addMonsterUniqIdArray
		) : base("MonsterAwakeExec", "monster_awake_exec", errorDelegate)
		{
			m_BaseMonsterUniqId = baseMonsterUniqId.u_id;
			// The array must not be null, because .Length is read without a check. An empty array
			// gives an empty long array, which is still sent.
			m_AddMonsterUniqIdArray = new long[addMonsterUniqIdArray.Length];
            for (int i = 0; i < addMonsterUniqIdArray.Length; ++i) {
				m_AddMonsterUniqIdArray[i] = addMonsterUniqIdArray[i].u_id;
            }

			// The wrappers take away the need for callers to pass non-null callbacks. The failure
			// wrapper drops the response dictionary because the caller's Action takes no
			// arguments.
			SuccessAction += (Dictionary<string, System.Object> dict) => { if (successAction != null) successAction(dict); };
			FailureAction += (Dictionary<string, System.Object> dict) => { if (failureAction != null) failureAction(); };

			// This is added after the caller's wrapper. If SuccessAction runs as a normal
			// multicast delegate, the caller's callback runs before the database update.
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_MonsterAwakeExec;

			// setup() is called last, so whatever it starts already sees the stored ids and every
			// handler attached above.
			setup();
		}

		protected override ServerWebRequest requestDelegate(
			ServerWebRequest.ResponseDelegate responseDelegate,
			ServerWebRequest.ErrorDelegate errorDelegate
		){
			return sim2.MonsterAwakeExec.CallDelegate(true, responseDelegate, errorDelegate, m_BaseMonsterUniqId, m_AddMonsterUniqIdArray);
        }
	}

	/// <summary>
	/// Works like MonsterAwakeExec, with two differences: it also sends a page number, and it
	/// identifies the added monsters by present_id rather than u_id.
	/// </summary>
	public class MonsterAwakePresentExec : Base
	{
		private long m_BaseMonsterUniqId = -1;
		private int m_Page;
		private long[] m_AddMonsterUniqIdArray;

		public MonsterAwakePresentExec(
			ServerWebRequest.ErrorDelegate errorDelegate,
			System.Action<Dictionary<string, System.Object>>	successAction,
			System.Action											failureAction,
			defin.UnitEditUniqId baseMonsterUniqId,
			int page,
			defin.UnitEditUniqId[] addMonsterUniqIdArray
		) : base("MonsterAwakePresentExec", "monster_awake_present_exec", errorDelegate)
		{
			m_BaseMonsterUniqId = baseMonsterUniqId.u_id;
            m_Page = page;
			m_AddMonsterUniqIdArray = new long[addMonsterUniqIdArray.Length];
            for (int i = 0; i < addMonsterUniqIdArray.Length; ++i) {
				// Here present_id is read and u_id is ignored. A caller that fills only u_id would
				// send whatever present_id holds.
				m_AddMonsterUniqIdArray[i] = addMonsterUniqIdArray[i].present_id;
            }

			SuccessAction += (Dictionary<string, System.Object> dict) => { if (successAction != null) successAction(dict); };
			FailureAction += (Dictionary<string, System.Object> dict) => { if (failureAction != null) failureAction(); };

			SuccessAction += UnitEditApplicationScript.UpdateDataBase_MonsterAwakePresentExec;

			setup();
		}

		protected override ServerWebRequest requestDelegate(
			ServerWebRequest.ResponseDelegate responseDelegate,
			ServerWebRequest.ErrorDelegate errorDelegate
		){
			// The page goes before the id array here. In MonsterAwakePresentList it goes after, so
			// keep the order of each sim2 call when editing.
			return sim2.MonsterAwakePresentExec.CallDelegate(true, responseDelegate, errorDelegate, m_BaseMonsterUniqId, m_Page, m_AddMonsterUniqIdArray);
        }
	}

	/// <summary>
	/// Takes its ids from userData.unitFormData instead of from separate arguments. It hands the
	/// same userData back to both callbacks.
	/// </summary>
	public class MonsterAwakeList : Base
	{
		private long m_MonsterUniqId = -1;
		private long[] m_AddMonsterUniqIdArray;

		public MonsterAwakeList(
			ServerWebRequest.ErrorDelegate errorDelegate,
			System.Action<defin.UserData>	successAction,
			System.Action<defin.UserData>	failureAction,
			defin.UserData userData
		) : base("MonsterAwakeList", "monster_awake_list", errorDelegate)
		{
			defin.UnitFormData unitFormData = userData.unitFormData;
			m_MonsterUniqId = unitFormData.baseMonsterUniqId.u_id;
			// If the form has no added monsters, the field stays null and null is passed to sim2.
			// An empty form array gives an empty long array instead.
			if ( unitFormData.addMonsterUniqIdArray != null ) {
				m_AddMonsterUniqIdArray = new long[unitFormData.addMonsterUniqIdArray.Length];
				for (int i = 0; i < unitFormData.addMonsterUniqIdArray.Length; ++i) {
					m_AddMonsterUniqIdArray[i] = unitFormData.addMonsterUniqIdArray[i].u_id;
				}
			}

			// The lambdas capture userData, so callers get the object they passed in rather than
			// the server's dictionary, and the response dictionary goes only to the database
			// handler.
			SuccessAction += (Dictionary<string, System.Object> dict) => { if (successAction != null) successAction(userData); };
			FailureAction += (Dictionary<string, System.Object> dict) => { if (failureAction != null) failureAction(userData); };

			SuccessAction += UnitEditApplicationScript.UpdateDataBase_MonsterAwakeList;

			setup();
		}

		protected override ServerWebRequest requestDelegate(
			ServerWebRequest.ResponseDelegate responseDelegate,
			ServerWebRequest.ErrorDelegate errorDelegate
		){
			return sim2.MonsterAwakeList.CallDelegate(true, responseDelegate, errorDelegate, m_MonsterUniqId, m_AddMonsterUniqIdArray);
        }
	}

	/// <summary>
	/// This is the present_id form of MonsterAwakeList, with a page number added.
	/// </summary>
	public class MonsterAwakePresentList : Base
	{
		private long m_MonsterUniqId = -1;
		private long[] m_AddMonsterUniqIdArray;
		private int m_Page;

		public MonsterAwakePresentList(
			ServerWebRequest.ErrorDelegate errorDelegate,
			System.Action<defin.UserData>	successAction,
			System.Action<defin.UserData>	failureAction,
			defin.UserData userData,
			int page
		) : base("MonsterAwakePresentList", "monster_awake_present_list", errorDelegate)
		{
			defin.UnitFormData unitFormData = userData.unitFormData;
			m_MonsterUniqId = unitFormData.baseMonsterUniqId.u_id;
			// As in MonsterAwakeList, a null form array leaves the field null and does not throw.
			if ( unitFormData.addMonsterUniqIdArray != null ) {
				m_AddMonsterUniqIdArray = new long[unitFormData.addMonsterUniqIdArray.Length];
				for (int i = 0; i < unitFormData.addMonsterUniqIdArray.Length; ++i) {
					m_AddMonsterUniqIdArray[i] = unitFormData.addMonsterUniqIdArray[i].present_id;
				}
			}
			m_Page = page;

			SuccessAction += (Dictionary<string, System.Object> dict) => { if (successAction != null) successAction(userData); };
			FailureAction += (Dictionary<string, System.Object> dict) => { if (failureAction != null) failureAction(userData); };

			SuccessAction += UnitEditApplicationScript.UpdateDataBase_MonsterAwakePresentList;

			setup();
		}

		protected override ServerWebRequest requestDelegate(
			ServerWebRequest.ResponseDelegate responseDelegate,
			ServerWebRequest.ErrorDelegate errorDelegate
		){
			return sim2.MonsterAwakePresentList.CallDelegate(true, responseDelegate, errorDelegate, m_MonsterUniqId, m_AddMonsterUniqIdArray, m_Page);
        }
	}
}
