/*
 * Shows one skill of a monster in a closable window: its level, a scrollable description and, when
 * a delete callback is given, a delete button. The two public OpenWindow overloads differ only in
 * how the skill name is shown, either bound from the system font server or set as sprite text.
 * Both continue into the private OpenWindow, which stores the monster, skill index and callbacks
 * and builds the content. Deleting goes through DeleteSkill, which reports the monster's unique id
 * and the skill id and then closes. CloseWindow runs the close callback and destroys the window.
 */
using UnityEngine;
using System;

public class MonsterCardSkillContentWindowScript : MonoBehaviour
{
    public GameObject       m_ArrowSliderPrefab;
    public UIScrollList     m_ScrollList;
    public GameObject       m_NameGameObject;
    public SpriteText       m_SkillLevelText;
    public SimpleSpriteSystemFont m_SkillNameSprite;

    SIM_Monster m_Monster;
    int m_SkillIndex;
    Action<long, int> m_SkillDeleteAction;  // MonsterUniqID,SkillID
    Action m_CloseAction;

    //--------------------------------------------------------------------------------------------------
    //  Šî–{ŠÖ”
    //--------------------------------------------------------------------------------------------------

    public void OpenWindow( SIM_Monster monster, int skillIndex, MonsterCardSystemFontServerScript systemFontServer, Action<long,int> skillDeleteAction, Action closeAction )
    {
        // Layout 0 selects the first set of skill-name slots in the server. The sprite text is
        // hidden because the bound object shows the name instead.
        systemFontServer.GetSkillNameObject( m_NameGameObject, 0, skillIndex );
        m_SkillNameSprite.gameObject.SetActive( false );

        OpenWindow( monster, skillIndex, skillDeleteAction, closeAction );
    }

    public void OpenWindow( SIM_Monster monster, int skillIndex, string skillName, Action<long,int> skillDeleteAction, Action closeAction )
    {
        m_SkillNameSprite.m_Text = skillName;

        OpenWindow( monster, skillIndex, skillDeleteAction, closeAction );
    }


    void OpenWindow( SIM_Monster monster, int skillIndex, Action<long,int> skillDeleteAction, Action closeAction )
    {
        QuitManager.PushBackDelegate();
        // This is undone in CloseWindow, so every open must end in CloseWindow to restore the
        // previous back handler.
        QuitManager.RegisterBackDelegate( CloseWindow );

        m_Monster = monster;
        m_SkillIndex = skillIndex;
        m_SkillDeleteAction = skillDeleteAction;
        m_CloseAction = closeAction;

        // î•ñæ“¾
        instantiateBaseWindow( this.transform );
        // skillIndex must be within monster.skills. It is kept so that DeleteSkill reads the skill
        // id at delete time.
        SIM_Monster.Skill skill = monster.skills[skillIndex];
        MonsterSkillDataBase.Skill skillData = AppGlobal.GetMonsterSkill( skill.id );

        // ‹»‚¢
        m_SkillLevelText.Text = MLTable.GetString(3291) + skill.lv;

        // à–¾
        GameObject explainListObject = instantiateListItem(skillData.desc.Replace("<val_00>", skill.rate.ToString()).Replace("<cblu>", string.Empty).Replace("<cdef>", string.Empty));
        m_ScrollList.AddItem( explainListObject );

        // íœ‚Ì‚Ý
        if( null != skillDeleteAction ) {
            // Without a delete callback the window is view-only and no button is added.
            UnityEngine.Object prefabObject = ResourceManager.Load( "SIM/MonsterCardWindow/MonsterCardSkillContentWindowButtonPrefab" );
            GameObject buttonObject = UnityEngine.Object.Instantiate(prefabObject) as GameObject;
            MonsterCardSkillContentWindowButtonScript buttonScript = buttonObject.GetComponent<MonsterCardSkillContentWindowButtonScript>();
            buttonScript.Initialize( skillData.name, () => {
                DeleteSkill();
            } );
            m_ScrollList.AddItem( buttonObject );
        }

        // ‰º‚ªœ‚¦‚é‚Ì‚Å–îˆóÝ’u
        if( m_ScrollList.ContentExtents > m_ScrollList.viewableArea.y ) {
            // The arrow slider is added only when the list content is taller than its visible
            // height.
            instantiateArrowSlider( this.transform );
        }
    }

