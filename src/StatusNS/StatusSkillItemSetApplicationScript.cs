/*
 * Defines the two server requests for the skill and consumable loadout screen, and the component
 * that runs it. CNetSkillItemSetRequest fetches the menu data, and CNetSkillItemSetExecRequest
 * sends six slot type and id pairs. The component loads the menu in CoStart and fills the slot
 * window, the skill list and the item list from that single response. ChangeSetSkill_Delegate
 * edits the response's set_skills array directly as the working copy of the loadout. Leaving by
 * menu or back goes through UpdateSetSkill, which first uploads the edited slots if something
 * changed and then runs the chosen exit coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using TrialModelParam = ActUserGlobal.TrialModelParam;

namespace StatusNS
{
    // スキル/スキルセットメニュー操作クラス
    public class CNetSkillItemSetRequest : Status.INetAccessRequest
    {
        /// <summary>
        /// Reused for every access. After a successful fetch the component both reads and edits the
        /// data held here.
        /// </summary>
        protected SimActplaySkillSetMenuResponse  m_Response
            = new SimActplaySkillSetMenuResponse();

        public SimActplaySkillSetMenuResponse ResponseData
        {
            get { return m_Response; }
        }

        public override CIResponse GetCIResponse()
        {
            return m_Response;
        }

        public override ServerWebRequest CreateRequest(
            ServerWebRequest.ResponseDelegate dlgt
        )
        {
            // The fetch takes no parameters other than the callback.
            return SimActplaySkillSetMenu.callDelegate(true, dlgt);
        }

        public override void Parse(
            Dictionary<string, object> dict
        )
        {
            m_Response.Parse(dict);
        }

        /// <summary>
        /// Reads the response text from a bundled text resource. The asset is instantiated, its
        /// text taken, and unused assets unloaded before the text is returned.
        /// </summary>
        public override string LoadResponseFile()
        {
            TextAsset txt = UnityEngine.Object.Instantiate(
                ResourceManager.Load("SkillItemSet", typeof(TextAsset))
            ) as TextAsset;
            string data = txt.text;
            txt = null;
            Resources.UnloadUnusedAssets();
            return data;
        }

    } // class


    /*
    スキルセットの設定をサーバに送信する
    */
    public class CNetSkillItemSetExecRequest : Status.INetAccessRequest
    {
        protected SimActplaySkillSetExecResponse m_Response
            = new SimActplaySkillSetExecResponse();

        /// <summary>
        /// Six fixed slots indexed 0 to 5. Init clears nothing, so a slot that Set does not write
        /// keeps whatever value it held before.
        /// </summary>
        protected int[] m_SkillTypes = new int[6];
        protected int[] m_SkillIds = new int[6];

        public SimActplaySkillSetExecResponse ResponseData
        {
            get { return m_Response; }
        }

        // 初期化
        public void Init()
        {
        }

        // スキルを指定する
        // index 番号 /sid_num
        // スロット番号 1 ～ 6
        // skillType  1=スキル 2=消費
        // skillId    スキルIDで指定
        public void Set(int index, int skillType, int skillId)
        {
            // Slot numbers are 1-based. For example, index 1 writes element 0, while 0 or 7 is
            // ignored without error.
            index -= 1;
            if ((index < 0) || (index >= 6)) {
                return;
            }
            m_SkillTypes[index] = skillType;
            m_SkillIds[index] = skillId;
        }

        public override CIResponse GetCIResponse()
        {
            return m_Response;
        }

        //----------------------------
        // ServerWebManager経由時のコールバック処理
        //----------------------------
        public override ServerWebRequest CreateRequest(
            ServerWebRequest.ResponseDelegate dlgt
        )
        {
            // Sends both arrays as they stand at the time of the call.
            return SimActplaySkillSetExec.callDelegate(true, dlgt,
                m_SkillTypes, m_SkillIds);
        }

        public override void Parse(
            Dictionary<string, object> dict
        )
        {
            m_Response.Parse(dict);
        }

        public override string LoadResponseFile()
        {
            // Loads the exec response the same way as the menu request, from its own text asset.
            TextAsset txt = UnityEngine.Object.Instantiate(
                ResourceManager.Load("SkillItemSetExec", typeof(TextAsset))
            ) as TextAsset;
            string data = txt.text;
            txt = null;
            Resources.UnloadUnusedAssets();
            return data;
        }

    } // class CNetSkillItemSetExecRequest

} // namespace StatusNS


