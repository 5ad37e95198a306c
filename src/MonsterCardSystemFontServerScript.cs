/*
 * Holds text slots for a monster's name and skill names on one shared system font and fills them
 * from monster data. Setup writes the name into both monster-name slots and each skill with a
 * nonzero id into both layouts of skill-name slots, then has the TextWriter render all of them at
 * once. GetMonsterNameObject and GetSkillNameObject then bind a given object to one slot's region.
 * The slots and m_SharedSystemFont must already be set before these run.
 */
using UnityEngine;

public class MonsterCardSystemFontServerScript : MonoBehaviour
{
    public GameObject       m_SharedSystemFont3Prefab;
    public TextWriterScript m_TextWriter;

    private SharedSystemFont3Script m_SharedSystemFont;
    
    // “ïˆÕ“x‚²‚Æ‚Ì‹éŒ`î•ñ2‚Â
    Rect[]                      m_MonsterNameRectArray      = new Rect[2];
    /// <summary>
    /// Content elements start null, and Setup writes into them, so each slot it touches must
    /// already hold a Content.
    /// </summary>
    TextWriterScript.Content[]  m_MonsterNameContentArray   = new TextWriterScript.Content[2];
    /// <summary>
    /// Indexed [layout, skill], with room for two layouts of three skills each.
    /// </summary>
    Rect[,]                     m_SkillNameRectArray        = new Rect[2,3];
    TextWriterScript.Content[,] m_SkillNameContentArray     = new TextWriterScript.Content[2,3];

    SharedSystemFont3Script createSharedSystemFont( int textAreaSizeX, int textAreaSizeY )
    {
        GameObject gameObject = UnityEngine.Object.Instantiate( m_SharedSystemFont3Prefab ) as GameObject;
        SharedSystemFont3Script script = gameObject.GetComponent<SharedSystemFont3Script>();
        // The font object is parented under this server, so it is destroyed along with it.
        script.Create( textAreaSizeX, textAreaSizeY );

        gameObject.transform.parent     = this.transform;
        gameObject.transform.position   = this.transform.position;

        return script;
    }

    //--------------------------------------------------------------------------------------------------
    //  Šî–{ŠÖ”
    //--------------------------------------------------------------------------------------------------
    
    // ƒZƒbƒgƒAƒbƒv
    static readonly float[] r_FontSizeArray = new float[] {
        40.0f,  // ƒ‚ƒ“ƒXƒ^[–¼‚ÌƒtƒHƒ“ƒgƒTƒCƒYi’†j
        32.0f,  // ƒ‚ƒ“ƒXƒ^[–¼‚ÌƒtƒHƒ“ƒgƒTƒCƒYiãj
    };
    
    static readonly FontRenderTexture.EAlign[] r_FontAlignArray = new FontRenderTexture.EAlign[] {
        FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE,   // ƒ‚ƒ“ƒXƒ^[–¼‚Ì’——ñ
        FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE,     // ƒXƒLƒ‹–¼‚Ì’——ñi¶‘µ‚¦j
    };

    // ƒƒ“ƒXƒ^[‚Æíœü‚ÌÝ’è
    public void Setup( SIM_Monster monster, bool bShowLevel = false ) {
        // ƒƒbƒZ[ƒW“o˜^
        for( int i=0; i<2; ++i )
        {
            // ƒ‚ƒ“ƒXƒ^[‚Ì–¼‘O‚ð“o˜^
            MonsterDataBase.Monster monsterData = AppGlobal.GetMonster( monster.m_id );
            // A monster without unique data or edition uses 0 for the awake level and the edition
            // type.
            int awake_level = monster.uniqData != null ? monster.uniqData.awake_level : 0;
            m_MonsterNameContentArray[i].text = AppGlobal.GetMonsterAwakeName( monsterData.name, awake_level,
                                                monster.edition != null ? monster.edition.type : 0 );

            // ƒXƒLƒ‹‚Ì–¼‘O‚ð“o˜^
            for( int j=0; j<monster.skills.Length; ++j ) {
                SIM_Monster.Skill skill = monster.skills[j];

                // Skills with id 0 are skipped, which leaves that slot's previous text in place.
                if( skill.id != 0 ) {
                    MonsterSkillDataBase.Skill skillData = AppGlobal.GetMonsterSkill( skill.id );
                    string text;
                    text = skillData.name;

                    if (bShowLevel) {
                        // With bShowLevel the level text is appended, with its [Lv_01] placeholder
                        // replaced by the skill level.
                        text += " " + MLTable.GetString(1239).Replace( "[Lv_01]", skill.lv.ToString() );
                    }

                    m_SkillNameContentArray[i,j].text = text;
                }
            }
        }

        // ‘‚«‚±‚Ý
        m_TextWriter.WriteText( false );
    }
    
    //--------------------------------------------------------------------------------------------------
    //  ŠÖ˜A•t‚¯
    //--------------------------------------------------------------------------------------------------
    public void GetMonsterNameObject( GameObject gameObject, int size )
    {
        MonsterCardCreateSystemFontObject.SetupGameObject( gameObject, m_MonsterNameRectArray[size], m_MonsterNameContentArray[size], m_SharedSystemFont );
    }

    public void GetSkillNameObject( GameObject gameObject, int layout, int skillIndex )
    {
        MonsterCardCreateSystemFontObject.SetupGameObject( gameObject, m_SkillNameRectArray[layout,skillIndex], m_SkillNameContentArray[layout,skillIndex], m_SharedSystemFont );
    }
}
