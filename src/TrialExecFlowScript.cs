/*
 * Holds the shared state and completion handling for a trial flow. Begin resets the result to NONE
 * and records the exam list, ids and callback that the subclass coroutines read. Completion stores
 * the result, invokes the callback, then destroys the GameObject when m_SuisideWhenCompleted is
 * true.
 */
using UnityEngine;


[AddComponentMenu("")]
public class TrialExecFlowScript : MonoBehaviour
{
	[HideInInspector]
	public enum RESULT {
		NONE,
		DONE,
		CANCELED,
		NETWORK_ERROR,
	}
	protected System.Action<RESULT>	m_dlgtFlowDone;
	protected SIM_ArenaExamList				m_ExamList;
	protected long 						m_ExamID;
	protected int						m_FieldID;
	protected int						m_UnitNo;
	protected RESULT					m_Result;				// 結果

	public bool	m_SuisideWhenCompleted = true;


	public virtual void Begin(SIM_ArenaExamList list, long exam_id, int fieldID, int unitNo, System.Action<RESULT> FlowDelegate = null )
	{
		this.m_Result = RESULT.NONE;
		m_dlgtFlowDone = FlowDelegate;
		m_ExamList = list;
		m_ExamID = exam_id;
		m_FieldID = fieldID;
		m_UnitNo = unitNo;
	}
	
	// 結果取得
	public RESULT GetResult()
	{
		return m_Result;
	}

	/// <summary>
	/// The callback fires before destruction is requested, and GetResult returns NONE until this
	/// runs.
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
