/*
 * Shows an award's description in a popup. Set builds a GenericWindow as a child at this object's
 * position, sized 384 by 384 with a background plate and no standard buttons. It fills the window
 * with the award's message, centers the text, points the close button at CloseWindow and shows the
 * award name as the title. Awake registers CloseWindow as the back handler, so the back action
 * also closes the popup; CloseWindow unregisters it and destroys this object.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ProfileTopAwardInfoWindowScript : MonoBehaviour
{
    public SimpleSpriteSystemFont m_Title;
    protected SIM_Award m_Award;

    private void Centering(GenericWindow window)
    {
        // For example, a 384-wide window with a 300-wide text area gives an x offset of 42, and a
        // height of 384 with a text height of 300 gives a y offset of -42.
        window.m_SystemFontSpriteOffset.x = (window.m_WindowSize.x - window.m_SystemFontSprite.m_TextAreaSize.x) / 2.0f;
        window.m_SystemFontSpriteOffset.y = (-window.m_WindowSize.y + window.m_SystemFontSprite.m_TextAreaSize.y) / 2.0f;
    }
    
    public void Set(SIM_Award award)
    {
        m_Award = award;

        
        //--------------------------------
        // 汎用ウィンドウ
        GameObject objGenericWindow = Instantiate(ResourceManager.Load("Window/GenericWindow")) as GameObject;
        if( objGenericWindow == null )
        {
            return;
        }
            
        objGenericWindow.transform.parent   = base.transform;
        objGenericWindow.transform.position = base.transform.position;
        
        GenericWindow genericWindow = objGenericWindow.GetComponent<GenericWindow>();

        // ウィンドウサイズ。
        genericWindow.m_WindowSize = new Vector2( 384.0f, 384.0f );
        genericWindow.m_IsBgPlate = true;
        genericWindow.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;

        // 文字列
        genericWindow.m_Text = HTMLUtility.ProcessNewLine(m_Award.msg_now_1);
        this.Centering(genericWindow);

        // ボタン
        //--------------------
        UIButton buttonOK = genericWindow.m_CloseButtonObject.GetComponent<UIButton>();
        buttonOK.scriptWithMethodToInvoke = this;
        buttonOK.methodToInvoke = "CloseWindow";

        //設定
        m_Title.m_Text = m_Award.name;
        m_Title.SetText();
    }

    private void Awake()
    {
        QuitManager.RegisterBackDelegate(CloseWindow);
    }
    
    private void CloseWindow()
    {
        QuitManager.UnregisterBackDelegate(CloseWindow);
        Destroy(this.gameObject);
    }
}
