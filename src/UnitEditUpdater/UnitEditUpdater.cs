/*
 * Builds and sends unit-edit server calls: each derived class's constructor stores its request
 * parameters, wires success and failure callbacks, then calls setup. The Base constructor builds
 * an error delegate that first stops the indicator view and then calls the caller's handler. setup
 * picks one of two paths. In network mode it registers RequestDelegate, whose requests are built
 * by the subclass's requestDelegate override. Otherwise it registers ResponseDelegateForDebug,
 * which reads a local JSON resource and picks success or failure from its res_code. Fields and
 * actions are all assigned before setup, because the delegates it hands out read them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace UnitEditUpdater
{
	/// <summary>
	/// Shared plumbing for one server call. Derived classes set SuccessAction and FailureAction,
	/// store their parameters, implement requestDelegate and then call setup.
	/// </summary>
	public abstract class Base
	{
		/// <summary>
		/// name and resource come fixed from each derived class, e.g. "MonsterView" and
		/// "monster_view". Only resource is read later, as the JSON name for the debug path.
		/// </summary>
		public Base(string name, string resource, ServerWebRequest.ErrorDelegate errorDelegate)
		{
			m_Name = name;
			m_Resource = resource;
			// The indicator-stopping lambda is added first, and a multicast delegate runs its
			// targets in the order they were added. So the indicator is stopped before the
			// caller's errorDelegate runs. Combining with a null errorDelegate leaves just this
			// lambda.
			m_ErrorDelegate = (ServerConst.RESPONSE_TYPE type, bool isFatal) => {
				UnitEditApplicationScript.StopIndicatorView(true);
			};
			m_ErrorDelegate += errorDelegate;
		}
		
		// ディクショナリー取得時の処理
		protected Action< Dictionary<string, object> > SuccessAction { get; set; }
		/// <summary>
		/// Both actions take the response dictionary. In debug mode FailureAction runs when
		/// res_code is non-zero; in network mode both are handed to
		/// UnitEditNetwork.ResponseDelegate to choose between.
		/// </summary>
		protected Action< Dictionary<string, object> > FailureAction { get; set; }
		
		// セットアップ
		protected void setup()
		{
			// The mode is read when setup runs, so one object takes exactly one of the two paths.
			if(UnitEditApplicationScript.NetworkMode == true)
			{
				// RequestDelegate is passed rather than a built request, so the network layer
				// decides when the subclass's request is created.
				UnitEditNetwork.Initalize(RequestDelegate);
			}
			else
			{
				// No ServerWebRequest is made here, and m_ErrorDelegate is never invoked on this
				// path; only SuccessAction or FailureAction can fire.
				UnitEditApplicationScript.DeveloperStartCounter(ResponseDelegateForDebug);
			}
		}
		
		// 本番
		private ServerWebRequest RequestDelegate()
		{
			// Bridges to the subclass override, passing this object's ResponseDelegate and the
			// combined error delegate. Any request a subclass builds therefore reports back
			// through Base.
			return requestDelegate(ResponseDelegate, m_ErrorDelegate);
		}
		
		// 本番
		private CIResponse ResponseDelegate(ServerWebRequest request)
		{
			// Result handling for the network path is left to UnitEditNetwork, which is given the
			// current SuccessAction and FailureAction values.
			return UnitEditNetwork.ResponseDelegate(request, SuccessAction, FailureAction);
		}
		
		// デバッグ
		private void ResponseDelegateForDebug()
		{
			// For MonsterView this loads "monster_view". The dictionary must contain "res_code",
			// or the indexer throws KeyNotFoundException.
			Dictionary<string, object> dict = UnitEditApplicationScript.LoadJsonDict(m_Resource);
			// Convert.ToInt32 accepts any numeric or numeric-string value the JSON parser
			// produced. For example a boxed long 0 becomes 0.
			int res_code 	= Convert.ToInt32(dict["res_code"]);
			// Only exactly 0 counts as success. A res_code of 1 or -1 goes to FailureAction.
			if( res_code == 0)
			{
				// The null check lets a subclass leave an action unset. When set, every chained
				// target runs in the order it was added.
				if(SuccessAction != null)
				{
					SuccessAction(dict);
				}
			}
			else
			{
				if(FailureAction != null)
				{
					FailureAction(dict);
				}
			}
		}
		
		/// <summary>
		/// Overrides build the concrete request from their stored fields. They receive the response
		/// and error delegates to attach to it.
		/// </summary>
		protected abstract ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate);
		
		/// <summary>
		/// Holds the indicator-stopping lambda plus the caller's handler. It is assigned once in
		/// the constructor.
		/// </summary>
		private ServerWebRequest.ErrorDelegate m_ErrorDelegate 		= null;
		private string m_Name 		= string.Empty;
		/// <summary>
		/// Name of the local JSON read only on the debug path.
		/// </summary>
		private string m_Resource 	= string.Empty;
	}

    public class MonsterView : Base
	{
        /// <summary>
        /// The caller's callbacks receive the raw response dictionary. Unlike the other classes
        /// here, no database update is chained onto SuccessAction.
        /// </summary>
        public MonsterView(ServerWebRequest.ErrorDelegate errorDelegate, System.Action<Dictionary<string, object>> successAction, System.Action<Dictionary<string, object>> failureAction, int toFieldId, int type) : base("MonsterView", "monster_view", errorDelegate)
		{
			m_ToFieldId		= toFieldId;
			m_Type			= type;
			
			// Wrapping in a lambda tolerates a null successAction. It is checked at call time
			// instead of making SuccessAction null.
			SuccessAction = (Dictionary<string, object> dict) =>
			{
                if (successAction != null) { successAction(dict); }
            };
			
			FailureAction = (Dictionary<string, object> dict) =>
			{
                if (failureAction != null) { failureAction(dict); }
            };
			
			// 本番
			// 開発
			setup();
        }
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
		{
			// m_Type becomes a bool where 0 gives false and any other value, e.g. 2, gives true.
			// This call goes to SimUnitEditStarter rather than SimUnitEditUpdater.
			return SimUnitEditStarter.CallDelegate(true, responseDelegate, errorDelegate, m_ToFieldId, (m_Type == 0 ? false : true), false);
		}

		int m_ToFieldId;
		int m_Type;
	}

	public class MonsterUnitAutoSet : Base
	{
        /// <summary>
        /// The caller's callbacks take no arguments, so the response dictionary is dropped before
        /// reaching them.
        /// </summary>
        public MonsterUnitAutoSet(ServerWebRequest.ErrorDelegate errorDelegate, System.Action successAction, System.Action failureAction, int fieldId, int unitIndex) : base("MonsterUnitAutoSet", "monster_unit_auto_set", errorDelegate)
        {
			m_FieldId		= fieldId;
			m_UnitIndex		= unitIndex;
			
			// Assigned with = first, so the database update appended afterwards runs after the
			// caller's callback.
			SuccessAction = (Dictionary<string, object> dict) =>
			{
                if (successAction != null) { successAction(); }
            };
			
			FailureAction = (Dictionary<string, object> dict) =>
			{
                if (failureAction != null) { failureAction(); }
            };
			
			// 追加
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_MonsterUnitAutoSet;
			
			// 本番
			// 開発
			setup();
        }
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
        {
			return SimUnitEditUpdater.MonsterUnitAutoSet.CallDelegate(true, responseDelegate, errorDelegate, m_FieldId, m_UnitIndex);
        }
		
        /// <summary>
        /// The -1 defaults are always overwritten by the constructor before setup reads them.
        /// </summary>
        int m_FieldId  	             =-1;
		int m_UnitIndex	  	         =-1;
    }
	
	public class CommanderUnitClear : Base
	{
        /// <summary>
        /// userData is captured by both closures and returned unchanged to whichever callback
        /// fires. The same reference passed in comes back.
        /// </summary>
        public CommanderUnitClear(ServerWebRequest.ErrorDelegate errorDelegate, System.Action<UnitEditCommonDefine.UserData> successAction, System.Action<UnitEditCommonDefine.UserData> failureAction, UnitEditCommonDefine.UserData userData) : base("CommanderUnitClear", "commander_unit_clear", errorDelegate)
        {
			// userData and its unitFormData must be non-null, or this dereference throws before
			// setup is reached.
			UnitEditCommonDefine.UnitFormData formData	= userData.unitFormData;
			m_FieldId		= formData.fieldId;
			m_UnitIndex		= formData.unitIndex;
			
			SuccessAction = (Dictionary<string, object> dict) =>
			{
                if (successAction != null) { successAction(userData); }
            };
			
			FailureAction = (Dictionary<string, object> dict) =>
			{
                if (failureAction != null) { failureAction(userData); }
            };
			
			// The same database handler serves CommanderUnitSet. It is appended after the caller's
			// callback, so it runs second.
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_CommanderUnitSetClear;
			
			setup();
        }
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
        {
			return SimUnitEditUpdater.CommanderUnitClear.CallDelegate(true, responseDelegate, errorDelegate, m_FieldId, m_UnitIndex);
        }
		
        int m_FieldId  	             =-1;
		int m_UnitIndex	  	         =-1;
	}
	
	public class CommanderUnitSet : Base
	{
        /// <summary>
        /// The unit slot comes from unitFormData and the commander from cardData. Both parts of
        /// userData must be filled.
        /// </summary>
        public CommanderUnitSet(ServerWebRequest.ErrorDelegate errorDelegate, System.Action<UnitEditCommonDefine.UserData> successAction, System.Action<UnitEditCommonDefine.UserData> failureAction, UnitEditCommonDefine.UserData userData) : base("CommanderUnitSet", "commander_unit_set", errorDelegate)
        {
			UnitEditCommonDefine.UnitFormData formData	= userData.unitFormData;
			UnitEditCommonDefine.CardData cardData		= userData.cardData;
			m_FieldId			= formData.fieldId;
			m_UnitIndex			= formData.unitIndex;
			// Here GetUniqId() is stored directly as the long id. The monster classes instead read
			// .u_id from its result.
			m_CommanderUniqId	= cardData.CommanderData.GetUniqId();
			
			SuccessAction = (Dictionary<string, object> dict) =>
			{
                if (successAction != null) { successAction(userData); }
            };
			
			FailureAction = (Dictionary<string, object> dict) =>
			{
                if (failureAction != null) { failureAction(userData); }
            };
			
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_CommanderUnitSetClear;
			
			setup();
        }
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
        {
			return SimUnitEditUpdater.CommanderUnitSet.CallDelegate(true, responseDelegate, errorDelegate, m_FieldId, m_UnitIndex, m_CommanderUniqId);
        }
		
        int m_FieldId  	             =-1;
		int m_UnitIndex	  	         =-1;
		long m_CommanderUniqId		 =-1;
	}
	
	public class MonsterUnitClear : Base
	{
        /// <summary>
        /// The monster's id comes from cardData.MonsterData, so a clear request needs a card in
        /// userData as well as the slot.
        /// </summary>
        public MonsterUnitClear(ServerWebRequest.ErrorDelegate errorDelegate, System.Action<UnitEditCommonDefine.UserData> successAction, System.Action<UnitEditCommonDefine.UserData> failureAction, UnitEditCommonDefine.UserData userData) : base("MonsterUnitClear", "monster_unit_clear", errorDelegate)
        {
			UnitEditCommonDefine.UnitFormData formData	= userData.unitFormData;
			UnitEditCommonDefine.CardData cardData		= userData.cardData;
			m_FieldId			= formData.fieldId;
			m_UnitIndex			= formData.unitIndex;
			// Only the u_id member of the unique id is sent.
			m_MonsterUniqId		= cardData.MonsterData.GetUniqId().u_id;
			
			SuccessAction = (Dictionary<string, object> dict) =>
			{
                if (successAction != null) { successAction(userData); }
            };
			
			FailureAction = (Dictionary<string, object> dict) =>
			{
                if (failureAction != null) { failureAction(userData); }
            };
			
			// Shared with MonsterUnitSet and run after the caller's callback.
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_MonsterUnitSetClear;
			
			setup();
        }
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
        {
			return SimUnitEditUpdater.MonsterUnitClear.CallDelegate(true, responseDelegate, errorDelegate, m_FieldId, m_UnitIndex, m_MonsterUniqId);
        }
		
        int m_FieldId  	             =-1;
		int m_UnitIndex	  	         =-1;
		long m_MonsterUniqId		 =-1;
	}
	
	public class MonsterUnitSet : Base
	{
        /// <summary>
        /// Like MonsterUnitClear, but it also sends formData.position.
        /// </summary>
        public MonsterUnitSet(ServerWebRequest.ErrorDelegate errorDelegate, System.Action<UnitEditCommonDefine.UserData> successAction, System.Action<UnitEditCommonDefine.UserData> failureAction, UnitEditCommonDefine.UserData userData) : base("MonsterUnitSet", "monster_unit_set", errorDelegate)
        {
			UnitEditCommonDefine.UnitFormData formData	= userData.unitFormData;
			UnitEditCommonDefine.CardData cardData		= userData.cardData;
			m_FieldId			= formData.fieldId;
			m_UnitIndex			= formData.unitIndex;
			// position is taken as-is from the form data; nothing here checks its range.
			m_Position			= formData.position;
			m_MonsterUniqId		= cardData.MonsterData.GetUniqId().u_id;
			
			SuccessAction = (Dictionary<string, object> dict) =>
			{
                if (successAction != null) { successAction(userData); }
            };
			
			FailureAction = (Dictionary<string, object> dict) =>
			{
                if (failureAction != null) { failureAction(userData); }
            };
			
			// Runs after the caller's callback, because it is appended after the = assignment.
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_MonsterUnitSetClear;
			
			setup();
        }
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
        {
			return SimUnitEditUpdater.MonsterUnitSet.CallDelegate(true, responseDelegate, errorDelegate, m_FieldId, m_UnitIndex, m_Position, m_MonsterUniqId);
        }
		
        int m_FieldId  	             =-1;
		int m_UnitIndex	  	         =-1;
		int m_Position				 =-1;
		long m_MonsterUniqId		 =-1;
	}
	
	public class MonsterCreate : Base
	{
        /// <summary>
        /// The reverse order applies here: the database update is added first and the caller's
        /// callback second.
        /// </summary>
        public MonsterCreate(ServerWebRequest.ErrorDelegate errorDelegate, System.Action successAction, System.Action failureAction, long monsterUniqId, int num) : base("MonsterCreate", "monster_create", errorDelegate)
        {
			m_MonsterUniqId	= monsterUniqId;
			m_Num			= num;
			
			// SuccessAction is still null at this point. Combining null with this handler gives
			// just the handler, so += works as a first assignment.
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_MonsterCreate;
			
			// This runs after UpdateDataBase_MonsterCreate has handled the same dictionary.
			SuccessAction += (Dictionary<string, object> dict) =>
			{
                if (successAction != null) { successAction(); }
            };
			
			// The failure path has no database update, only the caller's callback.
			FailureAction = (Dictionary<string, object> dict) =>
			{
                if (failureAction != null) { failureAction(); }
            };
			
			// 本番
			// 開発
			setup();
        }
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
        {
			// m_Num is passed through without checks; a zero or negative count is sent as given.
			return SimUnitEditUpdater.MonsterCreate.CallDelegate(true, responseDelegate, errorDelegate, m_MonsterUniqId, m_Num);
        }

		long m_MonsterUniqId			= -1;
		int m_Num						= -1;
	}
	
	public class MonsterCreateCancel : Base
	{
        public MonsterCreateCancel(ServerWebRequest.ErrorDelegate errorDelegate, System.Action successAction, System.Action failureAction, long monsterUniqId) : base("MonsterCreateCancel", "monster_create_cancel", errorDelegate)
        {
			m_MonsterUniqId	= monsterUniqId;
			
			// As in MonsterCreate, the database handler is chained first and the caller's callback
			// runs after it.
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_MonsterCreateCancel;
			
			SuccessAction += (Dictionary<string, object> dict) =>
			{
                if (successAction != null) { successAction(); }
            };
			
			FailureAction = (Dictionary<string, object> dict) =>
			{
                if (failureAction != null) { failureAction(); }
            };
			
			// 本番
			// 開発
			setup();
        }
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
        {
			return SimUnitEditUpdater.MonsterCreateCancel.CallDelegate(true, responseDelegate, errorDelegate, m_MonsterUniqId);
        }

		long m_MonsterUniqId	= -1;
	}
	
	public class MonsterDelete : Base
	{
        public MonsterDelete(ServerWebRequest.ErrorDelegate errorDelegate, System.Action successAction, System.Action failureAction, long monsterUniqId) : base("MonsterDelete", "monster_delete", errorDelegate)
        {
			m_MonsterUniqId	= monsterUniqId;
			
			// The database handler runs before the caller's callback, in the same order as
			// MonsterCreate.
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_MonsterDelete;
			
			SuccessAction += (Dictionary<string, object> dict) =>
			{
                if (successAction != null) { successAction(); }
            };
			
			FailureAction = (Dictionary<string, object> dict) =>
			{
                if (failureAction != null) { failureAction(); }
            };
			
			// 本番
			// 開発
			setup();
        }
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
        {
			return SimUnitEditUpdater.MonsterDelete.CallDelegate(true, responseDelegate, errorDelegate, m_MonsterUniqId);
        }

		long m_MonsterUniqId	= -1;
	}	
	
	public class MonsterStatusReset : Base
	{
        public MonsterStatusReset(ServerWebRequest.ErrorDelegate errorDelegate, System.Action successAction, System.Action failureAction, long monsterUniqId) : base("MonsterStatusReset", "monster_status_reset", errorDelegate)
        {
			m_MonsterUniqId	= monsterUniqId;
			
			// The database handler runs before the caller's callback.
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_MonsterStatusReset;
			
			SuccessAction += (Dictionary<string, object> dict) =>
			{
                if (successAction != null) { successAction(); }
            };
			
			FailureAction = (Dictionary<string, object> dict) =>
			{
                if (failureAction != null) { failureAction(); }
            };
			
			// 本番
			// 開発
			setup();
        }
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
        {
			return SimUnitEditUpdater.MonsterStatusReset.CallDelegate(true, responseDelegate, errorDelegate, m_MonsterUniqId);
        }

		long m_MonsterUniqId	= -1;
	}
	
	public class MonsterStatusUp : Base
	{
        /// <summary>
        /// The four point values go to the request unchanged. Nothing here checks their sign or
        /// total.
        /// </summary>
        public MonsterStatusUp(ServerWebRequest.ErrorDelegate errorDelegate, System.Action successAction, System.Action failureAction, long monsterUniqId, int attackPoint, int defensePoint, int intelligencePoint, int agilityPoint) : base("MonsterStatusUp", "monster_status_up", errorDelegate)
        {
			m_MonsterUniqId			= monsterUniqId;
			m_AttackPoint			= attackPoint;
			m_DefensePoint			= defensePoint;
			m_IntelligencePoint		= intelligencePoint;
			m_AgilityPoint			= agilityPoint;
			
			// The database handler runs before the caller's callback.
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_MonsterStatusUp;
			
			SuccessAction += (Dictionary<string, object> dict) =>
			{
                if (successAction != null) { successAction(); }
            };
			
			FailureAction = (Dictionary<string, object> dict) =>
			{
                if (failureAction != null) { failureAction(); }
            };
			
			// 本番
			// 開発
			setup();
        }
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
        {
			return SimUnitEditUpdater.MonsterStatusUp.CallDelegate(true, responseDelegate, errorDelegate, m_MonsterUniqId, m_AttackPoint, m_DefensePoint, m_IntelligencePoint, m_AgilityPoint);
        }

		long m_MonsterUniqId		= -1;
		int m_AttackPoint			= -1;
		int m_DefensePoint			= -1;
		int m_IntelligencePoint		= -1;
		int m_AgilityPoint			= -1;
	}
	
	public class SkillUpExec : Base
	{
        /// <summary>
        /// baseMonsterUniqId and each element of addMonsterUniqIdArray are reduced to their u_id
        /// before sending.
        /// </summary>
        public SkillUpExec(ServerWebRequest.ErrorDelegate errorDelegate, System.Action successAction, System.Action failureAction, UnitEditCommonDefine.UnitEditUniqId baseMonsterUniqId, int skillId, bool useCpFlag, UnitEditCommonDefine.UnitEditUniqId[] addMonsterUniqIdArray) : base("SkillUpExec", "skill_up_exec", errorDelegate)
        {
			m_BaseMonsterUniqId	= baseMonsterUniqId.u_id;
			m_SkillId			= skillId;
			// Booleans are sent as integers: true gives 1 and false gives 0.
			m_UseCpFlag			= (useCpFlag == true ? 1 : 0);
			
			// addMonsterUniqIdArray must be non-null here, since .Length is read without a check.
			// An empty array yields an empty long[].
			m_AddMonsterUniqIdArray = new long[addMonsterUniqIdArray.Length];
			for(int i = 0; i < addMonsterUniqIdArray.Length; i++)
			{
				// Order is kept. Entries with u_id 10 and 11 become {10, 11}.
				m_AddMonsterUniqIdArray[i]	= addMonsterUniqIdArray[i].u_id;
			}
			
			SuccessAction = (Dictionary<string, object> dict) =>
			{
                if (successAction != null) { successAction(); }
            };
			
			FailureAction = (Dictionary<string, object> dict) =>
			{
                if (failureAction != null) { failureAction(); }
            };
			
			// Appended after the caller's callback, so the database update runs second.
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_SkillUpExec;
			
			setup();
        }
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
        {
			return SimUnitEditSkillUpdater.SkillUpExec.CallDelegate(true, responseDelegate, errorDelegate, m_BaseMonsterUniqId, m_SkillId, m_UseCpFlag, m_AddMonsterUniqIdArray);
        }

		long m_BaseMonsterUniqId	= -1;
		int m_SkillId				= -1;
		int m_UseCpFlag				= -1;
		
		long[] m_AddMonsterUniqIdArray;
	}
	
	public class SkillUpPresentExec : Base
	{
        /// <summary>
        /// Unlike SkillUpExec, the added entries are sent by present_id, and a page number goes
        /// with them.
        /// </summary>
        public SkillUpPresentExec(ServerWebRequest.ErrorDelegate errorDelegate, System.Action successAction, System.Action failureAction, UnitEditCommonDefine.UnitEditUniqId baseMonsterUniqId, int skillId, bool useCpFlag, int page, UnitEditCommonDefine.UnitEditUniqId[] addPresentIdArray) : base("SkillUpPresentExec", "skill_up_present_exec", errorDelegate)
        {
			m_BaseMonsterUniqId	= baseMonsterUniqId.u_id;
			m_SkillId			= skillId;
			m_UseCpFlag			= (useCpFlag == true ? 1 : 0);
			
			m_Page				= page;
			
			// addPresentIdArray must be non-null for this allocation; an empty array sends an
			// empty list.
			m_AddPresentIdArray = new long[addPresentIdArray.Length];
			for(int i = 0; i < addPresentIdArray.Length; i++)
			{
				// present_id is read from each entry, not u_id.
				m_AddPresentIdArray[i]	= addPresentIdArray[i].present_id;
			}
			
			SuccessAction = (Dictionary<string, object> dict) =>
			{
                if (successAction != null) { successAction(); }
            };
			
			FailureAction = (Dictionary<string, object> dict) =>
			{
                if (failureAction != null) { failureAction(); }
            };
			
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_SkillUpPresentExec;
			
			setup();
        }
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
        {
			return SimUnitEditSkillUpdater.SkillUpPresentExec.CallDelegate(true, responseDelegate, errorDelegate, m_BaseMonsterUniqId, m_SkillId, m_UseCpFlag, m_Page, m_AddPresentIdArray);
        }

		long m_BaseMonsterUniqId	= -1;
		int m_SkillId				= -1;
		int m_UseCpFlag				= -1;
		
		int m_Page;
		long[] m_AddPresentIdArray;
	}
	
	public class SkillUpList : Base
	{
        /// <summary>
        /// Only the base monster and the optional added monsters are read from unitFormData.
        /// </summary>
        public SkillUpList(ServerWebRequest.ErrorDelegate errorDelegate, System.Action<UnitEditCommonDefine.UserData> successAction, System.Action<UnitEditCommonDefine.UserData> failureAction, UnitEditCommonDefine.UserData userData) : base("SkillUpList", "skill_up_list", errorDelegate)
        {
			UnitEditCommonDefine.UnitFormData formData	= userData.unitFormData;
			m_MonsterUniqId	= formData.baseMonsterUniqId.u_id;
			
			// If there are no added monsters, m_AddMonsterUniqIdArray stays null and is passed as
			// null to CallDelegate. SkillUpExec would throw instead.
			if(formData.addMonsterUniqIdArray != null)
			{
				m_AddMonsterUniqIdArray = new long[formData.addMonsterUniqIdArray.Length];
				
				for(int i = 0; i < formData.addMonsterUniqIdArray.Length; i++)
				{
					m_AddMonsterUniqIdArray[i]	= formData.addMonsterUniqIdArray[i].u_id;
				}
			}
			
			SuccessAction = (Dictionary<string, object> dict) =>
			{
                if (successAction != null) { successAction(userData); }
            };
			
			FailureAction = (Dictionary<string, object> dict) =>
			{
                if (failureAction != null) { failureAction(userData); }
            };
			
			// Runs after the caller's callback.
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_SkillUpList;
			
			setup();
        }
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
        {
			return SimUnitEditSkillUpdater.SkillUpList.CallDelegate(true, responseDelegate, errorDelegate, m_MonsterUniqId, m_AddMonsterUniqIdArray);
        }

		long m_MonsterUniqId		= -1;
		long[] m_AddMonsterUniqIdArray;
	}
	
	public class SkillUpPresentList : Base
	{
        /// <summary>
        /// The added entries are read from the same addMonsterUniqIdArray field as SkillUpList, but
        /// converted by present_id.
        /// </summary>
        public SkillUpPresentList(ServerWebRequest.ErrorDelegate errorDelegate, System.Action<UnitEditCommonDefine.UserData> successAction, System.Action<UnitEditCommonDefine.UserData> failureAction, UnitEditCommonDefine.UserData userData, int page) : base("SkillUpPresentList", "skill_up_present_list", errorDelegate)
        {
			UnitEditCommonDefine.UnitFormData formData	= userData.unitFormData;
			m_MonsterUniqId	= formData.baseMonsterUniqId.u_id;
			
			// A null array leaves m_AddPresentIdArray null, and it is sent that way.
			if(formData.addMonsterUniqIdArray != null)
			{
				m_AddPresentIdArray = new long[formData.addMonsterUniqIdArray.Length];
				
				for(int i = 0; i < formData.addMonsterUniqIdArray.Length; i++)
				{
					m_AddPresentIdArray[i]	= formData.addMonsterUniqIdArray[i].present_id;
				}
			}
			
			// page comes from the constructor argument, not from userData.
			m_Page						= page;
			
			SuccessAction = (Dictionary<string, object> dict) =>
			{
                if (successAction != null) { successAction(userData); }
            };
			
			FailureAction = (Dictionary<string, object> dict) =>
			{
                if (failureAction != null) { failureAction(userData); }
            };
			
			// Runs after the caller's callback.
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_SkillUpPresentList;
			
			setup();
        }
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
        {
			return SimUnitEditSkillUpdater.SkillUpPresentList.CallDelegate(true, responseDelegate, errorDelegate, m_MonsterUniqId, m_AddPresentIdArray, m_Page);
        }

		long m_MonsterUniqId		= -1;
		
		long[] m_AddPresentIdArray;
		int m_Page;
	}
	
	public class SkillLearnExec : Base
	{
        /// <summary>
        /// A single added monster is sent instead of an array, and both flags are reduced to 1 or
        /// 0.
        /// </summary>
        public SkillLearnExec(ServerWebRequest.ErrorDelegate errorDelegate, System.Action successAction, System.Action failureAction, UnitEditCommonDefine.UnitEditUniqId baseMonsterUniqId, bool useCpFlag, UnitEditCommonDefine.UnitEditUniqId addMonsterUniqId, bool is_again) : base("SkillLearnExec", "skill_learn_exec", errorDelegate)
        {
			m_BaseMonsterUniqId	= baseMonsterUniqId.u_id;
			m_UseCpFlag			= (useCpFlag == true ? 1 : 0);
			m_AddMonsterUniqId	= addMonsterUniqId.u_id;
			// true gives 1 and false gives 0, the same mapping as m_UseCpFlag.
			m_IsAgain			= (is_again == true ? 1 : 0);
			
			SuccessAction = (Dictionary<string, object> dict) =>
			{
                if (successAction != null) { successAction(); }
            };
			
			FailureAction = (Dictionary<string, object> dict) =>
			{
                if (failureAction != null) { failureAction(); }
            };
			
			// Runs after the caller's callback.
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_SkillLearnExec;
			
			setup();
        }
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
        {
			return SimUnitEditSkillUpdater.SkillLearnExec.CallDelegate(true, responseDelegate, errorDelegate, m_BaseMonsterUniqId, m_UseCpFlag, m_AddMonsterUniqId, m_IsAgain);
        }

		long m_BaseMonsterUniqId	= -1;
		int m_UseCpFlag				= -1;
		long m_AddMonsterUniqId		= -1;
		int m_IsAgain				= -1;
	}
	
	public class SkillLearnList : Base
	{
        /// <summary>
        /// Sends the base monster and at most one added monster taken from unitFormData.
        /// </summary>
        public SkillLearnList(ServerWebRequest.ErrorDelegate errorDelegate, System.Action<UnitEditCommonDefine.UserData> successAction, System.Action<UnitEditCommonDefine.UserData> failureAction, UnitEditCommonDefine.UserData userData) : base("SkillLearnList", "skill_learn_list", errorDelegate)
        {
			UnitEditCommonDefine.UnitFormData formData	= userData.unitFormData;
			
			m_MonsterUniqId		= formData.baseMonsterUniqId.u_id;
			// A null array gives -1. A non-null array must hold at least one entry; only index 0
			// is used, so {7, 8} sends 7.
			m_AddMonsterUniqId	= formData.addMonsterUniqIdArray == null ? -1 : formData.addMonsterUniqIdArray[0].u_id;
			
			SuccessAction = (Dictionary<string, object> dict) =>
			{
                if (successAction != null) { successAction(userData); }
            };
			
			FailureAction = (Dictionary<string, object> dict) =>
			{
                if (failureAction != null) { failureAction(userData); }
            };
			
			// Runs after the caller's callback.
			SuccessAction += UnitEditApplicationScript.UpdateDataBase_SkillLearnList;
			
			setup();
        }
		
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
        {
			return SimUnitEditSkillUpdater.SkillLearnList.CallDelegate(true, responseDelegate, errorDelegate, m_MonsterUniqId, m_AddMonsterUniqId);
        }

		long m_MonsterUniqId		= -1;
		/// <summary>
		/// Stays -1 whenever no added monster was given, and that -1 is what gets sent.
		/// </summary>
		long m_AddMonsterUniqId		= -1;
	}
}
