/*
 * Moves, shows and tints a pair of panels placed symmetrically left and right of this object.
 */
using UnityEngine;

[AddComponentMenu("")]
public class SidePanelScript : MonoBehaviour
{
	#region VARIABLE
	public GameObject m_Left;
	public GameObject m_Right;

	protected Vector3 m_OrgPosLeft;
	protected Vector3 m_OrgPosRight;

	#endregion	// VARIABLE

	void Awake()
	{
		// These starting local positions are the base that SetOffsetX adds to.
		m_OrgPosLeft = m_Left.transform.localPosition;
		m_OrgPosRight = m_Right.transform.localPosition;
	}

	public void SetColor(Color col)
	{
		// Without the includeInactive flag, sprites under inactive objects are not recoloured.
		SpriteRoot[] sprs = GetComponentsInChildren<SpriteRoot>();
		for (int i = 0; i < sprs.Length; i++)
		{
			sprs[i].SetColor(col);
		}
	}

	public void SetX(float x) 
	{
		if (m_Left)
		{
			// SetX places the panels absolutely, mirrored around the parent, and resets y and z to
			// zero.
			m_Left.transform.localPosition = new Vector3(-x, 0.0f, 0.0f);
		}
		if (m_Right)
		{
			m_Right.transform.localPosition = new Vector3(x, 0.0f, 0.0f);
		}
	}

	public void SetOffsetX(float offsetx) 
	{
		if (m_Left)
	        {
        	    	m_Left.transform.localPosition = m_OrgPosLeft + new Vector3(-offsetx, 0.0f, 0.0f);
		}
		if (m_Right)
		{
			m_Right.transform.localPosition = m_OrgPosRight + new Vector3(offsetx, 0.0f, 0.0f);
		}
	}

	public void Show(bool bShow)
	{
		if (m_Left)
		{
			m_Left.gameObject.SetActive(bShow);
		}
	            if (m_Right)
		{
			m_Right.gameObject.SetActive(bShow);
		}
	}

	public bool IsShow()
	{
		// Both panels must exist and be active in the hierarchy, so an inactive parent makes this
		// false even after Show(true).
		if (m_Left == null || m_Left.gameObject.activeInHierarchy == false)
		{
			return false;
		}
		if (m_Right == null || m_Right.gameObject.activeInHierarchy == false)
		{
			return false;
		}
		return true;
	}
}
