/*
 * Runs the bottom menu bar of the unit-edit scene: it shows one button group per mode and turns
 * tap handlers into scene actions. Start places the bar and picks the initial group from
 * UnitEditApplicationScript's mode and field values. Update keeps tutorial arrows current and
 * enables or disables the attack, entry, trial, raid and debris-raid buttons as their predicates
 * change. updateButtonActive swaps groups and reapplies those cached enable states. Entry, trial,
 * raid and debris-raid taps share m_Lock, and they leave the scene only after a successful result.
 */
using System;
using UnityEngine;

public class UnitEditMenuBarScript : MonoBehaviour
{
    public UICommon m_UiCommon;

    public Transform m_RootTransform;
    public Transform m_MenuButtonTransform;

    /// <summary>
    /// Every button that a group switch may hide. updateButtonActive deactivates all of them before
    /// enabling the chosen group.
    /// </summary>
    public UIButton[] m_AllButtonArray;

    public UIButton[] m_UnitButtonArray;
    public UIButton[] m_SkillButtonArray;
    public UIButton[] m_AttackButtonArray;
    public UIButton m_AttackButton;
    public UIButton[] m_EntryButtonArray;
    public UIButton m_EntryButton;
    public UIButton[] m_TrialButtonArray;
    public UIButton m_TrialButton;
    public UIButton[] m_RaidButtonArray;
    public UIButton m_RaidButton;
    public UIButton[] m_DebrisRaidButtonArray;
    public UIButton m_DebrisRaidButton;
    public UIButton m_SynthesisButton;

    /// <summary>
    /// Copied from UnitEditApplicationScript in Start and used as the fade-out target by the
    /// return, attack and entry handlers.
    /// </summary>
    private string m_BackSceneName = string.Empty;

    private enum Display {
        UnitEdit,
        SkillEdit,
        AttackEdit,
        ArenaEntry,
        ArenaTrial,
        ArenaRaid,
        ArenaDebrisRaid,
    }

    /// <summary>
    /// Last enable state pushed to each action button. All start false, Update calls
    /// SetControlState only when a predicate's value differs, and updateButtonActive reapplies
    /// these values after a group switch.
    /// </summary>
    private bool m_AttackEnableLast;
    private bool m_EntryEnableLast;
    private bool m_TrialEnableLast;
    private bool m_RaidEnableLast;
    private bool m_DebrisRaidEnableLast;

    /// <summary>
    /// Held from a tap on entry, trial, raid or debris raid until its callback runs. It blocks a
    /// second launch while one is in progress.
    /// </summary>
    private bool m_Lock;

    private void Start()
    {
        // 座標をカメラサイズにリサイズ
        float orthographicSize = AppGlobal.GetStandardOrthographicSize();
        // Sets y to minus the orthographic size, the bottom edge for a camera centred on zero. The
        // layout view uses the positive value.
        m_RootTransform.position = new Vector3(
            m_RootTransform.position.x,
            -orthographicSize,
            m_RootTransform.position.z
        );

        // 戻り先シーンを取得
        m_BackSceneName = UnitEditApplicationScript.BackSceneName;

        // モードによってボタンを初期化
        if( UnitEditApplicationScript.Mode == AppGlobal.ArenaTransition.Duel ) {
            ChangeButtonForArenaEntry();
        } else if( UnitEditApplicationScript.Mode == AppGlobal.ArenaTransition.Trial ) {
            ChangeButtonForArenaTrial();
        } else if( UnitEditApplicationScript.Mode == AppGlobal.ArenaTransition.Raid ) {
            ChangeButtonForArenaRaid();
        } else if( UnitEditApplicationScript.Mode == AppGlobal.ArenaTransition.DebrisRaid ) {
            ChangeButtonForArenaDebrisRaid();
        } else if( UnitEditApplicationScript.ToFieldId != 0 ) {
            ChangeButtonForAttackEdit();
        } else {
            ChangeButtonForUnitEdit();
        }
    }

