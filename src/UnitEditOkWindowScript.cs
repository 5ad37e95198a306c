/*
 * Shows an OK-only notice window from the GenericWindow prefab, with localized text chosen by a
 * MessageType and tokens filled from a Wildcard. OpenWindow pushes a back-key frame whose handler
 * is TapOk, builds the message, fixes the window size, and wires the OK button to TapOk by name.
 * TapOk reverses the back-key registration, runs the optional callback, and destroys this object
 * together with the child window.
 */
using UnityEngine;
using System;
using UnitEditCommonDefine;

/// <summary>
/// OKウィンドウスクリプト
/// </summary>
public class UnitEditOkWindowScript : MonoBehaviour
{
    /// <summary>
    /// GenericWindow
    /// </summary>
    private GameObject m_GenericWindow = null;

    /// <summary>
    /// OKボタンが押されたときのアクション
    /// </summary>
    private System.Action m_OkAction = null;
    
    /// <summary>
    /// ウィンドウを開く
    /// </summary>
    /// <param name="messageType">メッセージタイプ</param>
    public void OpenWindow(MessageType messageType, System.Action action, Wildcard wildcard)
    {
        QuitManager.PushBackDelegate();
        // The back key is mapped to TapOk, so pressing back dismisses the notice and still runs
        // the OK callback.
        QuitManager.RegisterBackDelegate(TapOk);

        UnityEngine.Object genericWindow = ResourceManager.Load("Window/GenericWindow");
        this.m_GenericWindow = GameObject.Instantiate(genericWindow) as GameObject;
        // The callback is stored before any button can be tapped, and it may be null.
        this.m_OkAction = action;
        this.m_GenericWindow.transform.parent = this.transform;
        this.m_GenericWindow.transform.position = this.transform.position;
        // A message type with no case below leaves this empty, so the notice shows no text.
        string messageText = string.Empty;

        switch (messageType)
        {
            case MessageType.SkillDelete:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.Msg_ForgetSkillDecision);
                    // A skill deletion notice only names the skill.
                    messageText = messageText.Replace("[SKILL_01]", wildcard.skillName1);
                }
                break;
            case MessageType.SkillUpSccess:
                {
                    // A plain success fills three tokens, and the level-up variant below adds
                    // [VALUE_02] and [VALUE_03].
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.UnitAdvanceSuccess);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    messageText = messageText.Replace("[SKILL_01]", wildcard.skillName1);
                    messageText = messageText.Replace("[VALUE_01]", wildcard.value1);
                }
                break;
            case MessageType.SkillUpSccessLvUp:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.UnitAdvanceSkillUp);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    messageText = messageText.Replace("[SKILL_01]", wildcard.skillName1);
                    messageText = messageText.Replace("[VALUE_01]", wildcard.value1);
                    messageText = messageText.Replace("[VALUE_02]", wildcard.value2);
                    messageText = messageText.Replace("[VALUE_03]", wildcard.value3);
                }
                break;
            case MessageType.SkillUpGreatSuccess:
                {
                    // The great-success messages mirror the success ones and differ only in their
                    // message keys.
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.UnitAdvanceGreatSuccess);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    messageText = messageText.Replace("[SKILL_01]", wildcard.skillName1);
                    messageText = messageText.Replace("[VALUE_01]", wildcard.value1);
                }
                break;
            case MessageType.SkillUpGreatSuccessLvUp:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.UnitAdvanceGreatSuccessLevelUp);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    messageText = messageText.Replace("[SKILL_01]", wildcard.skillName1);
                    messageText = messageText.Replace("[VALUE_01]", wildcard.value1);
                    messageText = messageText.Replace("[VALUE_02]", wildcard.value2);
                    messageText = messageText.Replace("[VALUE_03]", wildcard.value3);
                }
                break;
            case MessageType.SkillLearnSuccess:
                {
                    // Learning success and failure fill the same two tokens and differ only in
                    // their message key.
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.MoveSkillSuccess);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    messageText = messageText.Replace("[SKILL_01]", wildcard.skillName1);
                }
                break;
            case MessageType.SkillLearnFailure:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.MoveSkillFail);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    messageText = messageText.Replace("[SKILL_01]", wildcard.skillName1);
                }
                break;
            case MessageType.MonsterAwakeExpUp:
                {
                    // Tokens do not map to wildcard fields by position: here [VALUE_03] is filled
                    // from value5.
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.UnitEvoExpUp);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    messageText = messageText.Replace("[VALUE_01]", wildcard.value1);
                    messageText = messageText.Replace("[VALUE_02]", wildcard.value2);
                    messageText = messageText.Replace("[VALUE_03]", wildcard.value5);
                }
                break;
            case MessageType.MonsterAwakeSkillLvMaxUp:
                {
                    // This message uses all five values, each in its matching token.
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.UnitEvoSkillMax);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    messageText = messageText.Replace("[SKILL_01]", wildcard.skillName1);
                    messageText = messageText.Replace("[VALUE_01]", wildcard.value1);
                    messageText = messageText.Replace("[VALUE_02]", wildcard.value2);
                    messageText = messageText.Replace("[VALUE_03]", wildcard.value3);
                    messageText = messageText.Replace("[VALUE_04]", wildcard.value4);
                    messageText = messageText.Replace("[VALUE_05]", wildcard.value5);
                }
                break;
            case MessageType.MonsterAwakeLvMax:
                {
                    // This message fills two monster names and two skill names, and maps
                    // [VALUE_01] to value4 and [VALUE_02] to value5.
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.UnitEvoMax);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    messageText = messageText.Replace("[MONSTER_02]", wildcard.monsterName2);
                    messageText = messageText.Replace("[SKILL_01]", wildcard.skillName1);
                    messageText = messageText.Replace("[SKILL_02]", wildcard.skillName2);
                    messageText = messageText.Replace("[VALUE_01]", wildcard.value4);
                    messageText = messageText.Replace("[VALUE_02]", wildcard.value5);
                }
                break;
            case MessageType.Tutorial1:
                {
                    // The tutorial, synthesis and error notices that follow use fixed text with no
                    // tokens.
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.Tutorial_Sim_01);
                }
                break;
            case MessageType.Tutorial2:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.Tutorial_Sim_02);
                }
                break;
            case MessageType.Tutorial3:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.Tutorial_Sim_03);
                }
                break;
            case MessageType.Tutorial4:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.Tutorial_Sim_04);
                }
                break;
            case MessageType.SysnthTutorial1:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.CombPlanation01);
                }
                break;
            case MessageType.SysnthTutorial2:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.CombPlanation02);
                }
                break;
            case MessageType.SysnthTutorial3:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.CombPlanation03);
                }
                break;
            case MessageType.SysnthTutorial4:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.CombPlanation04);
                }
                break;
            case MessageType.SysnthTutorialError1:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.CombError01);
                }
                break;
            case MessageType.SysnthTutorialError2:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.CombError02);
                }
                break;
            case MessageType.MonsterAwakeErrorOver:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.MsgCombMaxOver);
                }
                break;
            case MessageType.MonsterAwakeErrorIncrease:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.MsgCombMaxIncrease);
                }
                break;
            case MessageType.MonsterAwakeErrorVariation:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.MsgCombMaxVariation);
                }
                break;
			case MessageType.MonsterAwakeOnlyMarkOne:
				{
					messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.SameMarkCombError);
				}
				break;
		}

        GenericWindow genericWindowScript = this.m_GenericWindow.GetComponent<GenericWindow>();
        // The frame and text area sizes are the same for every message type, unlike the OK/cancel
        // window, which can grow.
        genericWindowScript.m_WindowSize        = new Vector2(552f, 330f);
        genericWindowScript.m_IsBgPlate         = true;
        // Only the OK button exists in this layout, so it is the only button wired below.
        genericWindowScript.m_ButtonType        = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
        genericWindowScript.m_IsCloseButton     = false;
        genericWindowScript.m_Text              = messageText;

        // OKボタン
        {
            UIButton uiButton = this.m_GenericWindow.transform.FindChild("OkButton").GetComponent<UIButton>();
            uiButton.scriptWithMethodToInvoke = this;
            uiButton.methodToInvoke = "TapOk";
        }


        // サイズ
        {
            SimpleSpriteSystemFont simpleSpriteSystemFont = this.m_GenericWindow.transform.FindChild("SimpleSpriteSystemFont").GetComponent<SimpleSpriteSystemFont>();
            simpleSpriteSystemFont.m_TextAreaSize = new Vector2(512f, 256f);
        }
    }

    /// <summary>
    /// OKボタンタップ
    /// </summary>
    private void TapOk()
    {
        // TapOk is the handler registered in OpenWindow, so it is the one removed before popping
        // the frame.
        QuitManager.UnregisterBackDelegate(TapOk);
        QuitManager.PopBackDelegate();
        if (this.m_OkAction != null)
        {
            this.m_OkAction();
        }
        GameObject.Destroy(this.gameObject);
    }
}
