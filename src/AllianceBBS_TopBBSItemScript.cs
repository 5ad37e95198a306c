/*
 * Shows one thread row on the alliance board. Init writes the subject, a localized response-count
 * label, the last update time in medium date style and the last updater's name, and Tapped passes
 * the stored thread to the delegate given to Init.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceBBS_TopBBSItemScript : MonoBehaviour
{
	public SystemText_Active2Script m_Title = null;
	public SpriteText m_NumRes = null;
	public SpriteText m_Days = null;
	public SystemText_Active2Script m_PlayerName = null;

	public SIM_AllianceBbs.Thread m_SimData = null;
	public delegate void dlgtTapped( SIM_AllianceBbs.Thread thread );
	public dlgtTapped m_dlgtTapped = null;

	private string TransTimestamp( long time )
	{
		return BundleInfo.GetSystemDateTime0(time,BundleInfo.DateStyle.MEDIUM);
	}

	public void Init( SIM_AllianceBbs.Thread thread, dlgtTapped tapped )
	{
		m_SimData = thread;
		m_dlgtTapped = tapped;
		m_Title.Text = thread.subject;
		m_NumRes.Text = MLTable.GetString(1786)+" " + thread.response_count.ToString();
		m_Days.Text = TransTimestamp(thread.update_tm);
		m_PlayerName.Text = thread.update_user_name;
	}

	public void Tapped()
	{
		// Before Init the delegate is null and taps are ignored.
		if( m_dlgtTapped != null ) m_dlgtTapped( m_SimData );
	}
}