/// <summary>
/// スキル/スキルセットアプリケーション
/// </summary>
[AddComponentMenu("")]
public class StatusSkillItemSetApplicationScript : MonoBehaviour
{
    /// <summary>
    /// The shape of the exit coroutines passed to UpdateSetSkill and stored in m_TapCallback.
    /// </summary>
    public delegate IEnumerator TapCallback();

    /// <summary>
    /// タブモード
    /// </summary>
    public enum TabMode
    {
        Skill = 0,   // スキル
        Item         // アイテム
    };

    /// <summary>
    /// スキルセット変更種類
    /// </summary>
    public enum SetSkillType
    {
        /// <summary>
        /// Skill and Item carry the values 1 and 2, the same numbers ShowSetSkillDescriptionWindow
        /// tests for skill and item slots.
        /// </summary>
        None = 0,   // 未選択
        Skill = 1,  // スキル
        Item = 2    // アイテム
    };


    // 操作オブジェクト様
    public UIManager m_uiManager = null;

    /** 最後に生成されたウィンドウ */
    protected GameObject m_OuterUI = null;

    public Camera m_UICamera = null;

    public UIPanelTab[] m_PanelTabs = null;

    public StatusNetAccessScript m_NetAccess = null;

    public GameObject m_SkillsetConformPrefab = null;
    // 確認テーブルオブジェ
    private GameObject m_Dialog = null;

    public UIButton m_MainMenuBtn = null;
    public UIButton m_BackBtn = null;

    // スキルセット配置ウィンドウ
    public GameObject m_SkillConfigWindow = null;

    // 上下スクロールリストコンテナのPrefab
    public GameObject m_PrefabSkillListContainer = null;
    public GameObject m_PrefabItemListContainer = null;

    // 上下スクロールリスト
    public UIScrollList m_SkillScrollList = null;
    // 「<<<<  >>>>」のスライダー
    public GameObject m_SKillArrowSlider = null;

    // スキルアイテムリスト
    public UIScrollList m_ItemScrollList = null;
    // 「<<<<  >>>>」のスライダー
    public GameObject m_ItemArrowSlider = null;

    /** モードごとの選択状態を情報として持っておく（縮めたけど伸ばすから） */
    public TabMode m_SelectMode = TabMode.Skill;
    /// <summary>
    /// After a description is shown, one of these two ids holds the selection and the other is
    /// reset to 0.
    /// </summary>
    public int m_SelectItemId = 0;
    public int m_SelectSkillId = 0;

    // discriptionウィンドウ
    public GameObject m_Description = null;

    // 変更したらセットに行くフラグ
    private bool m_IsUpdate = false;

  /// <summary>
  /// Request objects reused for the screen's lifetime. The menu response also serves as the
  /// editable loadout.
  /// </summary>
  protected StatusNS.CNetSkillItemSetRequest m_NetSkillItemSetRequest =
    new StatusNS.CNetSkillItemSetRequest();
  protected StatusNS.CNetSkillItemSetExecRequest m_NetSkillItemSetExecRequest =
    new StatusNS.CNetSkillItemSetExecRequest();


    /// <summary>
    /// Saved by UpdateSetSkill and started either at once or after a successful upload.
    /// </summary>
    protected TapCallback m_TapCallback = null;

    /**
     * 開始処理
     */
    private IEnumerator CoStart()
    {
      // The back key goes through TapBack, so leaving by that key also uploads pending slot
      // changes first.
      QuitManager.RegisterBackDelegate(TapBack);

      FadeManager.SetBlack();

      // The request is sent only when a net access component is assigned.
      if (m_NetAccess) {
        yield return StartCoroutine(m_NetAccess.Access(m_NetSkillItemSetRequest));
      }

      // On error the screen fades out to the status top scene without building any list.
      if (m_NetSkillItemSetRequest.IsError())
      {
        StartCoroutine(WaitFadeOut("StatusTop"));
        yield break;
      }

      if (m_uiManager) {
        m_uiManager.LockInput();
      }

      // The lists are built while input is locked and the screen is black, then faded in over 0.2
      // seconds.
      InitItems();

      FadeManager.BlackIn(0.2f);
      yield return new WaitForSeconds(0.2f);

      if (m_uiManager) {
        m_uiManager.UnlockInput();
      }
    }

    // アイテムを初期化する
    private void InitItems()
    {
        // 放出箇所を取得する
        SetSkillConfigWindow(m_NetSkillItemSetRequest.ResponseData.data);

        // スキルリストを設定する
        SetSkillList(m_NetSkillItemSetRequest.ResponseData.data);

        // アイテムリストを設定する
        SetItemList(m_NetSkillItemSetRequest.ResponseData.data);

        // 説明表示ウィンドウを初期化する
        m_Description.GetComponent<StatusSkillItemSetDescriptionWindowScript>().Init();
    }

