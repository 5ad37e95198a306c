/*
 * Builds the results screen. It requests ActplayResult.do, or runs a locally built dictionary
 * through the same handler when the network is not valid. The reply fills the header, the action
 * points, the level gauge and a scrolling reward list, and it sets flag fields for each
 * presentation that is due. When the main loop begins, CoProduct plays those presentations in
 * order: pending dialogs, the experience count-up with level-up cut-ins, skill and stage cut-ins,
 * then telop messages. Each reward row opens an item-detail dialog, and that dialog's content
 * comes from a second request. On exit, the scene name chosen decides which shared data is
 * released.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//----------------------------------------------------------
// ActUIActionResultApplication
//----------------------------------------------------------
#region ActUIActionResultApplication

/// <summary>
/// ActUIActionResultApplication
/// </summary>
[AddComponentMenu("Scripts/ActUI/ActionResultApplication")]
public class ActUIActionResultApplication : CommonMenuBase
{
    /// <summary>
    /// RewardItemInfo
    /// </summary>
    private class RewardItemInfo
    {
        /// <summary>
        /// OpreItemType
        /// </summary>
        public int num_reward_type;
        /// <summary>
        /// Item
        /// </summary>
        public int num_item_type;

        /// <summary>
        /// Item
        /// </summary>
        public int num_item_id;

        /// <summary>
        /// GetCount
        /// </summary>
        public int num_size;

        /// <summary>
        /// SendBox
        /// </summary>
        public bool is_present_box;

        /// <summary>
        /// Display name from the JSON "name" field. It is passed to reward rows and used as the
        /// ticket name in grouped summary lines.
        /// </summary>
        public string string_name;

        /// <summary>
        /// Constructor
        /// </summary>
        public RewardItemInfo()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public RewardItemInfo(int _num_reward_type, int _num_item_type, int _num_item_id, string _string_name, int _num_size, bool _is_present_box)
        {
            // Create
            this.num_reward_type = _num_reward_type;
            this.num_item_type = _num_item_type;
            this.num_item_id = _num_item_id;
            this.num_size = _num_size;
            this.is_present_box = _is_present_box;
            this.string_name = _string_name;
        }
    }

    /// <summary>
    /// GetInfo
    /// </summary>
    private class GetInfo
    {
        /// <summary>
        /// Collects the totals for one ticket id in AddRewardCategoryItem. Only string_name and
        /// num_size are filled there.
        /// </summary>
        public string string_name;

        public int num_id;

        /// <summary>
        /// Running sum of num_size over every entry that shares the same item id.
        /// </summary>
        public int num_size;

        /// <summary>
        /// Constructor
        /// </summary>
        public GetInfo()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public GetInfo(int _num_id, string _string_name, int _num_size)
        {
            // Create
            this.string_name = _string_name;
            this.num_id = _num_id;
            this.num_size = _num_size;
        }
    }

    #region Field_GUI
    /// <summary>
    /// DungeonIconList
    /// </summary>
    public ActUIDungeonIconList scriptDungeonIconList;

    /// <summary>
    /// DungeonLavel
    /// </summary>
    public SystemText_Active2Script textSelectDungeonName;

    /// <summary>
    /// PlayerLabel
    /// </summary>
    public SystemText_Active2Script textPlayerName;

    /// <summary>
    /// PlayerLavel
    /// </summary>
    public SpriteText textLevel;

    /// <summary>
    /// Exp
    /// </summary>
    public SpriteText textExp;

    /// <summary>
    /// ExpLabel
    /// </summary>
    public SpriteText textExpLabel;

    /// <summary>
    /// Dungeon detail panel. It is refreshed only for results that are not raids.
    /// </summary>
    public ActUIDungeonDetailView scriptDetailView;

    /// <summary>
    /// Result
    /// </summary>
    public ActUIDungeonCommentView scriptCommentView;
    /// <summary>
    /// Redrawn after the result has stored both action point counters in AppGlobal.resource.
    /// </summary>
    public ActUIActionPointView scriptActionPointView;

    /// <summary>
    /// スクリプト_職業イラスト
    /// </summary>
    public CommonObjectGroup scriptJobIllust;
    /// <summary>
    /// Reward
    /// </summary>
    public UIScrollList scriptRewardScrollList;

    /// <summary>
    /// Slider
    /// </summary>
    public ArrowSliderScript scriptRewardListSlider;

    /// <summary>
    /// Exp
    /// </summary>
    public CommonGauge gaugeExp;

    /// <summary>
    /// Gets the tutorial arrow when tutorial_val is 12018.
    /// </summary>
    public UIButton buttonDungeon;

    /// <summary>
    /// Button_Shop
    /// </summary>
    public UIButton buttonShop;

    /// <summary>
    /// ItemDetailDialog
    /// </summary>
    public ActUIItemDetailDialog dialogItemDetail;
    #endregion Field_GUI

    #region Field_PrefabEffect
    /// <summary>
    /// Start
    /// </summary>
    public GameObject objectEffectStart;

    /// <summary>
    /// Cutin_LV
    /// </summary>
    public GameObject objectCutinLevelUp;

    /// <summary>
    /// Cutin_SkillUp
    /// </summary>
    public GameObject objectCutinSkillUp;

    /// <summary>
    /// Cutin_Skill
    /// </summary>
    public GameObject objectCutinNewSkill;

    /// <summary>
    /// Cutin_Level
    /// </summary>
    public GameObject objectCutinStageOpen;
    #endregion Field_PrefabEffect

    #region Field_PrefabReward
    /// <summary>
    /// PrefabRewardSeparatorLineS
    /// </summary>
    public GameObject objectRewardLineS;

    /// <summary>
    /// PrefabRewardSeparatorLineL
    /// </summary>
    public GameObject objectRewardLineL;

    /// <summary>
    /// PrefabRewardTitleItem
    /// </summary>
    public GameObject objectRewardTitleText;

    /// <summary>
    /// PrefabRewardItem
    /// </summary>
    public GameObject objectRewardItem;

    /// <summary>
    /// PrefabRewardCommonItem
    /// </summary>
    public GameObject objectRewardCommonText;
    #endregion Field_PrefabReward

    #region Field_Legacy


    /// <summary>
    /// LvUP
    /// </summary>
    protected bool isChangeLevel = false;

    /// <summary>
    /// Exp
    /// </summary>
    protected bool isChangeExp = false;

    /// <summary>
    /// isGetSkill
    /// </summary>
    protected bool isGetSkill = false;

    /// <summary>
    /// isSkillUp
    /// </summary>
    protected bool isSkillUp = false;

    /// <summary>
    /// dounguon
    /// </summary>
    protected bool isOpenStage = false;

    /// <summary>
    /// isUsePresentBox
    /// </summary>
    protected bool isUsePresentBox = false;

    /// <summary>
    /// isTutorialGoShop
    /// </summary>
    protected bool isTutorialGoShop = false;

    /// <summary>
    /// Level shown by the count-up. It starts at old_level and rises by one for each threshold
    /// crossed.
    /// </summary>
    protected int numLevel = 0;

    /// <summary>
    /// Cumulative experience value compared against the listExpUp thresholds. It starts at old_exp.
    /// </summary>
    protected int numExp = 0;

    /// <summary>
    /// Experience still to be added by the count-up. It starts at add_exp and falls to zero as
    /// CoProduct spends it step by step.
    /// </summary>
    protected int numExpAddRest = 0;

    /// <summary>
    /// Cumulative experience thresholds that start at the current level: element 0 is where the
    /// current level begins and element 1 is where the next level begins. The front element is
    /// dropped on each level-up, so the first two elements always bracket numExp.
    /// </summary>
    protected List<int> listExpUp = null;

    /// <summary>
    /// Exp
    /// </summary>
    protected List<string> listTelopMessage = null;

    /// <summary>
    /// objectCutinJingle
    /// </summary>
    protected GameObject objectCutinJingle = null;
    #endregion Field_Legacy

    #region Event_Sim

    //----------------------------------------------------------
    /// <summary>
    /// DummyCreateActLoadParamPlayer
    /// </summary>
    protected void DummyCreateActLoadParamPlayer()
    {
    }

    /// <summary>
    /// DummyCreateJSON_ActplayResult
    /// </summary>
    protected void DummyCreateJSON_ActplayResult(ref Dictionary<string, object> _dummy_json)
    {
    }

    /// <summary>
    /// DummyCreateJSON_ActplayItemDetail
    /// </summary>
    protected void DummyCreateJSON_ActplayItemDetail(ref Dictionary<string, object> _dummy_json)
    {
    }

    /// <summary>
	/// リクエストURLごとのサーバー送信データを設定
	/// </summary>
	/// <param name="_request_url">リクエストURL</param>
	/// <param name="_request_form">送信形式</param>
	/// <param name="_supplement_flag">補助フラグ</param>
	public override void SetServerMessage(string _request_url, WWWForm _request_form, int _supplement_flag)
    {
        // Only the item-detail request adds form data, and the item id arrives through the
        // supplement flag.
        switch (_request_url)
        {
            case "ActplayItemDetail.do":
                // アイテム詳細
                _request_form.AddField("item_id", _supplement_flag);
                break;
        }
    }

    /// <summary>
	/// リクエストURLごとの取得データを受け取る
	/// </summary>
	/// <param name="_request_url">リクエストURL</param>
	/// <param name="_json_dictionary">取得したJSONのDictionary</param>
	public override void GetServerMessage(string _request_url, Dictionary<string, object> _json_dictionary)
    {
        // Responses are routed by request name, and names not listed here are ignored.
        switch (_request_url)
        {
            case "ActplayItemDetail.do":
                // アイテム詳細
                SIM_ItemList item_data = new SIM_ItemList();
                // Fills the detail dialog that OpenItemDetailDialog already opened. Its UpdateView
                // also stops the indicator and re-enables closing.
                ServerUtility.Parse_SIM_ItemList(_json_dictionary["item_data"] as Dictionary<string, object>, out item_data);
                dialogItemDetail.UpdateView(item_data);
                break;
            case "ActplayResult.do":
                // アクトプレイ結果
                {
                    // 遊んだダンジョン
                    ACT_TOWER playActTower = ACT_TOWER.NONE;
                    // The played dungeon's master data is looked up by the returned id. It drives
                    // the header here and the tutorial check further down.
                    int num_dungeon_id = System.Convert.ToInt32(_json_dictionary["dungeon_id"]);
                    ActTowerData scriptActTower = ActLoadData.GetActTowerData(num_dungeon_id);
                    playActTower = scriptActTower.id;

                    // HEADER
                    scriptDungeonIconList.ClearIcon();
                    // The icon list is cleared first so the header shows only this dungeon's icon.
                    scriptDungeonIconList.AddIcon((int)scriptActTower.menu_index, scriptActTower.icon_name);
                    scriptDungeonIconList.ResetCurrent();
                    // Raid results take their name from raid_data and show the raid-score comment.
                    // Other results use the master name, the detail view and no comment.
                    if (scriptActTower.menu_type != ActTowerData.MENU_TYPE.RAID)
                    {
                        textSelectDungeonName.Text = scriptActTower.GetDispDungeonName();
                        scriptDetailView.UpdateView(scriptActTower);
                        scriptCommentView.UpdateView(ActUIDungeonCommentView.VIEW_TYPE.NONE);
                    }
                    else
                    {
                        Dictionary<string, object> raidData = _json_dictionary["raid_data"] as Dictionary<string, object>;
                        textSelectDungeonName.Text = System.Convert.ToString(raidData["dungeon_name"]);
                        scriptCommentView.UpdateView(ActUIDungeonCommentView.VIEW_TYPE.RAID_SCORE);
                    }
                    // Both counters are stored before the point view redraws, because that view
                    // reads them from AppGlobal.resource.
                    AppGlobal.resource.actplay_cp = System.Convert.ToInt32(_json_dictionary["ticket_cp"]);
                    AppGlobal.resource.actplay_free = System.Convert.ToInt32(_json_dictionary["ticket_free"]);
                    scriptActionPointView.UpdateView();
                    // OnDestoryCommonMenuBase keeps this value only when the next scene is Shop
                    // and resets it to -1 for any other scene.
                    AppGlobal.ShopActDungeon = scriptActTower.gacha_num;

                    #region Level
                    // The old values plus add_exp form the count-up's starting state. The change
                    // flags are cleared so the first draw is not highlighted.
                    numLevel = System.Convert.ToInt32(_json_dictionary["old_level"]);
                    numExp = System.Convert.ToInt32(_json_dictionary["old_exp"]);
                    numExpAddRest = System.Convert.ToInt32(_json_dictionary["add_exp"]);
                    isChangeLevel = false;
                    isChangeExp = false;
                    // Each entry is converted to int. The count-up later consumes the list from
                    // the front.
                    List<object> expUpTable = _json_dictionary["exp_up_table"] as List<object>;
                    listExpUp = new List<int>(expUpTable.Count);
                    foreach (object count in expUpTable)
                    {
                        listExpUp.Add(System.Convert.ToInt32(count));
                    }
                    // Draws the level and gauge as they were before the gain, which needs at least
                    // one threshold in listExpUp.
                    UpdateViewLevel();
                    #endregion Level

                    #region Reward
                    // Reward
                    isUsePresentBox = false;
                    // Rebuilds the list from scratch. The experience title is always the first
                    // row, so any later large separator has a row above it.
                    scriptRewardScrollList.ClearList(true);

                    // Exp
                    string string_exp = MLTable.GetString(2493) + " ";
                    string_exp += CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.GREEN).ToString() + numExpAddRest.ToString();
                    AddRewardItemTitle(string_exp);

                    // Mail
                    List<RewardItemInfo> listRewardMail = null;
                    // GetRewardInfo gives null when prezent_list is empty, and both mail
                    // categories are then skipped.
                    GetRewardInfo(out listRewardMail, _json_dictionary["prezent_list"] as List<object>);
                    if (listRewardMail != null)
                    {
                        // Reward type 2 entries are shown first, then type 1. Each call removes
                        // the entries it shows from listRewardMail.
                        AddRewardCategoryItem(2, 2495, listRewardMail);
                        AddRewardCategoryItem(1, 2765, listRewardMail);
                    }

                    // Item
                    List<RewardItemInfo> listRewardItem = null;
                    GetRewardInfo(out listRewardItem, _json_dictionary["get_item"] as List<object>);
                    if (listRewardItem != null)
                    {
                        // Only reward type 0 is shown from get_item, so entries in that list with
                        // any other type are not displayed.
                        AddRewardCategoryItem(0, 2498, listRewardItem);
                    }

                    #region add_skill
                    isGetSkill = false;
                    List<object> getSkillData = _json_dictionary["add_skill"] as List<object>;
                    // Each element must be a dictionary. The first one adds a large separator so
                    // that the block stands apart from the rows above it.
                    foreach (Dictionary<string, object> skill in getSkillData)
                    {
                        if (isGetSkill == false)
                        {
                            AddRewardSeparatorLineL();
                            isGetSkill = true;
                        }
                        string string_skill = MLTable.GetString(2499);
                        int num_skill_id = System.Convert.ToInt32(skill["skill_id"]);
                        string skill_name = StatusUtil.GetSkillName(num_skill_id);
                        // The skill name is substituted into the localized template at its
                        // placeholder.
                        string_skill = string_skill.Replace("｛スキル名｝", skill_name);
                        AddRewardItemCommonText(string_skill, CommonMenuTextColor.FONT_COLOR.WHITE);
                    }
                    #endregion add_skill

                    #region skill_up
                    isSkillUp = false;
                    List<object> upSkillData = _json_dictionary["levelup_skill"] as List<object>;
                    foreach (Dictionary<string, object> skill in upSkillData)
                    {
                        if (isSkillUp == false)
                        {
                            AddRewardSeparatorLineL();
                            isSkillUp = true;
                        }
                        string string_skill = MLTable.GetString(2760);
                        int num_skill_id = System.Convert.ToInt32(skill["skill_id"]);
                        string skill_name = StatusUtil.GetSkillName(num_skill_id);
                        string_skill = string_skill.Replace("｛スキル名｝", skill_name);
                        // A second placeholder takes the new skill level, so skill_level 3 gives
                        // "3".
                        string_skill = string_skill.Replace("｛数値｝", System.Convert.ToInt32(skill["skill_level"]).ToString());
                        AddRewardItemCommonText(string_skill, CommonMenuTextColor.FONT_COLOR.WHITE);
                    }
                    #endregion skill_up

                    #region tower
                    isOpenStage = false;
                    List<object> towerData = _json_dictionary["open_dungeon"] as List<object>;
                    // Each opened dungeon id is resolved through master data to get its display
                    // name.
                    foreach (Dictionary<string, object> tower in towerData)
                    {
                        if (isOpenStage == false)
                        {
                            AddRewardSeparatorLineL();
                            isOpenStage = true;
                        }
                        string string_tower = MLTable.GetString(2500);
                        int num_id = System.Convert.ToInt32(tower["id"]);
                        ActTowerData openActTower = ActLoadData.GetActTowerData(num_id);
                        string tower_name = openActTower.GetDispDungeonName();
                        string_tower = string_tower.Replace("｛ダンジョン名｝", tower_name);
                        AddRewardItemCommonText(string_tower, CommonMenuTextColor.FONT_COLOR.WHITE);
                    }
                    #endregion tower

                    // The slider is adjusted once, after every row has been added.
                    scriptRewardListSlider.AdjustSlider();
                    #endregion Reward

                    #region Tutorial
                    // チュートリアル中の探索だったら
                    isTutorialGoShop = false;
                    int num_mode = System.Convert.ToInt32(_json_dictionary["tutorial_mode"]);
                    // The arrow is shown only when tutorial_mode is 7 and the played tower's id
                    // equals ACT_TOWER.NONE.
                    if (num_mode == 7 && playActTower == ACT_TOWER.NONE)
                    {
                        int num_tutorial_type = System.Convert.ToInt32(_json_dictionary["tutorial_val"]);
                        // 12019 marks the shop button and makes CoProduct show its tutorial
                        // dialog. 12018 marks the dungeon button only.
                        if (num_tutorial_type == 12019)
                        {
                            // お買い物ボタンをマーク
                            DispTutorialArrow(buttonShop.gameObject);
                            isTutorialGoShop = true;
                        }
                        else if (num_tutorial_type == 12018)
                        {
                            // 探索ボタンをマーク
                            DispTutorialArrow(buttonDungeon.gameObject);
                        }
                    }
                    #endregion Tutorial

                    #region Telop
                    // テロップメッセージ
                    List<object> telop = _json_dictionary["telop_text"] as List<object>;
                    // Stays null when telop_text is empty, so CoProduct skips the telop step.
                    // Otherwise each entry must be a string.
                    listTelopMessage = null;
                    if (telop.Count > 0)
                    {
                        listTelopMessage = new List<string>(telop.Count);
                        foreach (string count in telop)
                        {
                            listTelopMessage.Add(count);
                        }
                    }
                    #endregion Telop

                    // 初期化フラグを設定
                    this.isStarted = true;
                }
                // isStarted is set just above, only after the whole result has been processed.
                break;
        }
    }

    /// <summary>
    /// リクエストURLごとのエラー取得
    /// </summary>
    /// <param name="_request_url">リクエストURL</param>
    /// <param name="_error_code">エラーコード</param>
    public override void GetServerMessageError(string _request_url, int _error_code)
    {
        // A failed detail request only closes the dialog, while a failed result request returns to
        // the title scene.
        switch (_request_url)
        {
            case "ActplayItemDetail.do":
                // アイテム詳細
                // ダイアログを閉じて終了
                dialogItemDetail.CloseDialog();
                break;
            case "ActplayResult.do":
                // アクトプレイ結果
                StartCoroutine(CoExitScene("title", true, false));
                break;
        }
    }
    #endregion Event_Sim

    #region Event_Game

    //----------------------------------------------------------
    /// <summary>
    /// Destory
    /// </summary>
    /// <param name="_next_scene_name">次のシーン名</param>
    public override void OnDestoryCommonMenuBase(string _next_scene_name)
    {
        // Any destination other than Shop clears the dungeon value copied from gacha_num.
        if (_next_scene_name != "Shop")
        {
            // ショップ以外だったら
            AppGlobal.ShopActDungeon = -1;
        }

        // Load data and shared UI data are kept only for a return to DungeonSelect.
        if (_next_scene_name != "DungeonSelect")
        {
            // ダンジョン選択以外だったら
            ActLoadData.InstanceRelease();
            ActUISharedData.ReleaseInstance();
        }

        // Removes the back handler registered in CoStart, but only if the manager still exists.
        if (QuitManager.IsExist())
        {
            // クイットマネージャー情報を削除
            QuitManager.UnregisterBackDelegate(TapDungeonSelect);
        }

        // SEオブジェクト削除
        this.objectCutinJingle = null;
    }

    /// <summary>
    /// ExitFatalError
    /// </summary>
    /// <param name="_is_fatal_error_application">致命的エラーかどうか</param>
    public override void ExitFatalError(bool _is_fatal_error_application)
    {
        // Fatal errors go back to the title. Other errors prefetch City and return there.
        if (_is_fatal_error_application != false)
        {
            StartCoroutine(CoExitScene("title", true, false));
        }
        else
        {
            // プリフェッチ
            CNetworkPrefetch.instance.Prefetch("City");

            // シティ画面に戻る
            StartCoroutine(CoExitScene("City", false, false));
        }
    }
    #endregion Event_Game

    #region Event_Sequence

    //----------------------------------------------------------
    /// <summary>
    /// CoStart
    /// </summary>
    public override IEnumerator CoStart()
    {
        // Backボタン
        QuitManager.RegisterBackDelegate(TapDungeonSelect);

        // チュートリアル非表示
        DispTutorialArrow(false);

        // The offline path passes a dictionary filled by the Dummy methods through
        // GetServerMessage, so both paths use one parser.
        if (IsValidNetwork() != false)
        {
            // アクトプレイ結果
            SendServerMessage("ActplayResult.do", ServerConst.RESPONSE_TYPE.SimActUIResult, 0);
        }
        else
        {
            // アクトプレイ結果
            DummyCreateActLoadParamPlayer();
            Dictionary<string, object> dummy_json_result = new Dictionary<string, object>();
            DummyCreateJSON_ActplayResult(ref dummy_json_result);
            GetServerMessage("ActplayResult.do", dummy_json_result);
        }

        // Takes this player's entry from the load parameters. Job id 1 selects the first
        // illustration, which is why one is subtracted below.
        ActLoadParamPlayer paramPlayer = ActDef.act_load_param.player[ActDef.m_self_id];
        // 職業イラスト表示
        scriptJobIllust.SetActiveSelectOne(paramPlayer.actplay_job_id - 1);

        // 名前更新
        textPlayerName.Text = paramPlayer.user_name;

        // EXPラベル
        textExpLabel.Text = MLTable.GetString(2219).Replace("[VAL]", string.Empty);	// 「次のLvUPに必要なEXP」

        // Jingle
        string file_name = ActLoadData.GetFilePath(ACT_SE_ID.JIN_102);
        // Loads the jingle once. CoPlayCutin instantiates a fresh copy of it for each cut-in.
        objectCutinJingle = SEManager.LoadSeInstantiate(file_name);
        // Paused so the template itself stays silent and only its clones play.
        objectCutinJingle.audio.Pause();

        // BGM
        BGMManager.Play(BGMManager.RequestID.BGM_102);

        yield return null;
    }

    /// <summary>
    /// DoProductio
    /// </summary>
    public override void OnBeginMainLoop()
    {
        // The presentation runs as a coroutine so that dialogs and animations can wait across
        // frames.
        StartCoroutine(CoProduct());
    }

    //-----------------------------------------------
    /// <summary>
    /// Tap_Dungeon
    /// </summary>
    private void TapDungeonSelect()
    {
        // Also serves as the Back button handler registered in CoStart.
        StartCoroutine(CoExitScene("DungeonSelect", false, true));
    }

    /// <summary>
    /// Tap_Player
    /// </summary>
    private void TapPlayerSetting()
    {
        // Each tap handler leaves by scene name, and OnDestoryCommonMenuBase decides from that
        // name what to release.
        StartCoroutine(CoExitScene("StatusTop", false, false));
    }

    /// <summary>
    /// Tap_Shop
    /// </summary>
    private void TapShop()
    {
        // Leaving for Shop is the one exit that keeps AppGlobal.ShopActDungeon.
        StartCoroutine(CoExitScene("Shop", false, false));
    }
    #endregion Event_Sequence

    #region Event_Local

    //-----------------------------------------------
    /// <summary>
    /// GetRewardInfo
    /// </summary>
    private void GetRewardInfo(out List<RewardItemInfo> list_reward_item, List<object> list_json_item)
    {
        // 報酬アイテム情報を取得
        if (list_json_item.Count > 0)
        {
            // Each element must be a dictionary with get, type, id, num, name and is_present_box
            // keys.
            list_reward_item = new List<RewardItemInfo>(list_json_item.Count);
            foreach (Dictionary<string, object> pair in list_json_item)
            {
                RewardItemInfo itemInfo = new RewardItemInfo();
                itemInfo.num_reward_type = System.Convert.ToInt32(pair["get"]);		// 獲得タイプ
                itemInfo.num_item_type = System.Convert.ToInt32(pair["type"]);		// アイテムタイプ
                itemInfo.num_item_id = System.Convert.ToInt32(pair["id"]);			// アイテムID
                itemInfo.num_size = System.Convert.ToInt32(pair["num"]);			// 獲得数
                itemInfo.string_name = System.Convert.ToString(pair["name"]);		// アイテム名
                // Any nonzero is_present_box value counts as true.
                itemInfo.is_present_box = (System.Convert.ToInt32(pair["is_present_box"]) != 0);	// present_boxを使用したかどうか
                list_reward_item.Add(itemInfo);
            }
        }
        else
        {
            // 空っぽ
            list_reward_item = null;
        }
    }

    /// <summary>
    /// AddRewardSeparatorLineL
    /// </summary>
    private void AddRewardSeparatorLineL()
    {
        // Adds nothing while the list is empty, so a large line never comes first in the list.
        if (this.scriptRewardScrollList.Count > 0)
        {
            GameObject clone = Object.Instantiate(objectRewardLineL) as GameObject;
            this.scriptRewardScrollList.AddItem(clone);
        }
    }

    /// <summary>
    /// AddRewardSeparatorLineS
    /// </summary>
    private void AddRewardSeparatorLineS()
    {
        // Small separators go between rows inside a category and are added without any check.
        GameObject clone = Object.Instantiate(objectRewardLineS) as GameObject;
        this.scriptRewardScrollList.AddItem(clone);
    }

    /// <summary>
    /// AddRewardItemTitle
    /// </summary>
    private void AddRewardItemTitle(string _string_title)
    {
        // The title text sits on a child SpriteText of the cloned prefab.
        GameObject clone = Object.Instantiate(objectRewardTitleText) as GameObject;
        SpriteText spriteText = clone.GetComponentInChildren<SpriteText>();
        spriteText.Text = _string_title;
        this.scriptRewardScrollList.AddItem(clone);
    }

    /// <summary>
    /// AddRewardItemCommonText
    /// </summary>
    private void AddRewardItemCommonText(string _string_text, CommonMenuTextColor.FONT_COLOR _enum_color)
    {
        // The colour is set on the child text component before its text.
        GameObject clone = Object.Instantiate(objectRewardCommonText) as GameObject;
        SystemText_Active2Script systemText = clone.GetComponentInChildren<SystemText_Active2Script>();
        systemText.m_Color = CommonMenuTextColor.GetColor(_enum_color);
        systemText.Text = _string_text;
        this.scriptRewardScrollList.AddItem(clone);
    }

    /// <summary>
    /// AddRewardCategoryItem
    /// </summary>
    /// <param name="_num_reward_type">獲得タイプ</param>
    /// <param name="_num_title_text_id">見出しテキストID</param>
    /// <param name="list_reward_item">報酬アイテム一覧</param>
    private void AddRewardCategoryItem(int _num_reward_type, ushort _num_title_text_id, List<RewardItemInfo> list_reward_item)
    {
        // is_first adds the category heading at the first match only, so a category with no
        // matching entries adds nothing at all. is_two records that at least one individual row
        // has been added.
        bool is_first = true;
        bool is_two = false;
        // Type 500 entries are merged by item id, so a ticket shows once with its summed count.
        Dictionary<int, GetInfo> dicTicket = new Dictionary<int, GetInfo>();
        int num_total_gold = 0;
        int num_total_friend_point = 0;
        int num_total_ticket_point = 0;
        int num_total_bingo_point = 0;
        // Runs backwards so that RemoveAt does not shift entries not yet visited. As a result,
        // rows appear in reverse JSON order.
        for (int count = list_reward_item.Count - 1; count >= 0; count--)
        {
            // 同じカテゴリータイプだったら
            RewardItemInfo rewardItemInfo = list_reward_item[count];
            if (rewardItemInfo.num_reward_type == _num_reward_type)
            {
                if (is_first != false)
                {
                    this.AddRewardSeparatorLineL();
                    this.AddRewardItemTitle(MLTable.GetString(_num_title_text_id));
                    is_first = false;
                }

                // Types 300, 800, 900 and 1900 are only summed here and are shown later as single
                // text lines.
                if (rewardItemInfo.num_item_type == 300)
                {
                    // ゴールド
                    num_total_gold += rewardItemInfo.num_size;
                }
                else if (rewardItemInfo.num_item_type == 800)
                {
                    // ガチャチケットポイント
                    num_total_ticket_point += rewardItemInfo.num_size;
                }
                else if (rewardItemInfo.num_item_type == 900)
                {
                    // ビンゴカードポイント
                    num_total_bingo_point += rewardItemInfo.num_size;
                }
                else if (rewardItemInfo.num_item_type == 1900)
                {
                    // フレンドポイント
                    num_total_friend_point += rewardItemInfo.num_size;
                }
                else if (rewardItemInfo.num_item_type == 500)
                {
                    // チケット
                    if (dicTicket.ContainsKey(rewardItemInfo.num_item_id))
                    {
                        // A repeated ticket id adds to the first entry's count, so counts of 2 and
                        // 3 give 5.
                        dicTicket[rewardItemInfo.num_item_id].num_size += rewardItemInfo.num_size;
                    }
                    else
                    {
                        GetInfo getinfo = new GetInfo();
                        getinfo.string_name = rewardItemInfo.string_name;
                        getinfo.num_size = rewardItemInfo.num_size;
                        dicTicket.Add(rewardItemInfo.num_item_id, getinfo);
                    }
                }
                else
                {
                    // A small separator goes before every individual row except the first, so
                    // three rows get two separators.
                    if (is_two != false)
                    {
                        this.AddRewardSeparatorLineS();
                    }

                    // Every other type gets its own row, and tapping that row opens the detail
                    // dialog through OpenItemDetailDialog.
                    GameObject clone = Object.Instantiate(objectRewardItem) as GameObject;
                    ActUIRewardItem item = clone.GetComponent<ActUIRewardItem>();
                    item.UpdateView(
                        rewardItemInfo.num_item_id,
                        rewardItemInfo.string_name,
                        rewardItemInfo.num_size,
                        rewardItemInfo.is_present_box,
                        new ActUIRewardItem.DelegateOpenItemDetailDialog(this.OpenItemDetailDialog)
                    );
                    this.scriptRewardScrollList.AddItem(clone);

                    // Only rows shown individually set isUsePresentBox, which makes CoProduct show
                    // the present-box dialog.
                    if (rewardItemInfo.is_present_box != false)
                    {
                        this.isUsePresentBox = true;
                    }
                    is_two = true;
                }

                // Removing the shown entry leaves only the remaining entries for the next category
                // call.
                list_reward_item.RemoveAt(count);
            }
        }

        // 獲得系
        if (dicTicket.Count > 0 || num_total_gold > 0 || num_total_friend_point > 0 || num_total_ticket_point > 0 || num_total_bingo_point > 0)
        {
            // The summary lines follow the individual rows after a small separator, in this fixed
            // order: num_total_ticket_point, num_total_bingo_point, num_total_gold,
            // num_total_friend_point, then dicTicket.
            if (is_two != false)
            {
                this.AddRewardSeparatorLineS();
            }

            // ガチャチケットポイント
            if (num_total_ticket_point > 0)
            {
                string string_get_ticket_point = MLTable.GetString(2825);
                string_get_ticket_point = string_get_ticket_point.Replace("[num]", num_total_ticket_point.ToString());
                this.AddRewardItemCommonText(string_get_ticket_point, CommonMenuTextColor.FONT_COLOR.GREEN);
            }
            // ビンゴカードポイント
            if (num_total_bingo_point > 0)
            {
                string string_get_bingo_point = MLTable.GetString(2826);
                string_get_bingo_point = string_get_bingo_point.Replace("[num]", num_total_bingo_point.ToString());
                this.AddRewardItemCommonText(string_get_bingo_point, CommonMenuTextColor.FONT_COLOR.GREEN);
            }
            // ゴールド
            if (num_total_gold > 0)
            {
                // Two type 300 entries of 100 and 50 give one line with [num] replaced by 150.
                string string_get_gold = MLTable.GetString(2828);
                string_get_gold = string_get_gold.Replace("[num]", num_total_gold.ToString());
                this.AddRewardItemCommonText(string_get_gold, CommonMenuTextColor.FONT_COLOR.GREEN);
            }
            // フレンドポイント
            if (num_total_friend_point > 0)
            {
                string string_get_friend_point = MLTable.GetString(2827);
                string_get_friend_point = string_get_friend_point.Replace("[num]", num_total_friend_point.ToString());
                this.AddRewardItemCommonText(string_get_friend_point, CommonMenuTextColor.FONT_COLOR.GREEN);
            }
            // チケット
            if (dicTicket.Count > 0)
            {
                // One line per ticket id, with its name and summed count substituted into the
                // template.
                foreach (KeyValuePair<int, GetInfo> pair in dicTicket)
                {
                    string string_get_ticket = MLTable.GetString(2497);
                    string_get_ticket = string_get_ticket.Replace("｛チケット名｝", pair.Value.string_name);
                    string_get_ticket = string_get_ticket.Replace("｛数値｝", pair.Value.num_size.ToString());
                    this.AddRewardItemCommonText(string_get_ticket, CommonMenuTextColor.FONT_COLOR.GREEN);
                }
            }
        }
    }

    /// <summary>
    /// CoProduct
    /// </summary>
    private IEnumerator CoProduct()
    {
        // 少し時間を置く
        yield return new WaitForSeconds(0.5f);

        #region Tutorial
        // チュートリアル
        if (this.isTutorialGoShop != false)
        {
            // チュートリアルメッセージ
            ErrorDialog.Context dialog_context;
            // Context is a struct set field by field, so every field is assigned before the dialog
            // uses it.
            dialog_context.fatal = false;
            dialog_context.text = MLTable.GetString(386);
            dialog_context.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
            ErrorDialog.SetDialog(dialog_context);
            // Waits one frame at a time until the dialog reports OK, which holds back all later
            // presentation steps.
            while (ErrorDialog.GetLastStatus() != ErrorDialog.EndStatus.OK)
            {
                yield return null;
            }
        }
        #endregion Tutorial

        #region PressentBox
        // Shown when any individually listed reward was sent to the present box.
        if (this.isUsePresentBox != false)
        {
            // プレゼントボックス送りメッセージ
            ErrorDialog.Context dialog_context;
            dialog_context.fatal = false;
            dialog_context.text = MLTable.GetString(2756);
            dialog_context.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
            ErrorDialog.SetDialog(dialog_context);
            while (ErrorDialog.GetLastStatus() != ErrorDialog.EndStatus.OK)
            {
                yield return null;
            }
        }
        #endregion PressentBox

        #region LevelUP
        // The count-up runs only when experience was gained. From here on, isChangeExp highlights
        // the exp text.
        if (this.numExpAddRest > 0)
        {
            // 経験値加算演出
            this.isChangeExp = true;
            // Stops at level 99 or when fewer than two thresholds remain. It also breaks once
            // numExpAddRest is used up.
            while (
                (this.listExpUp.Count >= 2) &&
                (this.numLevel < 99)
              )
            {
                // 経験値１ステップあたりの計算
                int num_exp_now = this.numExp - this.listExpUp[0];
                // Each frame adds one thirtieth of what is left to the next threshold, at least 1
                // and at most the remaining gain. With thresholds 0 and 300 and numExp at 0, the
                // first frame adds 10 and the next adds (300-10)/30 = 9.
                int num_exp_max = this.listExpUp[1] - this.listExpUp[0];
                int num_add_step_exp = (num_exp_max - num_exp_now) / 30;
                if (num_add_step_exp <= 0)
                {
                    num_add_step_exp = 1;
                }

                // 経験値増やす
                if (num_add_step_exp > this.numExpAddRest)
                {
                    // This clamp makes the last step land exactly on the gained total.
                    num_add_step_exp = this.numExpAddRest;
                }
                // A step of zero here means the gain is fully spent.
                if (num_add_step_exp <= 0)
                {
                    break;
                }

                this.numExp += num_add_step_exp;
                this.numExpAddRest -= num_add_step_exp;

                // レベル上がる
                if (this.numExp >= this.listExpUp[1])
                {
                    // Crossing a threshold raises the level and drops the passed threshold, so
                    // indices 0 and 1 bracket the new level. The code then waits for the level-up
                    // cut-in to finish.
                    this.isChangeLevel = true;
                    this.numLevel++;

                    // 飛ばした
                    this.listExpUp.RemoveAt(0);
                    this.UpdateViewLevel();

                    // レベルアップカットイン
                    yield return StartCoroutine(CoPlayCutin(this.objectCutinLevelUp));
                }
                else
                {
                    this.UpdateViewLevel();
                }

                // One step per frame produces the visible count-up.
                yield return null;
            }
        }
        #endregion LevelUP

        #region Skill
        // Skill and stage cut-ins play after the count-up, one at a time, each waiting for the one
        // before.
        if (this.isGetSkill != false)
        {
            // スキルを習得
            yield return StartCoroutine(CoPlayCutin(this.objectCutinNewSkill));
        }
        if (this.isSkillUp != false)
        {
            // スキルが上がった
            yield return StartCoroutine(CoPlayCutin(this.objectCutinSkillUp));
        }
        #endregion Skill

        #region Tower
        if (this.isOpenStage != false)
        {
            // ダンジョン解放
            yield return StartCoroutine(CoPlayCutin(this.objectCutinStageOpen));
        }
        #endregion Tower

        #region Telop
        if (this.listTelopMessage != null)
        {
            // Each message is passed to AddTelopWebText in list order.
            List<string> copy = this.listTelopMessage;
            foreach (string string_message in copy)
            {
                this.AddTelopWebText(string_message);
            }
        }
        #endregion Telop

        yield return null;
    }

    /// <summary>
    /// CoPlayEffect
    /// </summary>
    private IEnumerator CoPlayEffect(GameObject _object_effect)
    {
        // 演出開始
        _object_effect.SetActive(true);
        // The animation is on the first child, so the effect object needs at least one child.
        GameObject object_base = _object_effect.transform.GetChild(0).gameObject;
        object_base.animation.Play();

        // 終了待ち
        while (object_base.animation.isPlaying != false)
        {
            yield return null;
        }

        // 演出終了
        _object_effect.SetActive(false);
        yield return null;

    }

    /// <summary>
    /// CoPlayCutin
    /// </summary>
    private IEnumerator CoPlayCutin(GameObject _object_cutin)
    {
        // The current BGM volume is saved so it can be restored after the cut-in.
        float num_bgm_volume = BGMManager.GetVolume();

        // SE
        GameObject object_jingle = null;
        // Clones the paused jingle loaded in CoStart, so CoStart must have run before any cut-in.
        object_jingle = Object.Instantiate(objectCutinJingle) as GameObject;
        if (object_jingle != null)
        {
            // BGMをを再生を小さく
            BGMManager.SetVolume(num_bgm_volume * 0.2f);
            // BGM drops to a fifth while the jingle plays, so a volume of 1.0 becomes 0.2.
            object_jingle.audio.Play();

            // 自動消去コンポーネント追加
            ActSePlayAutoDestroy se_play_destroy = object_jingle.AddComponent(typeof(ActSePlayAutoDestroy)) as ActSePlayAutoDestroy;
            // The added component is given the clone as its instance.
            se_play_destroy.m_instance = object_jingle;
        }

        // エフェクト
        yield return StartCoroutine(this.CoPlayEffect(this.objectEffectStart));

        // 演出開始
        _object_cutin.SetActive(true);
        // After the start effect ends, the cut-in plays its own animation and is hidden once that
        // animation stops.
        _object_cutin.animation.Play();

        // 終了待ち
        while (_object_cutin.animation.isPlaying != false)
        {
            yield return null;
        }

        // 演出終了
        _object_cutin.SetActive(false);

        // 一息つく
        yield return new WaitForSeconds(1.0f);

        // The saved volume is restored only after the one-second pause.
        BGMManager.SetVolume(num_bgm_volume);

        yield return null;
    }

    /// <summary>
    /// UpdateViewLevel
    /// </summary>
    private void UpdateViewLevel()
    {
        // レベル表示
        int num_exp_now = this.numExp - this.listExpUp[0];
        // At level 99 the maximum equals the current value, so the gauge reads full and
        // listExpUp[1] is not read.
        int num_exp_max = num_exp_now;

        if (this.numLevel < 99)
        {
            num_exp_max = (this.listExpUp[1] - this.listExpUp[0]);
        }

        // The highlight flags come from the count-up: the level text after a level-up, and the exp
        // text once experience is being added.
        this.textLevel.Text = ActUIDefault.MakeString_PlayerLevel(this.numLevel, this.isChangeLevel);
        this.textExp.Text = ActUIDefault.MakeString_PlayerExp(num_exp_now, num_exp_max, this.numLevel, this.isChangeExp);

        // Slider
        this.gaugeExp.SetValue(num_exp_now, num_exp_max);
    }

    /// <summary>
    /// OpenItemDetailDialog
    /// </summary>
    private void OpenItemDetailDialog(int _num_item_id, string _string_name)
    {
        // Opens right away with the known name and blocks closing. The full data arrives later
        // through GetServerMessage.
        this.dialogItemDetail.OpenDialog(_num_item_id, _string_name);

        // When offline, UpdateView() unblocks the dialog without any detail data.
        if (IsValidNetwork() != false)
        {
            // アイテム詳細
            SendServerMessage("ActplayItemDetail.do", ServerConst.RESPONSE_TYPE.SimActUIResult, _num_item_id);
        }
        else
        {
            // Sim
            this.dialogItemDetail.UpdateView();
        }
    }
    #endregion Event_Local
}

#endregion ActUIActionResultApplication