    private void Update()
    {
        // Called every frame, whichever group is visible. The synthesis arrow only updates while
        // that button is active in the hierarchy.
        UnitEditApplicationScript.UpdateMenuButtonTutorialArrow( m_MenuButtonTransform );
        if( m_SynthesisButton.gameObject.activeInHierarchy ) {
            UnitEditApplicationScript.UpdateSymthesisButtonTutorialArrow( m_SynthesisButton.transform );
        }

        if( m_AttackButton.gameObject.activeInHierarchy ) {
            // Example: while IsAttack stays false, the cached false matches and nothing is called.
            // When it turns true the button is set to NORMAL once, and to DISABLED once more when
            // it turns false again.
            bool ae = UnitEditApplicationScript.IsAttack();
            if( m_AttackEnableLast != ae ) {
                m_AttackEnableLast = ae;
                m_AttackButton.SetControlState( ae ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
            }
        }

        if( m_EntryButton.gameObject.activeInHierarchy ) {
            bool ee = UnitEditApplicationScript.IsEntry();
            if( m_EntryEnableLast != ee ) {
                m_EntryEnableLast = ee;
                m_EntryButton.SetControlState( ee ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
            }
        }

        if( m_TrialButton.gameObject.activeInHierarchy ) {
            bool te = UnitEditApplicationScript.IsTrial();
            if( m_TrialEnableLast != te ) {
                m_TrialEnableLast = te;
                m_TrialButton.SetControlState( te ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
            }
        }

        if( m_RaidButton.gameObject.activeInHierarchy ) {
            bool re = UnitEditApplicationScript.IsRaid();
            if( m_RaidEnableLast != re ) {
                m_RaidEnableLast = re;
                m_RaidButton.SetControlState( re ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
            }
        }

        if( m_DebrisRaidButton.gameObject.activeInHierarchy ) {
            bool de = UnitEditApplicationScript.IsDebrisRaid();
            if( m_DebrisRaidEnableLast != de ) {
                m_DebrisRaidEnableLast = de;
                m_DebrisRaidButton.SetControlState( de ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
            }
        }
    }

    public void ChangeButtonForUnitEdit()
    {
        updateButtonActive( Display.UnitEdit );
    }

    public void ChangeButtonForSkillEdit()
    {
        updateButtonActive( Display.SkillEdit );
    }

    public void ChangeButtonForAttackEdit()
    {
        updateButtonActive( Display.AttackEdit );
    }

    public void ChangeButtonForArenaEntry()
    {
        updateButtonActive( Display.ArenaEntry );
    }

    public void ChangeButtonForArenaTrial()
    {
        updateButtonActive( Display.ArenaTrial );
    }

    public void ChangeButtonForArenaRaid()
    {
        updateButtonActive( Display.ArenaRaid );
    }

    public void ChangeButtonForArenaDebrisRaid()
    {
        updateButtonActive( Display.ArenaDebrisRaid );
    }

    /// <summary>
    /// Switches the visible group in three steps: hide every button, show the group for the given
    /// display, then give the action buttons their cached enable state.
    /// </summary>
    private void updateButtonActive( Display display )
    {
        // ボタンを一斉に消す
        setActive( m_AllButtonArray, false );

        // ボタンを表示
        switch( display ) {
        case Display.UnitEdit:
            setActive( m_UnitButtonArray, true );
            break;
        case Display.SkillEdit:
            setActive( m_SkillButtonArray, true );
            break;
        case Display.AttackEdit:
            setActive( m_AttackButtonArray, true );
            break;
        case Display.ArenaEntry:
            setActive( m_EntryButtonArray, true );
            break;
        case Display.ArenaTrial:
            setActive( m_TrialButtonArray, true );
            break;
        case Display.ArenaRaid:
            setActive( m_RaidButtonArray, true );
            break;
        case Display.ArenaDebrisRaid:
            setActive( m_DebrisRaidButtonArray, true );
            break;
        }

        // ボタンの反映
        if( m_AttackButton.gameObject.activeInHierarchy ) {
            m_AttackButton.SetControlState( m_AttackEnableLast ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
        }
        if( m_EntryButton.gameObject.activeInHierarchy ) {
            m_EntryButton.SetControlState( m_EntryEnableLast ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
        }
        if( m_TrialButton.gameObject.activeInHierarchy ) {
            m_TrialButton.SetControlState( m_TrialEnableLast ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
        }
        if( m_RaidButton.gameObject.activeInHierarchy ) {
            m_RaidButton.SetControlState( m_RaidEnableLast ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
        }
        if( m_DebrisRaidButton.gameObject.activeInHierarchy ) {
            m_DebrisRaidButton.SetControlState( m_DebrisRaidEnableLast ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
        }
    }

    private void setActive( UIButton[] buttonArray, bool active )
    {
        // Each button's GameObject is toggled, which also hides or shows its children.
        foreach( UIButton button in buttonArray ) {
            button.gameObject.SetActive( active );
        }
    }

    // 並び替え
    private void TapSort()
    {
        UnitEditApplicationScript.OpenSortSelector();
    }

    // 編成
    private void TapLayout()
    {
        UnitEditApplicationScript.OpenLayoutSelector();
    }

    // スキル編成
    private void TapSkill()
    {
        // The callback switches the bar to the skill group, so this method itself changes no
        // buttons.
        UnitEditApplicationScript.OpenSkillLayoutSelector(
            new System.Action( ChangeButtonForSkillEdit )
        );
    }

    // 編成(アリーナで編成ロックされている)
    private void TapComposition()
    {
        // Passes no callback, so the button group stays as it is.
        UnitEditApplicationScript.OpenSkillLayoutSelector( null );
    }

    // スキル戻る
    private void TapReturnSkill()
    {
        // None and any mode not listed fall through to the unit-edit group. Each arena mode
        // returns to its own entry, trial, raid or debris-raid group.
        switch( UnitEditApplicationScript.Mode) {
        case AppGlobal.ArenaTransition.None:
        default:
            UnitEditApplicationScript.ReturnUnitLayout( new System.Action( ChangeButtonForUnitEdit ) );
            break;
        case AppGlobal.ArenaTransition.Duel:
            UnitEditApplicationScript.ReturnUnitLayout( new System.Action( ChangeButtonForArenaEntry ) );
            break;
        case AppGlobal.ArenaTransition.Trial:
            UnitEditApplicationScript.ReturnUnitLayout( new System.Action( ChangeButtonForArenaTrial ) );
            break;
        case AppGlobal.ArenaTransition.Raid:
            UnitEditApplicationScript.ReturnUnitLayout( new System.Action( ChangeButtonForArenaRaid ) );
            break;
        case AppGlobal.ArenaTransition.DebrisRaid:
            UnitEditApplicationScript.ReturnUnitLayout( new System.Action( ChangeButtonForArenaDebrisRaid ) );
            break;
        }
    }

    // 攻撃戻る
    private void TapReturnAttack()
    {
        // Leaves for the scene cached in Start, without recording an arena transition.
        m_UiCommon.StartWaitFadeOut( m_BackSceneName, true );
    }

    // 挑戦戻る
    private void TapReturnEntry()
    {
        // アリーナ
        AppGlobal.SetArenaTransition( UnitEditApplicationScript.Mode );

        // The arena mode has already been recorded by this point, so it is set before the scene
        // change starts.
        m_UiCommon.StartWaitFadeOut( m_BackSceneName, true );
    }

    // 攻撃する
    private void TapAttack()
    {
        // 攻撃
        UnitEditApplicationScript.Attack();

        // Attack runs first, then the fade to the back scene starts in the same call.
        m_UiCommon.StartWaitFadeOut( m_BackSceneName, true );
    }

    // 挑戦する
    private void TapEntry()
    {
        // Ignores taps while an earlier entry confirmation or request is still pending.
        if( m_Lock ) {
            return;
        }
        m_Lock = true;

        System.Action<UnitEditCommonDefine.UserData> onOK = delegate( UnitEditCommonDefine.UserData _userData ) {
            // 完了時のコールバック
            System.Action onDone = delegate() {
                // Released before leaving the scene. UI input is then locked so that no further
                // taps land during the fade.
                m_Lock = false;

                if( UIManager.Exists() ) {
                    UIManager.instance.LockInput();
                }

                // アリーナ
                AppGlobal.SetArenaTransition( UnitEditApplicationScript.Mode );

                m_UiCommon.StartWaitFadeOut( m_BackSceneName, true );
            };

            // 情報取得失敗時のコールバック
            System.Action onFailToGetInfo = delegate() {
                m_Lock = false;
            };

            // エラー時のコールバック
            ServerWebRequest.ErrorDelegate onError = delegate( ServerConst.RESPONSE_TYPE type, bool isFatal ) {
                m_Lock = false;
            };

            // 挑戦
            int arenaType = 0;
            // arenaType is 0 for every mode, since the Duel case assigns 0 and any other mode
            // keeps the initial 0.
            switch( UnitEditApplicationScript.Mode ) {
            case AppGlobal.ArenaTransition.Duel:
                arenaType = 0;
                break;
            }
            // Sends the current field ID and unit index. Done, info-failure and error callbacks
            // all release m_Lock.
            new UnitEditUpdater.MonsterEntryExec(
                onError,
                onDone,
                onFailToGetInfo,
                UnitEditApplicationScript.FieldId,
                UnitEditApplicationScript.UnitIndex,
                arenaType
            );
        };

        // NG時の処理
        System.Action<UnitEditCommonDefine.UserData> onNG = delegate( UnitEditCommonDefine.UserData _userData ) {
            m_Lock = false;
        };
        // DuelEntry is the message for every mode, since the switch only reassigns the same value
        // for Duel.
        UnitEditCommonDefine.MessageType action = UnitEditCommonDefine.MessageType.DuelEntry;
        switch( UnitEditApplicationScript.Mode ) {
        case AppGlobal.ArenaTransition.Duel:
            action = UnitEditCommonDefine.MessageType.DuelEntry;
            break;
        }

        UnitEditApplicationScript.OpenOkCancelWindow(
            action,
            onOK,
            onNG,
            null,
            null
        );
    }

    // 挑戦する
    private void TapTrial()
    {
        if( m_Lock ) {
            return;
        }
        m_Lock = true;

        // 終了時のコールバック
        System.Action<TrialExecFlowScript.RESULT> onFinishedCallback = delegate( TrialExecFlowScript.RESULT _result ) {
            // The lock is released whatever the result. Only DONE records the arena transition and
            // fades to the "AnimationLog" scene.
            m_Lock = false;
            if( _result == TrialExecFlowScript.RESULT.DONE ) {
                // アリーナ
                AppGlobal.SetArenaTransition( UnitEditApplicationScript.Mode );

                // ダウンロード
                m_UiCommon.StartWaitFadeOut( "AnimationLog", true );
            }
        };

        // ゲームオブジェクトの生成
        GameObject sceneObject = Instantiate( ResourceManager.Load("SIM/Arena/ExecFlow/Prefabs/TrialExecFlow") ) as GameObject;
        // The flow object is created fresh from the loaded prefab on each tap that gets past the
        // lock.
        TrialExecFlowScript trialExec = sceneObject.GetComponent<TrialExecFlowScript>();
        // Set before Begin so the flow object removes itself once it completes.
        trialExec.m_SuisideWhenCompleted = true;
        // Starts the trial with the exam list and ID plus the current field ID and unit index. The
        // result arrives through onFinishedCallback.
        trialExec.Begin( UnitEditApplicationScript.ExamList, UnitEditApplicationScript.ExamId, UnitEditApplicationScript.FieldId, UnitEditApplicationScript.UnitIndex, onFinishedCallback );
    }

    // 挑戦する
    private void TapRaid()
    {
        if( m_Lock ) {
            return;
        }
        m_Lock = true;

        // 終了時のコールバック
        System.Action<RaidExecFlowScript.RESULT> onFinishedCallback = delegate( RaidExecFlowScript.RESULT _result ) {
            // Same pattern as the trial: always unlock, and change scene only on DONE.
            m_Lock = false;
            if( _result == RaidExecFlowScript.RESULT.DONE ) {
                // アリーナ
                AppGlobal.SetArenaTransition( UnitEditApplicationScript.Mode );

                // ダウンロード
                m_UiCommon.StartWaitFadeOut( "AnimationLog", true );
            }
        };

        // ゲームオブジェクトの生成
        GameObject sceneObject = Instantiate( ResourceManager.Load("SIM/Arena/ExecFlow/Prefabs/RaidExecFlow") ) as GameObject;
        RaidExecFlowScript raidExec = sceneObject.GetComponent<RaidExecFlowScript>();
        raidExec.m_SuisideWhenCompleted = true;
        // Starts the raid with the raid list and ID plus the current field ID and unit index.
        raidExec.Begin( UnitEditApplicationScript.RaidList, UnitEditApplicationScript.RaidId, UnitEditApplicationScript.FieldId, UnitEditApplicationScript.UnitIndex, onFinishedCallback );
    }

    // 探索する
    private void TapDebrisRaid()
    {
        if( m_Lock ) {
            return;
        }
        m_Lock = true;

        // 終了時のコールバック
        System.Action<DebrisRaidExecFlowScript.RESULT> onFinishedCallback = delegate( DebrisRaidExecFlowScript.RESULT _result ) {
            m_Lock = false;
            if( _result == DebrisRaidExecFlowScript.RESULT.DONE ) {
                // The flag is set before the scene change, and only when the debris raid finished
                // with DONE.
                ReportContextScript.m_HasDebris = true;

                // アリーナ
                AppGlobal.SetArenaTransition( UnitEditApplicationScript.Mode );

                // ダウンロード
                m_UiCommon.StartWaitFadeOut( "AnimationLog", true );
            }
        };

        // ゲームオブジェクトの生成
        GameObject sceneObject = Instantiate( ResourceManager.Load("SIM/Arena/ExecFlow/Prefabs/DebrisRaidExecFlow") ) as GameObject;
        DebrisRaidExecFlowScript raidExec = sceneObject.GetComponent<DebrisRaidExecFlowScript>();
        raidExec.m_SuisideWhenCompleted = true;
        // Starts the debris raid with its own list and ID plus the current field ID and unit
        // index.
        raidExec.Begin( UnitEditApplicationScript.DebrisRaidList, UnitEditApplicationScript.DebrisRaidId, UnitEditApplicationScript.FieldId, UnitEditApplicationScript.UnitIndex, onFinishedCallback );
    }

    // 一斉攻撃
    private void TapActionManagement()
    {
        // Only forwards to UICommon. This bar keeps no state for it.
        m_UiCommon.PushUnitTaskViewSortieButton();
    }

    // メニュー
    private void TapMenu()
    {
        m_UiCommon.PushOtherButton();

        // チュートリアル
        if( UnitEditApplicationScript.IsDisplayMenuButtonTutorialArrow() ) {
            // Shown only when UnitEditApplicationScript reports the menu tutorial arrow as due,
            // after the other-button action has been forwarded.
            m_UiCommon.SetTutorialArrow( UICommon.ARROW_TARGET.MENU_OTHER_SCENE_BUTTON );
        }
    }
}