    // スキルスクロールリストを設定する
    private void SetSkillList(SIM_ActplaySkillSetMenu data)
    {
        // A missing response or skill list leaves the existing skill rows untouched.
        if (data == null) {
            return;
        }

        if (data.skill_list == null) {
            return;
        }

        // スキル一覧をクリアする
        m_SkillScrollList.ClearList(true);

        // One row per skill entry. A failed instantiate returns at once, which also skips the
        // slider adjustment.
        int num = data.skill_list.Length;
        for (int i = 0; i < num; ++i) {
            // インスタンス生成
            GameObject w = Instantiate(m_PrefabSkillListContainer) as GameObject;
            if (w == null) {
                return;
            }
            // スキルリストアイテム表示クラスを取得
            StatusSkillItemSetSkillListScript sscript
                = w.GetComponentInChildren<StatusSkillItemSetSkillListScript>();
            // 初期値入れる
            sscript.IsBaseSkill
                = (data.skill_list[i].skill_id == data.skill_id) ? true : false;

            // スキル一覧表示アイテムをセットする
            sscript.Set(
                data.skill_list[i],
                ShowSkillDescriptionWindow,
                ChangeSetSkill_Delegate
            );
            // スキル一覧に表示アイテムを追加する
            m_SkillScrollList.AddItem(w);
        }

        // 横スライダー調整
        ArrowSliderScript arrowSlider = m_SKillArrowSlider.GetComponent<ArrowSliderScript>();
        // Adjusted after all rows are added, so the slider reflects the final row count.
        arrowSlider.AdjustSlider();
    }

    // アイテムスクロールリストを設定する
    private void SetItemList(SIM_ActplaySkillSetMenu data)
    {
        if (data == null) {
            return;
        }

        // A missing consumable list leaves the existing item rows untouched.
        if (data.consume_list == null) {
            return;
        }

        // アイテム一覧をクリアする
        m_ItemScrollList.ClearList(true);

        // One row per consumable. Rows report taps to ShowItemDescriptionWindow and slot changes
        // to ChangeSetSkill_Delegate.
        int num = data.consume_list.Length;
        for (int i = 0; i < num; ++i) {
            // インスタンス生成
            GameObject w = Instantiate(m_PrefabItemListContainer) as GameObject;
            if (w == null) {
                return;
            }
            // アイテムリスト表示クラスを取得
            StatusSkillItemSetItemListScript isscript
                = w.GetComponentInChildren<StatusSkillItemSetItemListScript>();
            // アイテム一覧表示アイテムをセットする
            isscript.Set(
                data.consume_list[i],
                ShowItemDescriptionWindow,
                ChangeSetSkill_Delegate
            );
            // アイテム一覧に表示アイテムを追加する
            m_ItemScrollList.AddItem(w);
        }

        // 横スライダー調整
        ArrowSliderScript arrowSlider = m_ItemArrowSlider.GetComponent<ArrowSliderScript>();
        arrowSlider.AdjustSlider();
    }

    /// <summary>
    /// スキルセットの設定を表示するウィンドウを設定する
    /// </summary>
    /// <param name="data"></param>
    private void SetSkillConfigWindow(SIM_ActplaySkillSetMenu data)
    {
        if (data == null) {
            return;
        }

        if (m_SkillConfigWindow == null) {
            return;
        }

        // Taps in the slot window come back through ShowSetSkillDescriptionWindow as a type code
        // and an id.
        StatusSkillItemSetConfigWindowScript script = m_SkillConfigWindow.GetComponentInChildren<StatusSkillItemSetConfigWindowScript>();

        script.Set(
            data,
            ShowSetSkillDescriptionWindow
        );
    }

    /*
    初期化
    */
    void Start()
    {
        ActUIUtil.SetSESelect(m_MainMenuBtn);
        ActUIUtil.SetSECancel(m_BackBtn);

        // BGM再生;
        BGMManager.Play( BGMManager.RequestID.BGM_100 );

        // 必要な情報をもらってくる
        if (ServerComWork.userID > 0) {
            // The fetch starts only for a user id greater than zero.
            StartCoroutine(CoStart());
        }

        // スキル説明のパネルを非表示にしておく
        foreach (UIPanelTab pt in m_PanelTabs) {
            // Every panel tab starts hidden.
            pt.gameObject.SetActive(false);
        }
    }

