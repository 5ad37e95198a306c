/*
 * Fills one world-board thread row with its subject, response count, update time and the name of
 * the last updater. It keeps the thread so that a tap can pass it back to the list screen.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceWorldBBS_TopBBSItemScript : MonoBehaviour
{
    public SystemText_Active2Script    m_Title;
    public SpriteText                  m_NumRes;
    public SpriteText                  m_Days;
    public SystemText_Active2Script    m_PlayerName;
    public SIM_AllianceWorldBbs.Thread m_SimData;
    public dlgtTapped                  m_dlgtTapped;

    public delegate void dlgtTapped( SIM_AllianceWorldBbs.Thread thread );

    private string TransTimestamp( long time ) {
    	return BundleInfo.GetSystemDateTime0( time, BundleInfo.DateStyle.MEDIUM );
    }

    public void Init( SIM_AllianceWorldBbs.Thread thread, dlgtTapped tapped )
    {
        m_SimData       = thread;
        m_dlgtTapped    = tapped;

        // スレッド名
        m_Title.Text    = thread.subject;

        // レス数
        m_NumRes.Text   = MLTable.GetString( 1786 ) + " " + thread.response_count;

        // 更新日
        m_Days.Text     = TransTimestamp( thread.update_tm );

        // プレイヤー名
        m_PlayerName.Text = thread.update_user_name;
    }

    //
    //  コールバック
    //
    public void Tapped() 
    {
        // A row whose Init never ran has no delegate, so tapping it does nothing.
        if( m_dlgtTapped != null ) {
            m_dlgtTapped.Invoke( m_SimData );
        }
    }
}
