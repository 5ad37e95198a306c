/*
 * Builds and runs the monster card window. OpenWindow stores the close and skill-delete callbacks,
 * creates the base and skill frame windows, then addInnerWindow puts a
 * MonsterCardWindowInnerScript for the monster into the scroll list while initParam and initSkill
 * fill the stat texts and skill rows. ChangeMonster clears the list and repeats the inner-window
 * and fill steps for another monster. FixedUpdate keeps the stats current once a monster is set,
 * and Update shows the scroll arrows only when the list is wider than its view. The back key is
 * bound to CloseWindow from Awake until CloseWindow or OnDestroy removes it, with m_Registerd
 * ensuring removal happens once.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterCardWindowScript : MonoBehaviour
{
    // attach order.
    public GameObject[] m_ArrowArray;
    /// <summary>
    /// Entry i - 1 is shown for skill slot i when that slot holds a skill; slot 0 has no line.
    /// </summary>
    public GameObject[] m_SkillLineArray;
    /// <summary>
    /// One anchor per skill slot, indexed by slot, so it needs at least as many entries as the
    /// monster has skills.
    /// </summary>
    public Transform[] m_SkillLayoutArray;
    public SpriteText m_RaceValueText;
    public SpriteText m_GrowthValueText;
    public SpriteText m_AttackValueText;
    public SpriteText m_AttackRankText;
    public SpriteText m_DefenseValueText;
    public SpriteText m_DefenseRankText;
    public SpriteText m_IntelligenceValueText;
    public SpriteText m_IntelligenceRankText;
    public SpriteText m_AgilityValueText;
    public SpriteText m_AgilityRankText;
    public SpriteText m_SiegeValueText;
    public SpriteText m_SiegeRankText;
    public SpriteText m_RangeValueText;
    public SpriteText m_StaminaValueText;
    public SpriteText m_TimeValueText;
    public SpriteText m_AwakeValueText;
    public MonsterCardWindowGaugeScript m_Gauge;
    public UIScrollList m_ScrollList;
    public MonsterCardSystemFontServerScript m_SystemFontServer;

    //----------------------------------------------------------------
    // member.
    //----------------------------------------------------------------
    SIM_Monster m_Monster;
    /// <summary>
    /// Invoked once from CloseWindow before the window is destroyed.
    /// </summary>
    System.Action m_CloseWindowAction;
    /// <summary>
    /// Handed only to skill slots after the first.
    /// </summary>
    System.Action<long, int> m_SkillDeleteAction;
    MonsterCardWindowInnerScript m_InnerWindow;
    /// <summary>
    /// Prefab loaded once in Awake and instantiated for each occupied skill slot.
    /// </summary>
    Object m_SkillResource;
    /// <summary>
    /// True between RegistQuitManager and UnRegistQuitManager.
    /// </summary>
    bool m_Registerd = false;

    //----------------------------------------------------------------
    // methods - Unity default.
    //----------------------------------------------------------------
    /** Quit イベントに登録. */
    private void RegistQuitManager()
    {
        m_Registerd = true;
        // Pushes first, then registers; UnRegistQuitManager undoes these in reverse order.
        QuitManager.PushBackDelegate();
        QuitManager.RegisterBackDelegate(CloseWindow);
    }
    /** Quit イベントから登録解除 */
    private void UnRegistQuitManager()
    {
        // Prevents a second pop when CloseWindow is followed by OnDestroy.
        if (m_Registerd == false)
        {
            return;
        }

        m_Registerd = false;
        QuitManager.UnregisterBackDelegate(CloseWindow);
        QuitManager.PopBackDelegate();
    }

    /** 生成時 */
    void Awake()
    {
        m_SkillResource = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardWindowSkillPrefab");

        RegistQuitManager();
        
    }

    /** 終了時 */
    void OnDestroy()
    {
        UnRegistQuitManager();
    }

    /** 毎フレーム毎に呼ばれる */
    void Update()
    {
        // Arrows are needed only when the content is wider than the visible area.
        if (m_ScrollList.ContentExtents > m_ScrollList.viewableArea.x)
        {
            float scrollPosition = m_ScrollList.ScrollPosition;
            // At position 0 only arrow 0 shows, at 1 only arrow 1, and between the two ends both
            // show.
            m_ArrowArray[0].SetActive(scrollPosition < 1.0f);
            m_ArrowArray[1].SetActive(scrollPosition > 0.0f);
        }
        else
        {
            m_ArrowArray[0].SetActive(false);
            m_ArrowArray[1].SetActive(false);
        }
    }

    /** 物理演算タイミング毎に呼ばれる */
    void FixedUpdate()
    {
        if (m_Monster != null)
        {
            // Rewrites only the stat texts on each physics step; skill rows are not refreshed
            // here.
            initParam();
        }
    }

    //----------------------------------------------------------------
    // methods - event.
    //----------------------------------------------------------------
    public void UpdateParam()
    {
        // Refreshes both stats and skill rows for the current monster.
        initParam();
        initSkill();
    }

    public void ChangeMonster(SIM_Monster monster)
    {
        // Empties the list before the new inner window is added.
        m_ScrollList.ClearList(true);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        // Returns the list to its start for the new monster.
        m_ScrollList.ScrollPosition = 0;

        addInnerWindow(monster);
        initParam();
        initSkill();
    }

    //----------------------------------------------------------------
    // methods - public.
    //----------------------------------------------------------------
    public void OpenWindow(
        SIM_Monster monster,
        System.Action closeWindowAction)
    {
        // Without a delete callback, no skill row receives one.
        OpenWindow(monster, closeWindowAction, null);
    }

    public void OpenWindow(
        SIM_Monster monster,
        System.Action closeWindowAction,
        System.Action<long, int> skillDeleteAction)
    {
        m_CloseWindowAction = closeWindowAction;
        m_SkillDeleteAction = skillDeleteAction;

        // Frames are built before the inner window, and addInnerWindow sets m_Monster, which both
        // fill methods read.
        instantiateBaseWindow(this.transform);
        instantiateSkillWindow(this.transform);

        addInnerWindow(monster);
        initParam();
        initSkill();
    }

    /** モンスターカードウィンドウを閉じる */
    public void CloseWindow()
    {
        // Unbinds the back key first so a later back press cannot call this again.
        UnRegistQuitManager();
        if (m_InnerWindow != null)
        {
            // The inner window's full-size copy has no parent here, so it must be closed
            // explicitly; destroying this object would not remove it.
            m_InnerWindow.CloseWindow();
        }

        if (m_CloseWindowAction != null)
        {
            m_CloseWindowAction();
        }

        // Destroy takes effect at the end of the frame; assets are unloaded and a collection
        // forced afterwards.
        Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    //----------------------------------------------------------------
    // methods - instance.
    //----------------------------------------------------------------
    private void instantiateBaseWindow(Transform parentTransform)
    {
        Object loader = ResourceManager.Load("Window/GenericWindow");
        GameObject obj = Instantiate(loader) as GameObject;
        obj.transform.parent = parentTransform;
        obj.transform.position = parentTransform.position;
        obj.transform.Translate(0, 0, 0.3f);

        GenericWindow window = obj.GetComponent<GenericWindow>();
        // A 920 by 605 frame with a background plate, no button row and no text.
        window.m_WindowSize = new Vector2(920, 605);
        window.m_IsBgPlate = true;
        window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
        window.m_Text = string.Empty;

        // The prefab must contain a child named CloseButton, which is wired by name to
        // CloseWindow.
        UIButton closeButton = obj.transform.FindChild("CloseButton").GetComponent<UIButton>();
        closeButton.scriptWithMethodToInvoke = this;
        closeButton.methodToInvoke = "CloseWindow";
    }

    private GameObject instantiateSkillWindow(Transform parentTransform)
    {
        Object loader = ResourceManager.Load("Window/Window02");
        GameObject obj = Instantiate(loader) as GameObject;
        obj.transform.parent = parentTransform;
        obj.transform.position = parentTransform.position;
        // Placed 266 right and 24 up from this window's position.
        obj.transform.Translate(266, 24, 0.3f);
        NinePartsWindow window = obj.GetComponent<NinePartsWindow>();
        window.m_WindowSize = new Vector2(288, 416);
        // Called after the size is set so the nine-part frame is built at 288 by 416.
        window.CreateWindow();
        return obj;
    }

    //----------------------------------------------------------------
    // methods - init.
    //----------------------------------------------------------------
    private void initParam()
    {
        MonsterDataBase.Monster monsterData = AppGlobal.GetMonster(m_Monster.m_id);

        m_RaceValueText.Text = AppGlobal.GetRace(monsterData.race).name;
        m_GrowthValueText.Text = AppGlobal.GetGrowth(monsterData.growth).name;

        // Stats are stored multiplied by 1000; getParamText converts them back to whole numbers.
        m_AttackValueText.Text
            = getParamText(m_Monster.attack_m1000, m_Monster.attack_bonus_m1000);
        m_DefenseValueText.Text
            = getParamText(m_Monster.defense_m1000, m_Monster.defense_bonus_m1000);
        m_IntelligenceValueText.Text
            = getParamText(m_Monster.intelli_m1000, m_Monster.intelli_bonus_m1000);
        m_AgilityValueText.Text
            = getParamText(m_Monster.agility_m1000, m_Monster.agility_bonus_m1000);
        m_SiegeValueText.Text
            = getParamText(m_Monster.siege_m1000, m_Monster.siege_bonus_m1000);

        // Ranks are derived from the per-stat growth values.
        m_AttackRankText.Text = MonsterCardGrowthRank.GetText(
            MonsterCardGrowthRank.Param.Attack,
            m_Monster.up_attack_m1000);
        m_DefenseRankText.Text = MonsterCardGrowthRank.GetText(
            MonsterCardGrowthRank.Param.Defense,
            m_Monster.up_defense_m1000);
        m_IntelligenceRankText.Text = MonsterCardGrowthRank.GetText(
            MonsterCardGrowthRank.Param.Intelligence,
            m_Monster.up_intelli_m1000);
        m_AgilityRankText.Text = MonsterCardGrowthRank.GetText(
            MonsterCardGrowthRank.Param.Agility,
            m_Monster.up_agility_m1000);
        m_SiegeRankText.Text = MonsterCardGrowthRank.GetText(
            MonsterCardGrowthRank.Param.Siege,
            m_Monster.up_siege_m1000);

        m_RangeValueText.Text = monsterData.range.ToString();

        if (m_Monster.uniqData != null)
        {
            // Stamina is truncated to int on both sides, e.g. 45.7 of 100 shows "45/100".
            m_StaminaValueText.Text
                = (int)m_Monster.uniqData.stamina + "/" + (int)m_Monster.uniqData.stamina_max;
            // Recovery time in seconds is turned into a time string.
            m_TimeValueText.Text
                = ServerWebAccessMain.GetStringFromSecond((long)m_Monster.uniqData.recovery_time);
            m_AwakeValueText.Text
                = m_Monster.uniqData.awake_exp.ToString();

            m_Gauge.SetValue(m_Monster.uniqData.stamina, m_Monster.uniqData.stamina_max);
        }
        else
        {
            // Without unique data fixed values are shown and the gauge is set to 100 of 300.
            m_StaminaValueText.Text = "100";
            m_TimeValueText.Text = "00:00:00";
            m_AwakeValueText.Text = "0";

            m_Gauge.SetValue(100, 300);
        }
    }

    private void initSkill()
    {
        // All lines are hidden first and re-shown only for occupied slots.
        foreach (GameObject gameObject in m_SkillLineArray)
        {
            gameObject.SetActive(false);
        }

        for (int i = 0; i < m_Monster.skills.Length; ++i)
        {
            SIM_Monster.Skill skill = m_Monster.skills[i];
            // A skill id of 0 marks an empty slot.
            if (skill.id != 0)
            {
                // タイムカプセル表示用.
                if (0 < i && i <= m_SkillLineArray.Length)
                {
                    m_SkillLineArray[i - 1].SetActive(true);
                }
                GameObject skillObject = null;
                // Reuses the slot's existing instance by its clone name so repeated calls do not
                // stack duplicate rows.
                Transform skillTransform = m_SkillLayoutArray[i].FindChild("MonsterCardWindowSkillPrefab(Clone)");
                if (skillTransform == null)
                {
                    skillObject = Instantiate(m_SkillResource) as GameObject;
                    skillObject.transform.parent = m_SkillLayoutArray[i];
                    skillObject.transform.position = m_SkillLayoutArray[i].transform.position;
                }
                else
                {
                    skillObject = skillTransform.gameObject;
                    skillObject.SetActive(true);
                }
                MonsterCardWindowSkillScript skillScript
                    = skillObject.GetComponent<MonsterCardWindowSkillScript>();

                // Defaults to 10; with unique data slots 0, 1 and 2 take max, max_2 and max_3 from
                // the level reached by awake_exp, and later slots keep 10.
                int levelMax = 10;
                if (m_Monster.uniqData != null)
                {
                    MonsterSkillDataBase.Level levelData
                        = AppGlobal.GetMonsterSkillLevel(m_Monster.uniqData.awake_exp);
                    switch (i)
                    {
                        case 0:
                            levelMax = levelData.max;
                            break;
                        case 1:
                            levelMax = levelData.max_2;
                            break;
                        case 2:
                            levelMax = levelData.max_3;
                            break;
                    }
                }

                System.Action<long, int> skillDeleteAction = null;
                // The first slot never receives a delete callback.
                if (i != 0)
                {
                    skillDeleteAction = m_SkillDeleteAction;
                }
                // Display numbers start at 1 while the skill index starts at 0.
                skillScript.Initialize(i + 1, m_Monster, i, levelMax, m_SystemFontServer, skillDeleteAction);
            }
            else
            {
                // An empty slot hides any row left from an earlier fill.
                Transform skillTransform = m_SkillLayoutArray[i].FindChild("MonsterCardWindowSkillPrefab(Clone)");
                if (skillTransform != null)
                {
                    skillTransform.gameObject.SetActive(false);
                }
            }
        }
    }

    private static string getParamText(int baseParam, int bonusParam)
    {
        string paramText;
        int sign;

        // Integer division truncates toward zero: a base of 12345 shows "12".
        paramText = (baseParam / 1000).ToString();
        // A bonus of 2500 adds "(+2)", -1500 adds "(-1)", and anything from -999 to 999 adds
        // nothing.
        sign = bonusParam / 1000;
        if (sign > 0)
        {
            paramText += "(+" + sign + ")";
        }
        else if (sign < 0)
        {
            paramText += "(-" + (-sign) + ")";
        }

        return paramText;
    }

    private MonsterCardWindowInnerScript instantiateInnerWindow(Transform parentTransform)
    {
        Object loader = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardWindowInnerPrefab");
        GameObject obj = Instantiate(loader) as GameObject;
        obj.transform.parent = parentTransform;
        obj.transform.position = parentTransform.position;
        return obj.GetComponent<MonsterCardWindowInnerScript>();
    }

    private static UIListItemContainer instantiateListItemContainer()
    {
        // Empty container that becomes the scroll list item holding the inner window.
        GameObject obj = new GameObject("List Item Container");
        return obj.AddComponent<UIListItemContainer>();
    }

    private void addInnerWindow(SIM_Monster monster)
    {
        m_Monster = monster;
        // The font server is set up for the monster before the inner window, which uses it, is
        // opened.
        m_SystemFontServer.Setup(m_Monster, false);

        // Arrows stay hidden until the next Update re-evaluates the list extent.
        m_ArrowArray[0].SetActive(false);
        m_ArrowArray[1].SetActive(false);

        UIListItemContainer listItemContainer = instantiateListItemContainer();
        m_InnerWindow = instantiateInnerWindow(listItemContainer.gameObject.transform);
        m_InnerWindow.OpenWindow(monster, m_SystemFontServer);

        // Added to the list only after the inner window has built its card.
        m_ScrollList.AddItem(listItemContainer.gameObject);
    }
}