    public void CloseWindow()
    {
        QuitManager.UnregisterBackDelegate( CloseWindow );
        QuitManager.PopBackDelegate();

        // The close callback also runs after a deletion, since DeleteSkill ends here.
        if( m_CloseAction != null ) m_CloseAction();
        UnityEngine.Object.Destroy( this.gameObject );
    }

    //--------------------------------------------------------------------------------------------------
    //  ƒCƒ“ƒXƒ^ƒ“ƒX¶¬ŠÖ˜A
    //--------------------------------------------------------------------------------------------------
    void instantiateBaseWindow( Transform parentTransform )
    {
        // •\Ž¦
        UnityEngine.Object genericWindowPrefab = ResourceManager.Load("Window/GenericWindow");
        UnityEngine.GameObject genericWindow = UnityEngine.Object.Instantiate(genericWindowPrefab) as GameObject;
        genericWindow.transform.parent = parentTransform;
        genericWindow.transform.position = parentTransform.position;
        genericWindow.transform.Translate( 0.0f, 0.0f, 0.0f );

        GenericWindow scriptWindow  = genericWindow.GetComponent<GenericWindow>();
        scriptWindow.m_WindowSize                   = new Vector2( 644.0f, 495.0f );
        scriptWindow.m_IsBgPlate                    = true;
        scriptWindow.m_ButtonType                   = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
        scriptWindow.m_Text                         = string.Empty;

        // Â‚¶‚éƒ{ƒ^ƒ“
        UIButton buttonClose    = genericWindow.transform.FindChild("CloseButton").GetComponent<UIButton>();
        buttonClose.scriptWithMethodToInvoke        = this;
        // The button is bound by method name, so CloseWindow must keep this name.
        buttonClose.methodToInvoke                  = "CloseWindow";
    }

    public GameObject instantiateListItem(string text)
    {
        // \¬—vfOBJ¶¬
        UnityEngine.Object prefabObject = ResourceManager.Load( "SIM/MonsterCardWindow/MonsterCardSkillContentWindowListItemPrefab" );
        GameObject listItemObject = UnityEngine.Object.Instantiate(prefabObject) as GameObject;

        // \¬‚ÌÚ×Ý’è
        // ‰üsŠÖ˜A‚È‚ç…•½‚É
        text = text.Replace( "<BR>", "\n" );
        MonsterCardSkillContentWindowListItemScript listItemScript = listItemObject.GetComponent<MonsterCardSkillContentWindowListItemScript>();
        // Line breaks come from the <BR> markers replaced just above, and the item wraps at the
        // scroll list's visible width.
        listItemScript.Setup( text, m_ScrollList.viewableArea.x );
        return listItemObject;
    }

    void instantiateArrowSlider( Transform parentTransform )
    {
        // \¬—vfOBJ¶¬
        GameObject sliderObject = UnityEngine.Object.Instantiate(m_ArrowSliderPrefab) as GameObject;
        sliderObject.transform.parent = parentTransform;
        sliderObject.transform.position = parentTransform.position;

        // \¬‚ÌÚ×Ý’è
        ArrowSliderScript script = sliderObject.GetComponent<ArrowSliderScript>();
        script.m_SnapScrollList = true;
        // The slider is sized to the list's visible height and follows the list. It takes this
        // window's layer so that it draws along with it.
        script.m_AutoLength     = m_ScrollList.viewableArea.y;
        script.ScrollList       = m_ScrollList;

        GameObjectUtility.SetLayerRecursively( sliderObject.transform, parentTransform.gameObject.layer );
    }

    void DeleteSkill()
    {
        if( null != m_SkillDeleteAction ) {
            // Needs m_Monster.uniqData to be set, because the unique id comes from it.
            m_SkillDeleteAction( m_Monster.uniqData.u_id, m_Monster.skills[m_SkillIndex].id );
        }
        CloseWindow();
    }
}
