/*
 * Shows a two-button confirmation built from the shared generic window and relays the choice.
 * OpenWindow stores the OK and cancel callbacks, fills the message for the given type and wires
 * both buttons to TapOk and TapCancel by method name. Each tap runs its callback and destroys this
 * object. While the window exists, TapCancel is also the back-key handler: it is registered in
 * OpenWindow and removed in OnDestroy.
 */
using UnityEngine;
using System;

public class MonsterCardMessageWindowScript : MonoBehaviour
{
    private Action m_OkAction;
    private Action m_CancelAction;
    
    private GameObject m_GenericWindow;

    public void OpenWindow( MonsterCardWindowCommonDefine.MessageType messageType, Action okAction, Action cancelAction, string skillName )
    {
        QuitManager.PushBackDelegate();
        // Pushing here and popping in OnDestroy keeps the previous back handler intact once this
        // window is gone.
        QuitManager.RegisterBackDelegate( TapCancel );

        m_OkAction = okAction;
        m_CancelAction = cancelAction;

        // •\Ž¦
        UnityEngine.Object genericWindowPrefab = ResourceManager.Load("Window/GenericWindow");
        this.m_GenericWindow = UnityEngine.Object.Instantiate(genericWindowPrefab) as GameObject;
        this.m_GenericWindow.transform.parent = this.transform;
        this.m_GenericWindow.transform.position = this.transform.position;

        // A message type other than the two handled leaves the text empty.
        string messageText = string.Empty;
        switch( messageType )
        {
            // Še”\—Í‚ðÁ‚µ‚Ü‚·‚©H
            case MonsterCardWindowCommonDefine.MessageType.Delete1:
                messageText = MLTable.GetString(280);   // “ü•¨‚â•’‹ï‚ÌŠo‚¦‚Ä‚¢‚é[SKILL_01]‚ðÁ‚µ‚Ü‚·‚©H
                // Only this prompt uses skillName; Delete2 shows its text unchanged.
                messageText = messageText.Replace( "[SKILL_01]", skillName );
                break;

            // ‚µ‚Ü‚·
            case MonsterCardWindowCommonDefine.MessageType.Delete2:
                messageText = MLTable.GetString(281);   // I‚ñ‚¾”\—Í‚Í•œ‚¦‚È‚¨‚¹‚Ü‚¹‚ñ‚ª—Ç‚¢‚Å‚·‚©H
                break;
        }

        GenericWindow scriptWindow = this.m_GenericWindow.GetComponent<GenericWindow>();
        scriptWindow.m_WindowSize       = new Vector2(552.0f, 330.0f);
        scriptWindow.m_IsBgPlate        = true;
        scriptWindow.m_ButtonType       = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL;
        scriptWindow.m_IsCloseButton    = false;
        scriptWindow.m_Text             = messageText;

        // –ß‚éƒ{ƒ^ƒ“
        UIButton buttonCancel = this.m_GenericWindow.transform.FindChild("CancelButton").GetComponent<UIButton>();
        buttonCancel.scriptWithMethodToInvoke = this;
        // The handler is found by name, so renaming TapCancel or TapOk disconnects the buttons
        // without any compile error.
        buttonCancel.methodToInvoke = "TapCancel";

        // OKƒ{ƒ^ƒ“
        UIButton buttonOk = this.m_GenericWindow.transform.FindChild("OkButton").GetComponent<UIButton>();
        buttonOk.scriptWithMethodToInvoke = this;
        buttonOk.methodToInvoke = "TapOk";

        // ƒeƒLƒXƒg‚Ì‚»‚ÌŒã‚Ì“ü—Í‚ÌÝ’è
        SimpleSpriteSystemFont scriptSystemFont = this.m_GenericWindow.transform.FindChild("SimpleSpriteSystemFont").GetComponent<SimpleSpriteSystemFont>();
        scriptSystemFont.m_TextAreaSize = new Vector2( 512.0f, 256.0f );
    }

    void OnDestroy()
    {
        QuitManager.UnregisterBackDelegate( TapCancel );
        QuitManager.PopBackDelegate();
    }

    //--------------------------------------------------------------------------------------------------
    //  ƒCƒxƒ“ƒgŠÖ”
    //--------------------------------------------------------------------------------------------------
    void TapCancel()
    {
        if( m_CancelAction != null ) m_CancelAction();

        // Destroying the object runs OnDestroy, which removes the back handler, so no separate
        // cleanup is needed here.
        Destroy( this.gameObject );
    }

    void TapOk()
    {
        // The callback runs before the destroy, and Unity defers Destroy to the end of the frame,
        // so the callback still sees this window alive.
        if( m_OkAction != null ) m_OkAction();

        Destroy( this.gameObject );
    }
}
