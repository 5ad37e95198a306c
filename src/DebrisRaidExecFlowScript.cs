/*
 * Base for a one-shot debris raid flow: Begin stores the list, the ids and an optional callback,
 * and a subclass calls Completion once to record the result, notify the callback and, by default,
 * destroy the host object.
 */
using UnityEngine;

[AddComponentMenu("")]
public class DebrisRaidExecFlowScript : MonoBehaviour
{
	[HideInInspector]
	public enum RESULT
	{
		NONE,
		DONE,
		CANCELED,
		NETWORK_ERROR,
	}

	protected System.Action<RESULT> m_dlgtFlowDone;

	protected SIM_ArenaDebrisRaidList m_List;
	protected  long m_DebrisRaidID;
	protected int m_FieldID;
	protected int m_UnitNo;

	protected RESULT m_Result;

	public bool m_SuisideWhenCompleted = true;

	// UIManager.instance.BackApplication()から呼んで戻るボタンを禁止するにはMonoBehaviourから派生する
	public virtual void Begin( SIM_ArenaDebrisRaidList list, long d_raid_id, int fieldID, int unitNo, System.Action<RESULT> FlowDelegate = null )
	{
		// Resetting to NONE lets GetResult tell a flow in progress from a finished one.
		m_Result = RESULT.NONE;

		m_dlgtFlowDone = FlowDelegate;

		m_List = list;
		m_DebrisRaidID = d_raid_id;
		m_FieldID = fieldID;
		m_UnitNo = unitNo;
	}

	public RESULT GetResult()
	{
		return m_Result;
	}

	/// <summary>
	/// The callback runs before Destroy, and Unity carries out Destroy only at the end of the
	/// frame, so a listener can still call GetResult.
	/// </summary>
	protected void Completion(RESULT result)
	{
		m_Result = result;
		// Update時に実行して欲しいものがあればコールバックで提供可能

		if (m_dlgtFlowDone != null)
		{
			m_dlgtFlowDone(m_Result);
		}

		if (m_SuisideWhenCompleted)
		{
			Destroy(gameObject);
		}
	}
}
