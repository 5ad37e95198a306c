/*
 * Holds the shared state and completion handling for a raid flow. Begin resets the result to NONE
 * and records the list, ids and callback, which the subclass coroutines read afterwards.
 * Completion stores the final result, invokes the callback, then destroys the whole GameObject
 * when m_SuisideWhenCompleted is true.
 */
using UnityEngine;
// レイド バトル実行


[AddComponentMenu("")]
public class RaidExecFlowScript : MonoBehaviour
{
	[HideInInspector]
	public enum RESULT {
		NONE,
		DONE,
		CANCELED,
		NETWORK_ERROR,
	}
	protected System.Action<RESULT>	m_dlgtFlowDone;
	protected SIM_ArenaRaidList			m_List;
	protected long 					m_RaidID;
	protected int					m_FieldID;
	protected int					m_UnitNo;
	protected RESULT				m_Result;				// 結果

	public bool	m_SuisideWhenCompleted = true;


	public virtual void Begin(SIM_ArenaRaidList list, long raid_id, int fieldID, int unitNo, System.Action<RESULT> FlowDelegate = null )
	{
		this.m_Result = RESULT.NONE;
		m_dlgtFlowDone = FlowDelegate;
		m_List = list;
		m_RaidID = raid_id;
		m_FieldID = fieldID;
		m_UnitNo = unitNo;
	}
	
	// 結果取得
	public RESULT GetResult()
	{
		return m_Result;
	}

	/// <summary>
	/// The callback runs before the destroy request, and GetResult reports NONE until this is
	/// called.
	/// </summary>
	protected void Completion( RESULT result)
	{
		m_Result = result;
		if(m_dlgtFlowDone != null) {
			m_dlgtFlowDone(m_Result);
		}
		if(m_SuisideWhenCompleted) {
			Object.Destroy( this.gameObject ) ;
		}
	}
}
