/*
 * Runs a two-step delete confirmation for one skill. TapDelete opens a first message window that
 * names the skill; its OK leads to TapOkReconfirmation, which waits for that window to go and
 * opens a second one. The second window's OK runs the delete callback given to Initialize. m_Lock
 * stays set for the whole exchange and is cleared by whichever cancel or final OK ends it, so
 * repeated taps cannot start a second chain.
 */
using UnityEngine;
using System.Collections;

public class MonsterCardSkillContentWindowButtonScript : MonoBehaviour {

    string m_SkillName = string.Empty;
    System.Action m_SkillDeleteAction = null;

    GameObject m_MessageWindow = null;

    bool m_Lock = false;

    //--------------------------------------------------------------------------------------------------
    //  Šî–{ŠÖ”
    //--------------------------------------------------------------------------------------------------

    public void Initialize( string skillName, System.Action skillDeleteAction )
    {
        m_SkillName = skillName;
        m_SkillDeleteAction = skillDeleteAction;
    }

    //--------------------------------------------------------------------------------------------------
    //  ƒCƒxƒ“ƒgŠÖ”
    //--------------------------------------------------------------------------------------------------

    void TapDelete()
    {
        if( true == m_Lock ) return;
        m_Lock = true;

        // ŒXƒXƒwƒCƒXƒŠ[ƒhì¬
        Object prefabObject = ResourceManager.Load( "SIM/MonsterCardWindow/MonsterCardMessageWindowPrefab" );
        m_MessageWindow = UnityEngine.Object.Instantiate(prefabObject) as GameObject;
        m_MessageWindow.gameObject.transform.position = new Vector3( 0, 0, this.transform.position.z - 1.0f );

        MonsterCardMessageWindowScript script = m_MessageWindow.GetComponent<MonsterCardMessageWindowScript>();
        // OK‚ÈŽžAŽŸ‚Ì‰æ–Ê‚ÍJ‚­‚Ü‚Å•K‚¸A•—íŒˆJ‚ÌƒƒbƒZ[ƒW‚ð•\Ž¦‚·‚é‚ÆŽv‚í‚ê‚é‚Ì‚Å
        // ŽÀ‚Ì‚Æ‚±‚ë‚È‚­‚¾‚³‚¢
        System.Action unlock = () => {
            m_Lock = false;
        };
        // The first OK leaves m_Lock set on purpose, because the chain continues into the second
        // window.
        script.OpenWindow( MonsterCardWindowCommonDefine.MessageType.Delete1, TapOkReconfirmation, unlock, m_SkillName );
    }

    void TapOkReconfirmation()
    {
        StartCoroutine( OpenWindowWait() );
    }

    /// <summary>
    /// StartCoroutine runs this at once inside the first window's OK callback, before that window
    /// destroys itself. Waiting until the reference compares null keeps the new window from
    /// replacing m_MessageWindow while the old one still exists.
    /// </summary>
    IEnumerator OpenWindowWait()
    {
        // ƒEƒBƒ“ƒhƒE‚ªÁ‚¦‚é‚Ü‚Å‘Ò‚Â
        while (null != m_MessageWindow) {
            yield return null;
        }

        // ŒXƒXƒwƒCƒXƒŠ[ƒhì¬
        Object prefabObject = ResourceManager.Load( "SIM/MonsterCardWindow/MonsterCardMessageWindowPrefab" );
        m_MessageWindow = UnityEngine.Object.Instantiate(prefabObject) as GameObject;
        m_MessageWindow.gameObject.transform.parent = this.transform;
        m_MessageWindow.gameObject.transform.position = new Vector3( 0, 0, this.transform.position.z - 1.0f );

        MonsterCardMessageWindowScript script = m_MessageWindow.GetComponent<MonsterCardMessageWindowScript>();
        script.OpenWindow( MonsterCardWindowCommonDefine.MessageType.Delete2, () =>
            {
                if( m_SkillDeleteAction != null )
                {
                    m_SkillDeleteAction();
                }
                // Unlocking after the delete callback means a further tap only works once the
                // deletion has run.
                m_Lock = false;
            },
            () =>
            {
                m_Lock = false;
            }, m_SkillName );
    }
}
