/*
 * Base for CP purchase flows: Begin stores the completion delegate and starting CP, and Completion
 * records the result, reports it with the current CP and destroys the GameObject when
 * m_SuisideWhenCompleted is set.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CPPurchaseFlowScript : MonoBehaviour
{
	[HideInInspector]
	public enum RESULT 
	{
		NONE          = 0,
		DONE,
		CANCELED,
		NETWORK_ERROR,
	};

	public delegate void Done(RESULT result,int cp);

	protected Done					m_dlgtFlowDone;
	protected RESULT				m_Result;				// フロー結果

	protected int					m_CP;					// 状態取得/設定用

	public bool						m_SuisideWhenCompleted = true;
	
	public virtual void Begin(int currentCP, Done FlowDelegate = null)
	{
		m_dlgtFlowDone  = FlowDelegate;
		m_Result		= RESULT.NONE;
		m_CP	        = currentCP;
	}

	// 結果取得
	public RESULT GetResult()
	{
		return m_Result;
	}

	// CP取得
	public int GetCP()
	{
		return m_CP;
	}

	// 完了処理
	protected void Completion(RESULT result)
	{
		m_Result = result;
		if(m_dlgtFlowDone != null)
		{
			m_dlgtFlowDone(m_Result, m_CP);
		}

		// On by default, so a finished flow removes itself after notifying its caller.
		if(m_SuisideWhenCompleted)
		{
			Destroy(this.gameObject);
		}
	}
}
