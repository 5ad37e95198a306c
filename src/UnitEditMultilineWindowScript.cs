/*
 * Shows a modal message window that can hold several lines of text, built from the shared
 * GenericWindow prefab as a child of this object. One public OpenWindow stores OK and cancel
 * callbacks along with user data, and the other stores a parameterless OK callback. Both go
 * through the private builder, which pushes a back-key frame, wires the buttons to TapOk or
 * TapCancel by method name, and splits the message into lines for m_TextArea. Either tap handler
 * undoes the back-key registration, runs its stored callback and destroys this object, so each
 * window answers once.
 */
using UnityEngine;
using System;
using UnitEditCommonDefine;

/// <summary>
/// 改行込み説明ウィンドウ 
/// </summary>
public class UnitEditMultilineWindowScript : MonoBehaviour
{
    /// <summary>
    /// OKボタン押下時のアクション
    /// </summary>
    private System.Action<UserData> m_OkAction = null;

    /// <summary>
    /// キャンセルボタン押下時のアクション
    /// </summary>
    private System.Action<UserData> m_CancelAction = null;

    /// <summary>
    /// OKボタン押下時のアクション(引数なしのタイプ)
    /// </summary>
    private System.Action m_OkNoData = null;

    /// <summary>
    /// ユーザーデータ
    /// </summary>
    private UserData m_UserData = null;

    /// <summary>
    /// GenericWindow
    /// </summary>
    private GameObject m_GenericWindow = null;

    /// <summary>
    /// メッセージ
    /// </summary>
    public ReportTextAreaSystemScript m_TextArea;

    /// <summary>
    /// ウィンドウを開く(OK、キャンセル)
    /// </summary>
    /// <param name="message">メッセージ</param>
    /// <param name="okAction">OKボタンアクション</param>
    /// <param name="cancelAction">キャンセルボタンアクション</param>
    /// <param name="userData">ユーザーデータ</param>
    public void OpenWindow(string message, System.Action<UserData> okAction, System.Action<UserData> cancelAction, UserData userData)
    {
        // The callbacks and user data are kept in fields because the buttons only reach this
        // object later, through TapOk or TapCancel.
        this.m_OkAction = okAction;
        this.m_CancelAction = cancelAction;
        this.m_UserData = userData;

        this.OpenWindow(message, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL);
    }

    /// <summary>
    /// ウィンドウを開く(OKのみ)
    /// </summary>
    /// <param name="message">メッセージ</param>
    /// <param name="action">OKボタンアクション</param>
    public void OpenWindow(string message, System.Action action)
    {
        // Only the parameterless callback is set here. TapOk invokes m_OkAction and m_OkNoData in
        // turn, whichever is non-null.
        this.m_OkNoData = action;

        this.OpenWindow(message, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK);
    }

    /// <summary>
    /// ウィンドウを開く
    /// </summary>
    /// <param name="message">メッセージ</param>
    /// <param name="buttonType">ボタンタイプ</param>
    private void OpenWindow(string message, GenericWindow.WINDOW_BUTTON_TYPE buttonType)
    {
        // バックキー設定   
        QuitManager.PushBackDelegate();
        // The back key is routed to TapCancel even for the OK-only window. On an instance opened
        // only that way, m_CancelAction is null, so the back key just closes the window.
        QuitManager.RegisterBackDelegate(TapCancel);

        UnityEngine.Object genericWindow = ResourceManager.Load("Window/GenericWindow");
        this.m_GenericWindow = GameObject.Instantiate(genericWindow) as GameObject;
        // The window is parented under this object, so destroying this.gameObject in the tap
        // handlers also removes the window.
        this.m_GenericWindow.transform.parent = this.transform;
        this.m_GenericWindow.transform.position = this.transform.position;
        // The frame is fixed at 640x480 for both button types.
        Vector2 windowSize = new Vector2(640f, 480f);

        GenericWindow genericWindowScript = this.m_GenericWindow.GetComponent<GenericWindow>();
        genericWindowScript.m_WindowSize    = windowSize;
        genericWindowScript.m_IsBgPlate     = true;
        genericWindowScript.m_ButtonType    = buttonType;
        genericWindowScript.m_IsCloseButton = false;

        // キャンセルボタン
        if (buttonType == GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL)
        {
            // The cancel button is looked up by its child name only for OK_CANCEL, since the
            // OK-only layout is not asked for it.
            UIButton uiButton = this.m_GenericWindow.transform.FindChild("CancelButton").GetComponent<UIButton>();
            uiButton.scriptWithMethodToInvoke = this;
            // The button calls back by method name, so this string must match the TapCancel
            // method.
            uiButton.methodToInvoke = "TapCancel";
        }

        // OKボタン
        {
            UIButton uiButton = this.m_GenericWindow.transform.FindChild("OkButton").GetComponent<UIButton>();
            uiButton.scriptWithMethodToInvoke = this;
            uiButton.methodToInvoke = "TapOk";
        }

        {
            // The message goes through HTMLUtility.ProcessNewLine before it is split on '\n'. Each
            // piece becomes one entry of Texts, so "A\nB" gives two lines.
            message = HTMLUtility.ProcessNewLine(message);
            m_TextArea.Texts = message.Split('\n');
        }
    }

    /// <summary>
    /// キャンセルボタンタップ
    /// </summary>
    private void TapCancel()
    {
        // Unregistering and then popping reverses the push-then-register order in OpenWindow,
        // which keeps the QuitManager stack balanced.
        QuitManager.UnregisterBackDelegate(TapCancel);
        QuitManager.PopBackDelegate();
        if (this.m_CancelAction != null)
        {
            // The callback runs before Destroy, and Unity defers the actual destruction to the end
            // of the frame.
            this.m_CancelAction(this.m_UserData);
        }
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// OKボタンタップ
    /// </summary>
    private void TapOk()
    {
        // The back-key handler registered was TapCancel, so that is the one removed here as well.
        QuitManager.UnregisterBackDelegate(TapCancel);
        QuitManager.PopBackDelegate();
        if (this.m_OkAction != null)
        {
            this.m_OkAction(this.m_UserData);
        }
        if (this.m_OkNoData != null)
        {
            this.m_OkNoData();
        }
        GameObject.Destroy(this.gameObject);
    }
}
