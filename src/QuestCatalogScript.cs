/*
 * Shows the current quest list as a column of tappable buttons and opens a quest window when one
 * is tapped. SetQuestData stores the server's quest state and raises a flag, and the next
 * FixedUpdate rebuilds the buttons from it. Buttons slide out, slide into their slots or are
 * created, and a queue wakes them one after another. Tapping opens a window sorted by list order,
 * with skit playback through SkitMain. Closing that window sends the confirmed quests, the prize
 * claim or the watched skit to the server, and the reload callback runs after the chosen response.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuestCatalogScript : MonoBehaviour
{

    /// <summary>
    /// Parent handed to MoveTo and FixedTo for every button, so the layout positions below act as
    /// local positions under it.
    /// </summary>
    public Transform m_ButtonListTopTransform;
    /// <summary>
    /// Visible slots, top to bottom. Only the first min(quest count, slot count) quests get a
    /// button.
    /// </summary>
    public GameObject[] m_LayoutInArray;
    /// <summary>
    /// Exit positions, indexed by the slot a button held before its quest left the visible range.
    /// </summary>
    public GameObject[] m_LayoutOutArray;
    public SpriteText m_QuestNumberText;

    /// <summary>
    /// Offset added to a slot position to give the start point for a newly created button that
    /// slides into that slot.
    /// </summary>
    public Vector3 m_ButtonFirstPosition;

    public SkitMainScript m_SkitMain = null;

    /// <summary>
    /// Hidden copy of the button prefab. Its children, named as in r_ButtonNameArray, are cloned
    /// for each new button.
    /// </summary>
    private GameObject m_CatalogButtons;
    /// <summary>
    /// Clear sound passed to every quest window. It is stopped on load so it only plays when the
    /// window asks for it.
    /// </summary>
    private AudioSource m_AudioSourceClearSe ;
    private UnityEngine.Object m_ProgressInfoResource;
    private UnityEngine.Object m_StatusIconResource;
    private UnityEngine.Object m_CrownIconResource;
    private UnityEngine.Object m_MessageWindowResource;
    private UnityEngine.Object m_CreateEffectResource;
    private UnityEngine.Object m_DestroyEffectResource;
    /// <summary>
    /// Live catalog buttons. Destroyed entries are pruned at the start of each rebuild.
    /// </summary>
    private List<GameObject> m_QuestButtonList = new List<GameObject>();
    private ButtonStarter m_ButtonStarter = new ButtonStarter();

    /// <summary>
    /// Server state copied by SetQuestData. Null means the server sent none.
    /// </summary>
    private int[] m_NowCompleteQuestIds = null;
    private NowProgressQuest[] m_NowProgressQuests = null;
    private int[] m_NowAppearQuestIds = null;

    private QuestData[] m_QuestDataArray = null;
    /// <summary>
    /// Filled by CloseWindow and read later by the server request delegates.
    /// </summary>
    private int[] m_QuestIdConfirmedArray = null;
    /// <summary>
    /// Prize quest ID from the last window close. A value of 0 or less means no claim.
    /// </summary>
    private int m_QuestIdReceive = 0;
    /// <summary>
    /// Quest whose skit was watched in the open window. openPanel resets it to 0.
    /// </summary>
    private int m_QuestIdSkit = 0;

    /// <summary>
    /// Raised by SetQuestData so the rebuild runs once, on the next FixedUpdate.
    /// </summary>
    private bool m_CatalogUpdateFlag = false;

    /// <summary>
    /// Gate checked before a window opens. A false result blocks a tap, and CoTutorialOpen keeps
    /// polling it until it returns true.
    /// </summary>
    public Func<bool> OpenWindowFunc
    {
        set { m_OpenWindowFunc = value; }
    }

    public Action CloseWindowAction
    {
        set { m_CloseWindowAction = value; }
    }

    public Action ReloadAction
    {
        set { m_ReloadAction = value; }
    }

    public SkitMainScript SkitMain
    {
        get { return m_SkitMain; }
    }

    /// <summary>
    /// Forwarded straight to SkitMain and not stored here.
    /// </summary>
    public Action SkitBeginAction
    {
        set { SkitMain.BeginAction = value; }
    }

    public Action SkitEndAction
    {
        set { SkitMain.EndAction = value; }
    }

    /// <summary>
    /// Child names in the buttons prefab, indexed by quest category modulo 7.
    /// </summary>
    private readonly string[] r_ButtonNameArray = {
        "Button Production", "Button Domestic", "Button War", "Button Diplomacy", "Button Action", "Button Special", "Button Event",
    };

    /// <summary>
    /// Set in tutorial king mode. In this mode the end of a skit loads the opening scene, and
    /// CloseWindow sends nothing to the server.
    /// </summary>
    private bool m_Opening = false;
    /// <summary>
    /// Whether the last quest list held any tutorial quest. It is used to detect the moment the
    /// tutorial ends.
    /// </summary>
    private bool m_TutorialMode = false;

    private void Awake()
    {
        if (AppGlobal.m_is_tutrial_king_mode)
        {
            m_Opening = true;
        }

        // 親ののUIを探す.
        GameObject inoutObject = GameObject.Find("SimUI/MenuL");
        if (inoutObject != null)
        {
            // Reparents under the menu and zeroes local x and z, keeping the prefab's y.
            transform.parent = inoutObject.transform;

            Vector3 position = transform.localPosition;
            transform.localPosition = new Vector3(0.0f, position.y, 0.0f);
        }

        // UI.
        UnityEngine.Object resource;

        resource = ResourceManager.Load("SIM/Quest/Prefabs/QuestCatalogButtonsPrefab");
        m_CatalogButtons = UnityEngine.Object.Instantiate(resource) as GameObject;
        m_CatalogButtons.transform.parent = transform;
        // Deactivated because it only serves as a template source.
        m_CatalogButtons.SetActive(false);

        m_ProgressInfoResource = ResourceManager.Load("SIM/Quest/Prefabs/QuestProgressInfoPrefab");
        m_StatusIconResource = ResourceManager.Load("SIM/Quest/Prefabs/QuestStatusIconPrefab");
        m_CrownIconResource = ResourceManager.Load("SIM/Quest/Prefabs/QuestCrownIconPrefab");
        m_MessageWindowResource = ResourceManager.Load("SIM/Quest/Prefabs/QuestMessageWindowPrefab");

        // エフェクト.
        m_CreateEffectResource = ResourceManager.Load("SIM/Quest/Effects/eff_ctv_dr_newquestfire");
        m_DestroyEffectResource = ResourceManager.Load("SIM/Quest/Effects/eff_ctv_dr_crystaltouch");

        // SE.
        GameObject seInstance = SEManager.LoadSeInstantiate("SE/AudioSources/JIN_101");
        if (seInstance != null)
        {
            // Kept at scene root rather than under this object.
            SceneManager.AppendSceneRoot(seInstance);
            m_AudioSourceClearSe = seInstance.GetComponent<AudioSource>();
            m_AudioSourceClearSe.Stop();
        }
    }

    private void FixedUpdate()
    {
        if (m_CatalogUpdateFlag == true)
        {
            // The flag is cleared after the rebuild, so one SetQuestData causes exactly one
            // rebuild.
            updateCatalog();
            m_CatalogUpdateFlag = false;
        }

        // Advances the staggered wake-up queue every fixed step.
        m_ButtonStarter.Update();
    }

    /// <summary>
    /// Rebuilds the button column from m_QuestDataArray in three passes. First it moves away
    /// buttons whose quest left the visible slots. Then it moves the remaining buttons into their
    /// new slots. Last it creates buttons for slots that still have none.
    /// </summary>
    private void updateCatalog()
    {
        if (m_QuestDataArray == null)
        {
            // クエストデータ取得前.
            return;
        }

        // 待機中のボタンを起動.
        m_ButtonStarter.WakeUp();

        // nullのボタンを削除.
        for (int i = m_QuestButtonList.Count - 1; i >= 0; --i)
        {
            // Unity's overloaded == also treats destroyed objects as null.
            if (m_QuestButtonList[i] == null)
            {
                // 消されたボタン.
                m_QuestButtonList.RemoveAt(i);
            }
        }

        // Y座標の降順に並び変え.
        Comparison<GameObject> yCompareFunc = delegate(GameObject a, GameObject b)
        {
            // The difference is truncated to int, so buttons less than one unit apart in y compare
            // as equal. For example, 10.4 against 10.0 gives (int)(-0.4) = 0.
            return (int)(b.transform.position.y - a.transform.position.y);
        };

        m_QuestButtonList.Sort(yCompareFunc);

        // リストのレイアウトをIDの配列に変換.
        int layoutCount = (m_QuestDataArray.Length < m_LayoutInArray.Length) ? m_QuestDataArray.Length : m_LayoutInArray.Length;
        int[] layoutQuestIdArray = new int[layoutCount];
        for (int i = 0; i < layoutCount; i++)
        {
            layoutQuestIdArray[i] = m_QuestDataArray[i].GetQuestId();
        }

        // クエストのインデックス配列.
        int[] questIdArray = new int[m_QuestDataArray.Length];
        for (int i = 0; i < m_QuestDataArray.Length; i++)
        {
            questIdArray[i] = m_QuestDataArray[i].GetQuestId();
        }

        // ボタンリストからクエストボタンの場所を探して下に行かせる.
        for (int qbIndex = 0; qbIndex < m_QuestButtonList.Count; qbIndex++)
        {
            GameObject questButton = m_QuestButtonList[qbIndex];
            QuestCatalogButtonScript script = questButton.GetComponent<QuestCatalogButtonScript>();

            int layoutIndex = Array.IndexOf(layoutQuestIdArray, script.QuestData.GetQuestId());
            // The button's quest is not in a visible slot: either it fell past the last slot or it
            // is gone from the list.
            if (layoutIndex < 0)
            {
                // リストから削除.
                bool moveReserveFlag = true;

                int questIndex = Array.IndexOf(questIdArray, script.QuestData.GetQuestId());
                if (questIndex >= 0)
                {
                    // The quest still exists, so the button slides to the exit point for the slot
                    // it last held.
                    moveReserveFlag = script.MoveTo(
                        m_ButtonListTopTransform, questButton.transform.localPosition,
                        m_LayoutOutArray[ script.LayoutIndex ].transform.localPosition, true, null, ""
                    );
                }
                else
                {
                    // The quest is gone, so the button stays where it is and plays the destroy
                    // effect. moveReserveFlag stays true in this branch.
                    script.FixedTo(m_ButtonListTopTransform, questButton.transform.localPosition, true, instantiateEffectDestroyIcon);
                }

                if (moveReserveFlag == true)
                {
                    UIButton uiButton = questButton.GetComponent<UIButton>();
                    // Clears the tap target so a leaving button no longer opens a window.
                    uiButton.scriptWithMethodToInvoke = null;
                    uiButton.methodToInvoke = "";

                    m_ButtonStarter.AddList(questButton);
                }
            }
        }

        // ボタンリストのクエストボタンを上から配置する.
        for (int qbIndex = 0; qbIndex < m_QuestButtonList.Count; qbIndex++)
        {
            GameObject questButton = m_QuestButtonList[qbIndex];
            QuestCatalogButtonScript script = questButton.GetComponent<QuestCatalogButtonScript>();

            // レイアウトインデックスを見つける.
            int layoutIndex = Array.IndexOf(layoutQuestIdArray, script.QuestData.GetQuestId());
            if (layoutIndex >= 0)
            {
                // Refreshes the clear, new and tutorial icons, because the quest state may have
                // changed since the button was made.
                instantiateQuestState(questButton.transform, script.QuestData);

                script.LayoutIndex = layoutIndex;

                Action<Transform, String> instantiateFunc = null;
                string progressText = "";

                // 現在進行中のクエスト.
                if (m_NowProgressQuests != null)
                {
                    NowProgressQuest nowProgress = Array.Find(
                        m_NowProgressQuests, q => q.id == script.QuestData.GetQuestId()
                    );

                    if (nowProgress != null)
                    {
                        instantiateFunc = instantiateProgress;
                        progressText = nowProgress.text;
                    }
                }

                // A queued move rebinds the tap to the new slot. For example, slot 2 gives
                // "TapButton2", which calls openWindow(2).
                if (script.MoveTo(m_ButtonListTopTransform, questButton.transform.localPosition, m_LayoutInArray[layoutIndex].transform.localPosition, false, instantiateFunc, progressText) == true)
                {
                    UIButton uiButton = questButton.GetComponent<UIButton>();
                    uiButton.scriptWithMethodToInvoke = this;
                    uiButton.methodToInvoke = "TapButton" + layoutIndex;

                    m_ButtonStarter.AddList(questButton);
                }
            }
        }

        // 足りないクエストボタンを作る.
        for (int layoutIndex = 0; layoutIndex < layoutCount; layoutIndex++)
        {
            QuestData questData = m_QuestDataArray[layoutIndex];

            Predicate<GameObject> findFunc = delegate(GameObject go)
            {
                QuestCatalogButtonScript script = go.GetComponent<QuestCatalogButtonScript>();
                return (script.QuestData.GetQuestId() == questData.GetQuestId());
            };

            // Matches by quest ID, so a slot whose quest already has a button, perhaps in another
            // slot, gets no second button.
            if (m_QuestButtonList.Find(findFunc) == null)
            {
                // 足りないボタンを作る.
                GameObject questButtonObject = instantiateButton(questData);
                m_QuestButtonList.Add(questButtonObject);

                QuestCatalogButtonScript script = questButtonObject.GetComponent<QuestCatalogButtonScript>();
                script.QuestData = questData;
                script.LayoutIndex = layoutIndex;

                // Quests that appeared just now are placed directly in their slot with the create
                // effect. That effect may auto-open the quest window.
                if ((m_NowAppearQuestIds != null)
                && (Array.IndexOf(m_NowAppearQuestIds, questData.GetQuestId()) >= 0))
                {
                    // 画面外には行かせずにボタンリストに配置だけする.
                    // 作成エフェクト付き.

                    script.FixedTo(m_ButtonListTopTransform, m_LayoutInArray[layoutIndex].transform.localPosition, false, instantiateEffectCreateIcon);
                }
                else
                {
                    // 作った位置から移動.
                    Action<Transform, String> instantiateFunc = null;
                    string progressText = "";

                    // 現在進行中のクエスト.
                    if (m_NowProgressQuests != null)
                    {
                        NowProgressQuest nowProgress = Array.Find(
                            m_NowProgressQuests, q => q.id == questData.GetQuestId()
                        );

                        if (nowProgress != null)
                        {
                            instantiateFunc = instantiateProgress;
                            progressText = nowProgress.text;
                        }
                    }

                    // All other new buttons slide from slot + m_ButtonFirstPosition to the slot.
                    script.MoveTo(m_ButtonListTopTransform,
                        m_LayoutInArray[layoutIndex].transform.localPosition + m_ButtonFirstPosition,
                        m_LayoutInArray[layoutIndex].transform.localPosition,
                        false, instantiateFunc, progressText
                    );
                }

                UIButton uiButton = questButtonObject.GetComponent<UIButton>();
                uiButton.scriptWithMethodToInvoke = this;
                uiButton.methodToInvoke = "TapButton" + layoutIndex;

                m_ButtonStarter.AddList(questButtonObject);
            }
        }

        // 残りの個数.
        m_QuestNumberText.Text = m_QuestDataArray.Length.ToString();
    }

    /// <summary>
    /// カタログボタンを作る.
    /// </summary>
    private GameObject instantiateButton(QuestData questData)
    {
        // Wraps the category into the name table. For example, category 9 gives 9 % 7 = 2, which
        // is "Button War".
        int category = questData.GetCategory() % r_ButtonNameArray.Length;
        // The clone has no parent here. The caller's MoveTo or FixedTo receives the list top
        // transform.
        GameObject questButtonObject = UnityEngine.Object.Instantiate(
            m_CatalogButtons.transform.FindChild(r_ButtonNameArray[category]).gameObject
        ) as GameObject;

        // クリア/新規アイコン.
        instantiateQuestState(questButtonObject.transform, questData);

        // 特別アイコン.
        instantiateQuestSpecialIcon(questButtonObject.transform, questData);

        return questButtonObject;
    }

    /// <summary>
    /// クリア/新規/チュートリアルアイコン.
    /// </summary>
    private void instantiateQuestState(Transform parentTransform, QuestData questData)
    {
        // The clear icon takes priority. instantiateSubIcon returns null when the quest is not
        // complete and removes any stale clear icon.
        GameObject subIconObject = instantiateSubIcon("Clear Icon", questData.IsComplete(), parentTransform);
        if (subIconObject == null)
        {
            // Without a clear icon, the new icon is created or removed according to IsNew.
            subIconObject = instantiateSubIcon("New Icon", questData.IsNew(), parentTransform);
        }
        else
        {
            if (questData.IsTutorial() == true)
            {
                // The name matches Unity's default clone naming for the arrow prefab below, so the
                // arrow is added only once.
                Transform tutorialTransform = parentTransform.FindChild("TutorialArrow(Clone)");
                if (tutorialTransform == null)
                {
                    // チュートリアル表示.
                    UnityEngine.Object resource = ResourceManager.Load("SIM/UI/TutorialArrow");
                    GameObject tutorialObject = UnityEngine.Object.Instantiate(resource) as GameObject;
                    tutorialObject.transform.parent = parentTransform;
                    tutorialObject.transform.position = parentTransform.position;
                    tutorialObject.transform.Translate(0.0f, 8.0f, -0.1f);
                }
            }

            // 新規アイコンは消しておく.
            instantiateSubIcon("New Icon", false, parentTransform);
        }

        if (subIconObject != null)
        {
            // Places whichever icon survived 12 units below the button centre and slightly in
            // front of it.
            subIconObject.transform.parent = parentTransform;
            subIconObject.transform.position = parentTransform.position;
            subIconObject.transform.Translate(0.0f, -12.0f, -0.1f);
        }
    }

    /// <summary>
    /// (ステータスアイコンの子)クリア/新規アイコン.
    /// </summary>
    private GameObject instantiateSubIcon(string text, bool flag, Transform parentTransform)
    {
        // Looks up an existing icon by name, so repeated calls reuse or remove the same child. It
        // returns the icon when flag is true and returns null otherwise.
        Transform foundTransform = parentTransform.FindChild(text);

        if (flag == true)
        {
            if (foundTransform == null)
            {
                GameObject subIconObject = UnityEngine.Object.Instantiate(m_StatusIconResource) as GameObject;
                subIconObject.name = text;

                PackedSprite sprite = subIconObject.GetComponent<PackedSprite>();
                // Picks the sprite pattern: 1 for the new icon and 0 for any other name, such as
                // the clear icon.
                int pattern = (text == "New Icon") ? 1 : 0;
                SpriteUtility.SetPattern(sprite, pattern);

                return subIconObject;
            }
            else
            {
                return foundTransform.gameObject;
            }
        }
        else
        {
            if (foundTransform != null)
            {
                UnityEngine.Object.Destroy(foundTransform.gameObject);
            }
        }

        return null;
    }

    /// <summary>
    /// クエストの特別アイコン.
    /// </summary>
    private void instantiateQuestSpecialIcon(Transform parentTransform, QuestData questData)
    {
        // 王冠.
        if (questData.PrizeList != null)
        {
            // Only the first prize with a non-negative IconIndex is used. Its index selects the
            // crown sprite, and the loop stops there even when a crown already exists.
            foreach (QuestData.PrizeData item in questData.PrizeList)
            {
                if (item.IconIndex >= 0)
                {
                    Transform foundTransform = parentTransform.FindChild("Crown");
                    if (foundTransform == null)
                    {
                        // 王冠を表示.
                        GameObject subIconObject = UnityEngine.Object.Instantiate(m_CrownIconResource) as GameObject;
                        subIconObject.name = "Crown";

                        PackedSprite sprite = subIconObject.GetComponent<PackedSprite>();
                        SpriteUtility.SetPattern(sprite, item.IconIndex);

                        subIconObject.transform.parent = parentTransform;
                        subIconObject.transform.position = parentTransform.position;
                        subIconObject.transform.Translate(24.0f, 24.0f, -0.1f);
                    }

                    break;
                }
            }
        }
    }

    /// <summary>
    /// 現在進行状況.
    /// </summary>
    private void instantiateProgress(Transform parentTransform, string progressText)
    {
        // Handed to MoveTo as a callback together with the quest's progress text. The info panel
        // sits 56 units to the right of the button.
        GameObject progressInfoObject = UnityEngine.Object.Instantiate(m_ProgressInfoResource) as GameObject;
        progressInfoObject.transform.parent = parentTransform;
        progressInfoObject.transform.position = parentTransform.position;
        progressInfoObject.transform.Translate(56.0f, 0.0f, 0.0f);

        SpriteText progressText2 = progressInfoObject.transform.FindChild("Text").GetComponent<SpriteText>();
        progressText2.Text = progressText;
    }

    /// <summary>
    /// Waits one frame at a time until the open gate allows a window, then opens with tutorial set.
    /// That flag skips the gate check, which has already passed here.
    /// </summary>
    private IEnumerator CoTutorialOpen(int index)
    {
        if ( m_OpenWindowFunc!=null )
        {
            while(m_OpenWindowFunc()==false)
            {
                yield return null;
            }
        }
        openWindow(index, true);
    }

    /// <summary>
    /// 新規クエストエフェクト.
    /// </summary>
    private GameObject instantiateEffectCreateIcon(Transform parentTransform)
    {
        GameObject effectObject = UnityEngine.Object.Instantiate(m_CreateEffectResource) as GameObject;

        effectObject.transform.parent = parentTransform;
        effectObject.transform.position = parentTransform.position;
        effectObject.transform.Translate(0.0f, 0.0f, -5.0f);

        // Auto-open applies only outside tutorial king mode, for auto-open or tutorial quests that
        // are in the appear list.
        if ((m_NowAppearQuestIds != null) && !AppGlobal.m_is_tutrial_king_mode )
        {
            // 即座に登場した場合は自動で開く.
            QuestCatalogButtonScript script = parentTransform.gameObject.GetComponent<QuestCatalogButtonScript>();
            if (script.QuestData.IsAutoOpen() || script.QuestData.IsTutorial())
            {
                if (Array.IndexOf(m_NowAppearQuestIds, script.QuestData.GetQuestId()) >= 0)
                {
                    // Uses the position in the unsorted quest array, which openWindow then maps to
                    // the sorted position. If the quest is no longer found, no window opens.
                    int index = Array.IndexOf(m_QuestDataArray, script.QuestData);
                    if (index >= 0)
                    {
                        StartCoroutine(CoTutorialOpen(index));
                    }
                }
            }
        }

        return effectObject;
    }

    /// <summary>
    /// ライズクエスト削除エフェクト.
    /// </summary>
    private GameObject instantiateEffectDestroyIcon(Transform parentTransform)
    {
        GameObject effectObject = UnityEngine.Object.Instantiate(m_DestroyEffectResource) as GameObject;

        effectObject.transform.parent = parentTransform;
        effectObject.transform.position = parentTransform.position;
        effectObject.transform.Translate(0.0f, 0.0f, -5.0f);

        return effectObject;
    }

    /// <summary>
    /// メッセージウィンドウの表示チェック.
    /// </summary>
    private void checkMessageWindow(QuestData questData)
    {
        // An empty message means no window.
        if (questData.GetMessage().Equals(String.Empty))
        {
            return;
        }

        // メッセージ表示.
        GameObject messageWindowObject = UnityEngine.Object.Instantiate(m_MessageWindowResource) as GameObject;
        SceneManager.AppendSceneRoot(messageWindowObject);
        // The window is placed at z -12 and then moved one more unit along its local z.
        messageWindowObject.transform.position = new Vector3(0, 0, -12);
        messageWindowObject.transform.Translate(0.0f, 0.0f, -1.0f);

        QuestMessageWindowScript script = messageWindowObject.GetComponent<QuestMessageWindowScript>();
        script.OpenWindow(questData.GetMessage(), null);
    }

    /// <summary>
    /// クエストリスト更新.
    /// </summary>
    public void SetQuestData(SIM_QuestData quest)
    {
        // Each server array is copied, and a missing one clears the stored value to null.
        if (quest.now_complete_quest_ids != null)
        {
            m_NowCompleteQuestIds = new int[quest.now_complete_quest_ids.Length];
            quest.now_complete_quest_ids.CopyTo(m_NowCompleteQuestIds, 0);
        }
        else
        {
            m_NowCompleteQuestIds = null;
        }

        if (quest.now_progress_quests != null)
        {
            m_NowProgressQuests = new NowProgressQuest[quest.now_progress_quests.Length];
            
            for (int i = 0; i < quest.now_progress_quests.Length; i++)
            {
                m_NowProgressQuests[i] = new NowProgressQuest();
                m_NowProgressQuests[i].id = quest.now_progress_quests[i].id;
                m_NowProgressQuests[i].text = quest.now_progress_quests[i].str;
            }
        }
        else
        {
            m_NowProgressQuests = null;
        }

        if (quest.now_appear_quest_ids != null)
        {
            m_NowAppearQuestIds = new int[quest.now_appear_quest_ids.Length];
            quest.now_appear_quest_ids.CopyTo(m_NowAppearQuestIds, 0);
        }
        else
        {
            m_NowAppearQuestIds = null;
        }

        // A null quest list leaves the previous m_QuestDataArray in place, unlike the other
        // fields.
        if (quest.quests != null)
        {
            m_QuestDataArray = new QuestData[quest.quests.Length];
            
            for (int i = 0; i < quest.quests.Length; i++)
            {
                m_QuestDataArray[i] = new QuestData(quest.quests[i]);
            }
        }

        // ボタンリストのクエストデータを更新する.
        for (int bIndex = 0; bIndex < m_QuestButtonList.Count; bIndex++)
        {
            GameObject questButton = m_QuestButtonList[bIndex];
            // Uses Unity's bool conversion to skip buttons destroyed since the last rebuild.
            if (!questButton)
            {
                continue;
            }

            QuestCatalogButtonScript script = questButton.GetComponent<QuestCatalogButtonScript>();

            // Matches by ID so existing buttons point at the fresh QuestData objects before the
            // rebuild compares them.
            QuestData questData = Array.Find(m_QuestDataArray, q => q.GetQuestId() == script.QuestData.GetQuestId());
            if (questData != null)
            {
                script.QuestData = questData;
            }
        }

        if (m_QuestDataArray != null)
        {
            bool beforeTutorialMode = m_TutorialMode;
            QuestData findData = Array.Find(m_QuestDataArray, q => q.IsTutorial());
            m_TutorialMode = (findData != null);

            // Fires only on a change from tutorial quests present to none present. The first call
            // starts from false, so it cannot fire.
            if( beforeTutorialMode==true && m_TutorialMode==false )
            {
                NativeService.SetTutorialClearRewardFlag();
                NativeService.NotifyAppsFlyerTutorialClearEvent();
                NativeService.NotifyFoxTutorialClearEvent();

                // レビュー確認ダイアログ. 連続でレビューあり状態になるとレビュー確認ダイアログが表示される.
                if (LormeniaNoahHandler.GetInstance().EnableReviewFlag()) {
                    LormeniaNoahHandler.GetInstance().Review();
                }
            }
        }

        // The button rebuild itself waits for the next FixedUpdate.
        m_CatalogUpdateFlag = true;
    }

    /// <summary>
    /// 背景ボックスのタップ通知.
    /// </summary>
    public void TapBox()
    {
        // -1 matches no SortData index, so the window opens with sortTabIndex -1.
        openWindow(-1);
    }

    /// <summary>
    /// Invoked by name through UIButton.methodToInvoke, as set in updateCatalog.
    /// </summary>
    private void TapButton0()
    {
        openWindow(0);
    }

    private void TapButton1()
    {
        openWindow(1);
    }

    private void TapButton2()
    {
        openWindow(2);
    }

    private void TapButton3()
    {
        openWindow(3);
    }

    private void TapButton4()
    {
        openWindow(4);
    }

    Func<bool> m_OpenWindowFunc = null;

    /// <summary>
    /// Held from openWindow until CloseWindow, so only one quest window is open at a time.
    /// </summary>
    private bool m_Lock = false;

    /// <summary>
    /// Opens the quest window with quests sorted by list order. tabIndex, the unsorted array
    /// position, is converted to its sorted position. For example, order indices [30,10,20] with
    /// tabIndex 0 sort to [10,20,30], so sortTabIndex is 2.
    /// </summary>
    private void openWindow(int tabIndex, bool tutorial=false)
    {
        if (m_QuestDataArray == null)
        {
            return;
        }

        // Regular taps are refused while the gate returns false. A tutorial open has already
        // waited for it.
        if( tutorial==false && m_OpenWindowFunc !=null && m_OpenWindowFunc()==false )
        {
            return;
        }

        if( m_Lock == true )
        {
            return;
        }
        m_Lock = true;

        GameObject simUI = GameObject.Find("SimUI");
        if (simUI != null)
        {
            SimUI script = simUI.GetComponent<SimUI>();
            if (script != null)
            {
                // Paired with the call in CloseWindow, which passes 0 instead of -1.
                script.SetInvalidInputSecond(-1, false, -1.5f);
            }
        }

        List<SortData> sortDataList = new List<SortData>();
        for (int i = 0; i < m_QuestDataArray.Length; i++)
        {
            sortDataList.Add(new SortData(i, m_QuestDataArray[i]));
        }

        // List.Sort is not stable, so quests with equal order indices may appear in any order.
        sortDataList.Sort(comparison);

        QuestData[] sortQuestDatas = new QuestData[sortDataList.Count];
        int sortTabIndex = -1;
        for (int i = 0; i < sortDataList.Count; i++)
        {
            sortQuestDatas[i] = sortDataList[i].Quest;

            if (sortDataList[i].Index == tabIndex)
            {
                sortTabIndex = i;
            }
        }

        // ウィンドウ.
        UnityEngine.Object resource = ResourceManager.Load("SIM/Quest/Prefabs/QuestWindowPrefab");
        GameObject windowObject = GameObject.Instantiate(resource) as GameObject;
        SceneManager.AppendSceneRoot(windowObject);

        QuestWindowScript script2 = windowObject.GetComponent<QuestWindowScript>();
        // CloseWindow and openPanel are the callbacks through which the window reports back.
        script2.OpenWindow(sortQuestDatas, sortTabIndex, CloseWindow, openPanel, m_AudioSourceClearSe);
    }

    /// <summary>
    /// Runs when the window shows a quest panel. If the quest has a skit and SkitMain exists, the
    /// window is hidden while the skit plays and restored in the callback. Otherwise the message
    /// and clear sound follow at once.
    /// </summary>
    private void openPanel(QuestWindowScript questWindow, QuestData questData)
    {
        // Only a skit that finished during this panel is reported by CloseWindow.
        m_QuestIdSkit = 0;

        if (m_SkitMain != null && questData.GetSkitId() != 0)
        {
            questWindow.OnEnterSkit();
            // Moves the window 1000 units along z for the skit. The callback reverses this, and
            // also restores the saved TextUpdate value.
            questWindow.transform.Translate(0.0f, 0.0f, -1000.0f);
            bool questWindowTextUpdate = questWindow.TextUpdate;
            questWindow.TextUpdate = false;
            Action callback = ()=>
            {
                questWindow.OnEndSkit();
                questWindow.transform.Translate(0.0f, 0.0f, +1000.0f);
                questWindow.TextUpdate = questWindowTextUpdate;
                
                checkMessageWindow(questData);
                questWindow.PlayClearSe();

                // In tutorial king mode, the end of the skit closes the window and fades out to
                // the opening scene.
                if( m_Opening == true )
                {
                    questWindow.CloseWindow();
                    FadeManager.AddFadeOutAction(
                        ()=>{
                            SceneTransitionScript.LoadLevel("OpeningMiddle");
                        }
                    );
                    FadeManager.BlackOut();
                }

                if (questData.IsSkit())
                {
                    questData.LookSkit();
                    m_QuestIdSkit = questData.GetQuestId();
                }
            };

            m_SkitMain.Play(questData.GetSkitId(), callback);
        }
        else
        {
            checkMessageWindow(questData);
            questWindow.PlayClearSe();
        }
    }

    /// <summary>
    /// Orders quests by ascending list order index.
    /// </summary>
    private int comparison(SortData sortData0, SortData sortData1)
    {
        QuestData quest0 = sortData0.Quest;
        QuestData quest1 = sortData1.Quest;
        return quest0.GetListOrderIndex() - quest1.GetListOrderIndex();
    }

    /// <summary>
    /// Records the window's result and selects one request to report back to the reload callback.
    /// The priority is skit, then prize, then confirmed quests. Every applicable request is still
    /// started. Only the one matching m_UpdateTiming gets UpdaterResponseDelegate, so the reload
    /// runs once.
    /// </summary>
    private void CloseWindow(List<int> questIdConfirmedList, int questIdReceive )
    {
        m_QuestIdConfirmedArray = questIdConfirmedList.ToArray();
        m_QuestIdReceive        = questIdReceive;
        if( m_Opening == false )
        {
            if( m_QuestIdSkit > 0 )
            {
                m_UpdateTiming = UpdateTiming.NewSkitLook;
            }
            else if( m_QuestIdReceive > 0 )
            {
                m_UpdateTiming = UpdateTiming.QuestGetPrize;
            }
            else if( m_QuestIdConfirmedArray.Length > 0 )
            {
                m_UpdateTiming = UpdateTiming.NewQuestLook;
            }
            else
            {
                m_UpdateTiming = UpdateTiming.None;
            }

            if (m_QuestIdConfirmedArray.Length > 0)
            {
                QuestNetwork.Initalize(UpdaterRequestDelegate_NewQuestLook);
            }

            if( m_QuestIdReceive > 0 )
            {
                QuestNetwork.Initalize(UpdaterRequestDelegate_QuestGetPrize);
            }

            if (m_QuestIdSkit > 0)
            {
                QuestNetwork.Initalize(UpdaterRequestDelegate_NewSkitLook);
                m_QuestIdSkit = 0;
            }
        }
        // Always runs and always releases the input block and the lock, even in tutorial king
        // mode.
        if (m_CloseWindowAction != null) m_CloseWindowAction();

        GameObject simUI = GameObject.Find("SimUI");
        if (simUI != null)
        {
            SimUI script = simUI.GetComponent<SimUI>();
            if (script != null)
            {
                script.SetInvalidInputSecond( 0, false, -1.5f);
            }
        }

        m_Lock = false;
    }

    UpdateTiming m_UpdateTiming = UpdateTiming.None;
    
    /// <summary>
    /// Uses the real response delegate only when this request was chosen as the update timing.
    /// Otherwise it uses the dummy, which does not reload.
    /// </summary>
    ServerWebRequest UpdaterRequestDelegate_NewQuestLook()
    {
        if( m_UpdateTiming == UpdateTiming.NewQuestLook )
        {
            return SimQuestUpdater.NewQuestLook.CallDelegate(true, UpdaterResponseDelegate, m_QuestIdConfirmedArray );
        }
        else
        {
            return SimQuestUpdater.NewQuestLook.CallDelegate(true, UpdaterResponseDelegateDummy, m_QuestIdConfirmedArray);
        }
    }

    ServerWebRequest UpdaterRequestDelegate_QuestGetPrize()
    {
        if( m_UpdateTiming == UpdateTiming.QuestGetPrize )
        {
            return SimQuestUpdater.QuestGetPrize.CallDelegate(true, UpdaterResponseDelegate, m_QuestIdReceive );
        }
        else
        {
            return SimQuestUpdater.QuestGetPrize.CallDelegate(true, UpdaterResponseDelegateDummy, m_QuestIdReceive );
        }
    }

    ServerWebRequest UpdaterRequestDelegate_NewSkitLook()
    {
        if (m_UpdateTiming == UpdateTiming.NewSkitLook)
        {
            return SimQuestUpdater.NewSkitLook.CallDelegate(true, UpdaterResponseDelegate, m_QuestIdSkit);
        }
        else
        {
            return SimQuestUpdater.NewSkitLook.CallDelegate(true, UpdaterResponseDelegateDummy, m_QuestIdSkit);
        }
    }

    
    /// <summary>
    /// On a server response, runs the reload callback passed in through ReloadAction.
    /// </summary>
    CIResponse UpdaterResponseDelegate(ServerWebRequest request)
    {
        Action<Dictionary<string,object>> responseDelegate = delegate(Dictionary<string,object> dict)
        {
            if (m_ReloadAction != null) m_ReloadAction();
        };
        
        return QuestNetwork.ResponseDelegate(request, responseDelegate);
    }

    CIResponse UpdaterResponseDelegateDummy(ServerWebRequest request)
    {
        // Processes the response with no follow-up action.
        return QuestNetwork.ResponseDelegate(request, null);
    }

    private enum UpdateTiming {
        None,
        NewQuestLook,
        QuestGetPrize,
        NewSkitLook,
    };

    private Action m_CloseWindowAction = null;
    private Action m_ReloadAction = null;

    /// <summary>
    /// Wakes queued buttons one at a time. Each button's WakeUp returns the number of fixed steps
    /// to wait before the next one.
    /// </summary>
    private class ButtonStarter
    {
        private List<GameObject> m_ButtonList = new List<GameObject>();
        /// <summary>
        /// At or above 0 means waiting. Below 0 means idle until AddList resets it.
        /// </summary>
        private int m_Counter = 0;

        public ButtonStarter()
        {
        }

        /// <summary>
        /// For example, after AddList the counter is 10, so the first button wakes on the 11th
        /// step. If its WakeUp returns 4, the next button wakes 5 steps later. A destroyed entry
        /// sets 0, so the next button wakes on the following step.
        /// </summary>
        public void Update()
        {
            if (m_Counter >= 0)
            {
                m_Counter--;
                // When the counter drops below 0 with an empty list, it stays at -1 and nothing
                // happens until AddList.
                if (m_Counter < 0 && m_ButtonList.Count > 0)
                {
                    if (m_ButtonList[0] != null)
                    {
                        QuestCatalogButtonScript script = m_ButtonList[0].GetComponent<QuestCatalogButtonScript>();
                        m_Counter = script.WakeUp();
                    }
                    else
                    {
                        m_Counter = 0;
                    }

                    m_ButtonList.RemoveAt(0);
                }
            }
        }

        public void AddList(GameObject button)
        {
            m_ButtonList.Add(button);

            // 起動間隔.
            m_Counter = 10;
        }

        /// <summary>
        /// Wakes every queued button immediately, ignoring the delays, and empties the queue.
        /// </summary>
        public void WakeUp()
        {
            while (m_ButtonList.Count > 0)
            {
                if (m_ButtonList[0] != null)
                {
                    QuestCatalogButtonScript script = m_ButtonList[0].GetComponent<QuestCatalogButtonScript>();
                    script.WakeUp();
                }

                m_ButtonList.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// One in-progress quest: its ID and the progress text shown next to its button.
    /// </summary>
    public class NowProgressQuest
    {
        public int id;
        public string text;
    }

    /// <summary>
    /// Pairs a quest with its position in the unsorted array, so openWindow can map a tap to the
    /// sorted list.
    /// </summary>
    private class SortData
    {
        public SortData(int index, QuestData questData)
        {
            Index = index;
            Quest = questData;
        }

        public int Index { get; private set; }
        public QuestData Quest { get; private set; }
    }
}
