/*
 * One list row that stores an officer and writes that officer's name into its text.
 */
using UnityEngine;

[AddComponentMenu("")]
public class OfficerFinishWindowItemScript : MonoBehaviour
{
	public SystemText_Active2Script m_OfficerName = null;	  //武将名

	protected SIM_OfficerMessage.Officer m_Officer = null;

	//! 設定
	public void SetInitData(SIM_OfficerMessage.Officer officer)
	{
		m_Officer = officer;
		m_OfficerName.Text		= m_Officer.name;
	}
}