    // Destroy
    void OnDestroy()
    {
        m_SkillsetConformPrefab = null;
    }

    /*
    UIメニュー
    */
    private void TapMenu()
    {
        // Opening the menu also unregisters the back-key handler and may upload slot changes
        // before the menu coroutine runs.
        UpdateSetSkill(CoTapMenu);
    }

    private IEnumerator CoTapMenu()
    {
        // Once an outer menu has been found, further taps do nothing.
        if (m_OuterUI != null) {
            yield break;
        }

        // UI上部でメニュー開くイベント発行
        UICommon uicommon = GetComponent<UICommon>();
        if (uicommon) {
            uicommon.SendMessage("PushOtherButton");
        }

        // 作られたメニューを探す
        m_OuterUI = FindObjectOfType(typeof(GenericWindow)) as GameObject;
        if (m_OuterUI == null) {
            yield break;
        }
    }

    /*
    ステータス戻る
    */
    private void TapBack()
    {
        // Leaving uploads any pending slot changes before the status button message is sent.
        UpdateSetSkill(CoTapBack);
    }

    private IEnumerator CoTapBack()
    {
        UICommon uicommon = GetComponent<UICommon>();
        if (uicommon) {
            if (m_uiManager) {
                // Input is locked only when the UICommon component is there to carry the message.
                m_uiManager.LockInput();
            }
            uicommon.SendMessage("PushStatusButton");
        }
        yield break;
    }

    /*
    スキルタブタップ
    */
    private void TapTabSkill()
    {
        // The tabs only record the mode, and the description methods below overwrite it as well.
        m_SelectMode = TabMode.Skill;
    }
    /*
    アイテムタブタップ
    */
    private void TapTabItem()
    {
        m_SelectMode = TabMode.Item;
    }

    // スキルの説明を表示する
    public void ShowSkillDescriptionWindow(SIM_ActplaySkillSetMenu.SkillList skill_list)
    {
        // Showing a skill clears the item selection, and the item variant below does the reverse.
        StatusSkillItemSetDescriptionWindowScript script = m_Description.GetComponent<StatusSkillItemSetDescriptionWindowScript>();
        if (script != null) {
            script.ChangePanel(SetSkillType.Skill);
            script.Set(skill_list);
            m_SelectMode = TabMode.Skill;
            m_SelectSkillId = skill_list.skill_id;
            m_SelectItemId = 0;
        }
    }
    // アイテムの説明を表示する
    public void ShowItemDescriptionWindow(SIM_ActplaySkillSetMenu.ConsumeList consume_list)
    {
        StatusSkillItemSetDescriptionWindowScript script = m_Description.GetComponent<StatusSkillItemSetDescriptionWindowScript>();
        if (script != null) {
            script.ChangePanel(SetSkillType.Item);
            script.Set(consume_list);
            m_SelectMode = TabMode.Item;
            m_SelectSkillId = 0;
            m_SelectItemId = consume_list.consume_id;
        }
    }
    /// <summary>
    /// スキルセット配置上のスキル説明を表示する
    /// </summary>
    /// <param name="skill_type">スキルIDタイプ 1=スキル 2=アイテム</param>
    /// <param name="skill_id">selected_skill_id 選択した所のスキルID</param>
    public void ShowSetSkillDescriptionWindow(int skill_type, int skill_id)
    {
        // Looks the id up in the fetched lists. An id that is not found shows nothing, and type
        // codes other than 1 and 2 are ignored.
        SIM_ActplaySkillSetMenu data = m_NetSkillItemSetRequest.ResponseData.data;

        if (skill_type == 1) {
            // スキルの場合
            foreach (SIM_ActplaySkillSetMenu.SkillList skilllist in data.skill_list) {
                if (skilllist.skill_id == skill_id) {
                    ShowSkillDescriptionWindow(skilllist);
                    break;
                }
            }
        }
        else if (skill_type == 2) {
            // アイテムの場合
            foreach (SIM_ActplaySkillSetMenu.ConsumeList consumelist in data.consume_list) {
                if (consumelist.consume_id == skill_id) {
                    ShowItemDescriptionWindow(consumelist);
                    break;
                }
            }
        }
    }

    /**
     * 変更があればスキルセットをアップデートする
     */
    public void UpdateSetSkill(TapCallback dlgt)
    {
        // Unregistered at once, so the back key no longer reaches TapBack once an exit has begun.
        QuitManager.UnregisterBackDelegate(TapBack);

        m_TapCallback = dlgt;

        // With no pending change, the exit coroutine starts immediately.
        if (m_IsUpdate == false) {
            StartCoroutine(m_TapCallback());
            return;
        }

        StartCoroutine(CoNetUpdateSetSkill());
        // The flag is cleared as soon as the upload starts, not when it succeeds.
        m_IsUpdate = false;
    }

