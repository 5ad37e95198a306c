/*
 * Shows an OK/cancel confirmation window built from the GenericWindow prefab, with text chosen by
 * a MessageType and bracketed tokens filled from userData or a Wildcard. OpenWindow pushes a
 * back-key frame mapped to TapCancel, stores the callbacks and user data, builds the localized
 * message from MLTable, sizes the window, and wires the buttons to TapOk or TapCancel by name. For
 * the CP retry type it also places a CP-cost label on the OK button. Each tap handler undoes the
 * back-key registration, calls its callback with the stored user data, and destroys this object
 * along with the child window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnitEditCommonDefine;

/// <summary>
/// OK、Cancelウィンドウ
/// </summary>
public class UnitEditOkCancelWindowScript : MonoBehaviour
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
    /// ユーザーデータ
    /// </summary>
    private UserData m_UserData = null;

    /// <summary>
    /// GenericWindow
    /// </summary>
    private GameObject m_GenericWindow = null;

    /// <summary>
    /// ウィンドウを開く
    /// </summary>
    /// <param name="messageType">メッセージタイプ</param>
    /// <param name="okAction">OKボタンが押されたときのアクション</param>
    /// <param name="cancelAction">CANCELボタンが押されたときのアクション</param>
    public void OpenWindow(MessageType messageType, System.Action<UserData> okAction, System.Action<UserData> cancelAction, UserData userData, Wildcard wildcard)
    {
        // バックキー設定
        QuitManager.PushBackDelegate();
        // Pressing the back key acts as cancel for every message type.
        QuitManager.RegisterBackDelegate(TapCancel);

        this.m_OkAction = okAction;
        this.m_CancelAction = cancelAction;
        this.m_UserData = userData;

        UnityEngine.Object genericWindow = ResourceManager.Load("Window/GenericWindow");
        this.m_GenericWindow = GameObject.Instantiate(genericWindow) as GameObject;
        this.m_GenericWindow.transform.parent = this.transform;
        this.m_GenericWindow.transform.position = this.transform.position;
        // windowSize is the text area and genericWindowSize is the outer frame. Both default to
        // 512x256 and 552x330, and a few message types enlarge them below.
        Vector2 windowSize = new Vector2(512f, 256f);
        // A message type with no case in the switch leaves this empty, and the window shows no
        // text.
        string messageText = string.Empty;
        Vector2 genericWindowSize = new Vector2(552f, 330f);
        switch (messageType)
        {
            case MessageType.Remove:
                {
                    // Remove takes the monster from userData.cardData rather than from wildcard.
                    // Its name comes from GetMonsterAwakeName with its awake level and edition
                    // type, where a missing edition is passed as type 0.
                    MonsterDataBase.Monster monsterData = AppGlobal.GetMonster((int)userData.cardData.MonsterData.GetMonsterId());
                    SIM_Monster     simMonster      = userData.cardData.MonsterData.GetSimMonster();
                    string          monsterName     = AppGlobal.GetMonsterAwakeName(monsterData.name, simMonster.uniqData.awake_level, simMonster.edition != null ? simMonster.edition.type : 0);

                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.message_one);
                    messageText = messageText.Replace("[MONSTER_01]", monsterName);
                }
                break;
            case MessageType.Replace:
                {
                    // Only non-null slots of the unit are collected, so gaps close up and index 0
                    // is the first filled slot. The indexing below needs at least one such card.
                    List<UnitEditMonsterData> unitEditMonsterDataList = new List<UnitEditMonsterData>();
                    foreach (CardData cardData in userData.unitFormData.cardDataArray)
                    {
                        if (cardData != null)
                        {
                            unitEditMonsterDataList.Add(cardData.MonsterData);
                        }
                    }
                    // When there are at least two members, the second is shown as the one being
                    // replaced only if the first has HP at most 100 and the second above 100. HPs
                    // of 80 and 150 pick index 1, while 120 and 150 keep index 0.
                    int replaceIndex = 0;
                    if (unitEditMonsterDataList.Count >= 2)
                    {
                        if ((unitEditMonsterDataList[0].GetHP() <= 100) && (unitEditMonsterDataList[1].GetHP() > 100))
                        {
                            replaceIndex = 1;
                        }
                    }
                    else
                    {
                        replaceIndex = 0;
                    }
                    MonsterDataBase.Monster leftMonsterData0 = AppGlobal.GetMonster((int)unitEditMonsterDataList[replaceIndex].GetMonsterId());
                    // The right-hand name is the incoming card from userData.cardData, and the
                    // left-hand name is the member chosen above.
                    MonsterDataBase.Monster rightMonsterData = AppGlobal.GetMonster((int)userData.cardData.MonsterData.GetMonsterId());

                    SIM_Monster leftSimMonster0 = unitEditMonsterDataList[replaceIndex].GetSimMonster();
                    SIM_Monster rightSimMonster = userData.cardData.MonsterData.GetSimMonster();

                    string leftMonsterName0 = AppGlobal.GetMonsterAwakeName(leftMonsterData0.name, leftSimMonster0.uniqData.awake_level, leftSimMonster0.edition != null ? leftSimMonster0.edition.type : 0);
                    string rightMonsterName = AppGlobal.GetMonsterAwakeName(rightMonsterData.name, rightSimMonster.uniqData.awake_level, rightSimMonster.edition != null ? rightSimMonster.edition.type : 0);
                    // [MONSTER_01] receives the outgoing member and [MONSTER_02] the incoming one.
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.Replace);
                    messageText = messageText.Replace("[MONSTER_01]", leftMonsterName0);
                    messageText = messageText.Replace("[MONSTER_02]", rightMonsterName);
                }
                break;
            case MessageType.SkillUpCP:
                {
                    // The CP and DP upgrade confirmations fill the same four tokens and differ
                    // only in their message key.
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.Upgrade_ConfirmCP);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    messageText = messageText.Replace("[SKILL_01]", wildcard.skillName1);
                    messageText = messageText.Replace("[VALUE_01]", wildcard.value1);
                    messageText = messageText.Replace("[CARD_01]", wildcard.cardNum);
                }
                break;
            case MessageType.SkillUpDP:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.Upgrade_ConfirmDP);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    messageText = messageText.Replace("[SKILL_01]", wildcard.skillName1);
                    messageText = messageText.Replace("[VALUE_01]", wildcard.value1);
                    messageText = messageText.Replace("[CARD_01]", wildcard.cardNum);
                }
                break;
            case MessageType.SkillLearnCP:
                {
                    // Learning by CP fills two monster names, a skill name and value1, and may
                    // then append an extra-cost line.
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.MoveSkillCP);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    messageText = messageText.Replace("[MONSTER_02]", wildcard.monsterName2);
                    messageText = messageText.Replace("[SKILL_01]", wildcard.skillName1);
                    messageText = messageText.Replace("[VALUE_01]", wildcard.value1);
                    // The extra line is added only when value2 is non-empty and this is not a
                    // retry. Reading Length requires value2 to be non-null. The added text
                    // enlarges the frame to 600x400 and the text area to 512x512.
                    if (wildcard.value2.Length > 0 && wildcard.retry == false)
                    {
                        string extraCpMessage = "<cred>" + MLTable.GetString((ushort)CommonDefine.MessageKey.ExtraCp) + "^<cred>";
                        // The token is replaced within the appended piece alone, so its [VALUE_01]
                        // takes value2 while the main text's [VALUE_01] already took value1.
                        messageText += extraCpMessage.Replace("[VALUE_01]", wildcard.value2);
                        genericWindowSize = new Vector2(600f, 400f);
                        windowSize = new Vector2(512f, 512f);
                    }
                }
                break;
            case MessageType.SkillLearnDP:
                {
                    // The DP variant never appends the extra-cost line and keeps the default
                    // sizes.
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.MoveSkillDP);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    messageText = messageText.Replace("[MONSTER_02]", wildcard.monsterName2);
                    messageText = messageText.Replace("[SKILL_01]", wildcard.skillName1);
                    messageText = messageText.Replace("[VALUE_01]", wildcard.value1);
                }
                break;
            case MessageType.MonsterAwake:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.UnitEvo);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    messageText = messageText.Replace("[CARD_01]", wildcard.cardNum);
                }
                break;
            case MessageType.Create:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.UnitLaboConfirm);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    messageText = messageText.Replace("[VALUE_01]", wildcard.value1);
                    messageText = messageText.Replace("[TIME_01]", wildcard.time);
                }
                break;
            case MessageType.CreateCancel:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.Msg_UnitFromgeConfirm);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                }
                break;
            case MessageType.Delete:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.UnitDelete);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    // The crystal amount comes from UnitEditApplicationScript and is formatted
                    // with "N0", which adds group separators and no decimals; 12345 shows as
                    // "12,345" in an en-US culture.
                    messageText = messageText.Replace("[CRYSTAL_01]", UnitEditApplicationScript.GetMonsterDeleteGetCrystal().ToString("N0"));
                }
                break;
            case MessageType.StatusUp:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.UnitAlterDecision);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                }
                break;
            case MessageType.StatusReset:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.UnitAlterCancel);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    // The CP cost of the reset is formatted the same way as the crystal amount
                    // above.
                    messageText = messageText.Replace("[CP_01]", UnitEditApplicationScript.GetStatusResetUseCp().ToString("N0"));
                }
                break;
            case MessageType.UnitAutoSet:
                {
                    // This message has no tokens to fill.
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.AutoPartyConfirm);
                }
                break;
            case MessageType.DuelEntry:
                {
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.Duel_EntryConfirm);
                    // Only the frame grows, to 600x360, while the text area stays at 512x256.
                    genericWindowSize = new Vector2(600f, 360f);
                }
                break;
            case MessageType.SkillLearnCPRetry:
                {
                    // The retry text fills three tokens, and the same value1 is shown again on the
                    // CP button added at the end.
                    messageText = MLTable.GetString((ushort)CommonDefine.MessageKey.MoveSkillRetry);
                    messageText = messageText.Replace("[MONSTER_01]", wildcard.monsterName1);
                    messageText = messageText.Replace("[SKILL_01]", wildcard.skillName1);
                    messageText = messageText.Replace("[VALUE_01]", wildcard.value1);
                }
                break;
        }

        // The button type is always OK_CANCEL here, so both buttons exist for the FindChild
        // lookups below.
        GenericWindow genericWindowScript = this.m_GenericWindow.GetComponent<GenericWindow>();
        genericWindowScript.m_WindowSize = genericWindowSize;
        genericWindowScript.m_IsBgPlate = true;
        genericWindowScript.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL;
        genericWindowScript.m_IsCloseButton = false;
        // The text goes straight into the generic window, unlike the multiline window, which
        // writes to its own text area.
        genericWindowScript.m_Text = messageText;

        // キャンセルボタン
        {
            UIButton uiButton = this.m_GenericWindow.transform.FindChild("CancelButton").GetComponent<UIButton>();
            uiButton.scriptWithMethodToInvoke = this;
            uiButton.methodToInvoke = "TapCancel";
        }

        // OKボタン
        {
            UIButton uiButton = this.m_GenericWindow.transform.FindChild("OkButton").GetComponent<UIButton>();
            uiButton.scriptWithMethodToInvoke = this;
            uiButton.methodToInvoke = "TapOk";
        }

        // サイズ
        {
            // The text area size is applied to the prefab's child named "SimpleSpriteSystemFont".
            SimpleSpriteSystemFont simpleSpriteSystemFont = this.m_GenericWindow.transform.FindChild("SimpleSpriteSystemFont").GetComponent<SimpleSpriteSystemFont>();
            simpleSpriteSystemFont.m_TextAreaSize = windowSize;
        }


        // cp使用リトライボタン用
        if (messageType == MessageType.SkillLearnCPRetry)
        {
            // For the retry type, a CP button prefab is instantiated and laid over the OK button.
            UnityEngine.Object unitEditCPButton = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditCPButton");
            GameObject unitEditCPButtonGameObject = GameObject.Instantiate(unitEditCPButton) as GameObject;
            SpriteText spriteText = unitEditCPButtonGameObject.GetComponentInChildren<SpriteText>();
            // The label's [VALUE_01] takes value1, the same amount shown in the retry message.
            spriteText.Text = MLTable.GetString((ushort)CommonDefine.MessageKey.CpButton).Replace("[VALUE_01]", wildcard.value1);

            UIButton button = m_GenericWindow.transform.FindChild("OkButton").GetComponent<UIButton>();
            // The OK button's own text is cleared so that only the overlaid label shows. The
            // button still calls TapOk.
            button.Text = string.Empty;
            // Parenting under the OK button places the label at the button with a small z offset,
            // and it is destroyed together with the window.
            unitEditCPButtonGameObject.transform.parent = button.transform;
            unitEditCPButtonGameObject.transform.localPosition = new Vector3(0, 0f, -0.1f);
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
            this.m_CancelAction(this.m_UserData);
        }
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// OKボタンタップ
    /// </summary>
    private void TapOk()
    {
        QuitManager.UnregisterBackDelegate(TapCancel);
        QuitManager.PopBackDelegate();
        if (this.m_OkAction != null)
        {
            // The same user data given to OpenWindow is handed back, so the caller can tell which
            // card or unit was confirmed.
            this.m_OkAction(this.m_UserData);
        }
        GameObject.Destroy(this.gameObject);
    }
}
