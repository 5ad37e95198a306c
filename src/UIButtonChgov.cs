/*
 * Each LateUpdate, pins this object's UIButton to frame m_ChgovAnimNo, overriding earlier frame
 * changes.
 */
using UnityEngine;

// 王様オシャベリボタン
public class UIButtonChgov : MonoBehaviour
{
	private UIButton m_Button;
	public int m_ChgovAnimNo;

	void Start()
	{
		m_Button = GetComponent<UIButton>() as UIButton;
	}

	void LateUpdate()
	{
		if (m_Button != null)
		{
			m_Button.SetCurFrame(m_ChgovAnimNo);
		}
	}
}