    /// <summary>
    /// スキルセットの設定をサーバに送信する
    /// </summary>
    private IEnumerator CoNetUpdateSetSkill()
    {
        SIM_ActplaySkillSetMenu.SetSkills[] skills_Set = m_NetSkillItemSetRequest.ResponseData.data.set_skills;

        // Slot n of the exec request gets set_skills[n-1], so set_skills[0] goes to slot 1.
        // Entries past the sixth are dropped by Set's range check.
        int length = m_NetSkillItemSetRequest.ResponseData.data.set_skills.Length;
        int start = 0;
        int end = 1;
        while (start < length) {
            m_NetSkillItemSetExecRequest.Set(end
                , skills_Set[start].skill_type
                , skills_Set[start].skill_id
            );
            start++;
            end++;
        }

        if (m_NetAccess) {
            yield return StartCoroutine(m_NetAccess.Access(m_NetSkillItemSetExecRequest));
        }

        // A failed upload leaves through a fade to the status top scene instead of running the
        // saved exit.
        if (m_NetSkillItemSetExecRequest.IsError()) {
            StartCoroutine(WaitFadeOut("StatusTop"));
            yield break;
        }

        // The saved exit starts only after a successful upload.
        StartCoroutine(m_TapCallback());
        yield break;
    }

    /// <summary>
    /// スキルセット情報データ書き換え
    /// </summary>
    /// <param name="set_num">セット番号</param>
    /// <param name="skill_type">スキルタイプ</param>
    /// <param name="skill_id">スキルID</param>
    /// <param name="cnt">スキル使用可能回数</param>
    public void ChangeSetSkill_Delegate(
        int set_num
      , int skill_type
      , int skill_id
      , int cnt
    )
    {
        // Slot numbers 1 to 6 map to array positions 0 to 5, and any other number is ignored.
        int set_num_data = set_num - 1;
        if ((set_num_data < 0) || (set_num_data >= 6)) {
            return;
        }

        SIM_ActplaySkillSetMenu data = m_NetSkillItemSetRequest.ResponseData.data;
        // Placing the same type and id again changes nothing and shows no dialog.
        if ((data.set_skills[set_num_data].skill_type == skill_type)
            && (data.set_skills[set_num_data].skill_id == skill_id)) {
            return; // 内容に変化はない
        }

        // The old id is kept before it is overwritten, so the dialog can show both the old and the
        // new id.
        int base_skill_id = data.set_skills[set_num_data].skill_id;

        // スキルセットの情報を書き換える
        data.set_skills[set_num_data].skill_type = skill_type;
        data.set_skills[set_num_data].skill_id = skill_id;
        data.set_skills[set_num_data].skill_count = cnt;

        StatusSkillItemSetConfigWindowScript sscript = m_SkillConfigWindow.GetComponentInChildren<StatusSkillItemSetConfigWindowScript>();
        if (sscript == null) {
            return;
        }

        // The slot window refreshes only the changed slot, reading from the edited data.
        sscript.SetPart(set_num, data);

        ShowDialogEquip(base_skill_id, skill_id);
        // Marks the edited loadout for upload on the next exit through UpdateSetSkill.
        m_IsUpdate = true;
    }

    /// <summary>
    /// Locks input when a UI manager is assigned, fades to black over 0.2 seconds, then loads the
    /// named scene.
    /// </summary>
    private IEnumerator WaitFadeOut(string next_scene)
    {
        if (m_uiManager) {
            m_uiManager.LockInput();
        }
        FadeManager.BlackOut(0.2f);
        yield return new WaitForSeconds(0.2f);
        SceneTransitionScript.LoadLevel(next_scene);
    }

    private void ShowDialogEquip(int beforeSkillID, int afterSkillID)
    {
        // The dialog is created at z -5 and is given the before and after ids right after
        // creation.
        m_Dialog = Instantiate(m_SkillsetConformPrefab, new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
        if (m_Dialog == null) {
            return;
        }

        StatusSkillItemSetConfirmWindowScript script = m_Dialog.GetComponent<StatusSkillItemSetConfirmWindowScript>();
        script.m_skillIDBefore = beforeSkillID;
        script.m_skillIDAfter = afterSkillID;
    }

} // public class StatusSkillItemSetApplicationScript
