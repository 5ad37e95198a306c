/*
 * Shows one monster's card inside the card window's scroll list. OpenWindow stores the monster and
 * font server, then builds a scaled card sprite with its parameter overlay, a level-up badge when
 * status points remain, and an invisible button beside the card. OpenFullSizeSprite puts an
 * unscaled copy of the same card on screen together with a large clear button that calls
 * CloseFullSizeSprite; m_Lock stops a second copy from opening until then. Each Update re-runs the
 * parameter setup and shows or hides the badge, so the card follows changes to the monster without
 * another OpenWindow call.
 */
using UnityEngine;

public class MonsterCardWindowInnerScript : MonoBehaviour
{
    //----------------------------------------------------------------
    // member.
    //----------------------------------------------------------------
    private SIM_Monster m_Monster;
    private MonsterCardSystemFontServerScript m_SystemFontServer;

    /// <summary>
    /// Owned by this window and replaced on every setupCardSprite; the level-up badge and the side
    /// button are its children, so destroying it removes them too.
    /// </summary>
    private GameObject m_CardSprite;
    /// <summary>
    /// Child of m_CardSprite; after its first creation it is hidden or shown by colour rather than
    /// destroyed.
    /// </summary>
    private PackedSprite m_LevelUpSprite;
    /// <summary>
    /// Not parented to this window, so it must be removed through CloseFullSizeSprite; it exists
    /// only between OpenFullSizeSprite and that call.
    /// </summary>
    private GameObject m_FullSizeSprite;

    private MonsterCardWindowCardParamScript m_CardParamScript;
    /// <summary>
    /// True while a full-size copy is open; only CloseFullSizeSprite clears it.
    /// </summary>
    private bool m_Lock = false;

    //----------------------------------------------------------------
    // methods - Unity default.
    //----------------------------------------------------------------
    /** 毎フレーム毎に呼ばれる */
    void Update()
    {
        if (m_Monster != null)
        {
            if (m_CardParamScript != null)
            {
                // Runs every frame so the card's figures track any change to the monster.
                m_CardParamScript.Initialize(m_Monster, m_SystemFontServer);
            }

            if (m_Monster.statusPoint != null && m_Monster.statusPoint.remain > 0)
            {
                // The badge is created the first time remaining points become positive; later
                // frames only recolour it.
                if (m_LevelUpSprite == null)
                {
                    m_LevelUpSprite = instantiateLevelUpSprite();
                }
                else
                {
                    m_LevelUpSprite.SetColor(Color.white);
                }
            }
            else if (m_LevelUpSprite != null)
            {
                // Clear colour hides the badge but keeps the object for reuse.
                m_LevelUpSprite.SetColor(Color.clear);
            }
        }
    }

    //----------------------------------------------------------------
    // methods - other.
    //----------------------------------------------------------------
    public void OpenWindow(SIM_Monster monster, MonsterCardSystemFontServerScript systemFontServer)
    {
        // Removes any copy left from the previous monster and releases the lock before the new
        // card is built.
        CloseFullSizeSprite();
        m_Monster = monster;
        m_SystemFontServer = systemFontServer;

        // Must follow the two assignments, because setupCardSprite reads m_Monster and
        // m_SystemFontServer.
        setupCardSprite();
    }

    public void CloseWindow()
    {
        // Only the full-size copy is removed; the card sprite stays with this object.
        CloseFullSizeSprite();
    }

    //----------------------------------------------------------------
    // methods - setup.
    //----------------------------------------------------------------
    private void setupCardSprite()
    {
        // Releases unreferenced assets and forces a collection before another card prefab is
        // loaded.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        MonsterDataBase.Monster monsterData = AppGlobal.GetMonster(m_Monster.m_id);

        // Destroying the old card also takes its badge and side button with it.
        if (m_CardSprite != null)
        {
            Destroy(m_CardSprite);
        }
        m_CardSprite = instantiateCardSprite(monsterData.size);
        m_CardSprite.transform.parent = this.transform;
        // World position is copied after parenting so the card sits on this window's centre.
        m_CardSprite.transform.position = this.transform.position;

        if (monsterData.size == 0)
        {
            // スモール・サイズの場合は、カードスプライトの表示サイズを小さくする。
            m_CardSprite.transform.localScale = new Vector3(0.45f, 0.45f, 1);
        }
        else
        {
            // Size 1 and any other nonzero size get 0.67; only size 0 is shrunk to 0.45.
            m_CardSprite.transform.localScale = new Vector3(0.67f, 0.67f, 1);
        }

        m_CardParamScript = m_CardSprite.GetComponent<MonsterCardWindowCardParamScript>();
        m_CardParamScript.Initialize(m_Monster, m_SystemFontServer);

        if (m_Monster.statusPoint != null && m_Monster.statusPoint.remain > 0)
        {
            m_LevelUpSprite = instantiateLevelUpSprite();
        }
        else
        {
            // Cleared so Update does not recolour the badge that belonged to the destroyed card.
            m_LevelUpSprite = null;
        }

        MonsterCardWindowCardSpriteScript spriteScript
            = m_CardSprite.GetComponent<MonsterCardWindowCardSpriteScript>();
        int tex_index;
        // A non-null edition selects the edition texture id instead of the normal one.
        if (m_Monster.edition != null)
        {
            tex_index = monsterData.edi_t_id;
        }
        else
        {
            tex_index = monsterData.t_id;
        }
        spriteScript.Initialize(tex_index);

        // カードスプライトタップ用ダミーボタンを生成。
        // フルサイズの「とじる」ボタンの位置に表示されるように調整。

        SimpleSprite cardSprite = m_CardSprite.GetComponent<SimpleSprite>();
        // Either 0.45 or 0.67, set just above.
        float spX = m_CardSprite.transform.localScale.x;

        // With card width w, the button centre lies half the scaled card width plus half the 532
        // button width from the card centre, so its left edge meets the card's right edge; e.g. w
        // = 400 at 0.67 gives (268 + 532) / 2 = 400.
        float buttonX = (cardSprite.width * spX + 532f) / 2;
        // Width is divided by spX because the button inherits the card's scale and so ends up 532
        // wide on screen; the empty method name leaves it with no callback.
        createDummyButton("Dummy Sprite Button", 532f / spX, 16f,
            m_CardSprite, buttonX, 0, 0, string.Empty);
    }

    private void OpenFullSizeSprite()
    {
        // Ignores repeated calls while a copy is already open.
        if (m_Lock == true)
        {
            return;
        }
        m_Lock = true;

        MonsterDataBase.Monster monsterData = AppGlobal.GetMonster(m_Monster.m_id);
        // Created without a parent, so it keeps the prefab's own position and scale.
        m_FullSizeSprite = instantiateCardSprite(monsterData.size);

        if (monsterData.size == 0)
        {
            // Only the small card is turned a quarter turn about z.
            m_FullSizeSprite.transform.Rotate(0, 0, 270);
        }

        m_FullSizeSprite.transform.Translate(0, 0, -5);

        MonsterCardWindowCardSpriteScript spriteScript
            = m_FullSizeSprite.GetComponent<MonsterCardWindowCardSpriteScript>();
        // Reads the textures from m_CardSprite, so setupCardSprite must have run first.
        MonsterCardWindowCardSpriteScript cardSpriteScript
            = m_CardSprite.GetComponent<MonsterCardWindowCardSpriteScript>();
        // Reuses the textures already chosen for the card, including the edition choice.
        spriteScript.Initialize(cardSpriteScript.Texture, cardSpriteScript.ATexture);

        MonsterCardWindowCardParamScript paramScript
            = m_FullSizeSprite.GetComponent<MonsterCardWindowCardParamScript>();
        paramScript.Initialize(m_Monster, m_SystemFontServer);

        // A 1024 by 1024 clear button slightly along negative z of the copy calls
        // CloseFullSizeSprite by name when tapped.
        createDummyButton("Close Full Size Sprite Button", 1024, 1024,
            m_FullSizeSprite, 0, 0, -0.1f, "CloseFullSizeSprite");
    }

    private void CloseFullSizeSprite()
    {
        if (m_FullSizeSprite != null)
        {
            Destroy(m_FullSizeSprite);
            m_FullSizeSprite = null;
        }

        // The lock is released even when no copy was open.
        m_Lock = false;
    }

    private GameObject instantiateCardSprite(int size)
    {
        Object loader = null;

        // Only size 1 uses the large prefab; every other value, including 0, uses the small one.
        if (size == 1)
        {
            loader = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardFullSizeLSpritePrefab");
        }
        else
        {
            loader = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardFullSizeSSpritePrefab");
        }

        return Instantiate(loader) as GameObject;
    }

    private PackedSprite instantiateLevelUpSprite()
    {
        Object loader = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardLevelUpSpritePrefab2");
        GameObject obj = Instantiate(loader) as GameObject;
        // Requires m_CardSprite to exist, so the badge is always built after the card.
        obj.transform.parent = m_CardSprite.transform;
        obj.transform.position = m_CardSprite.transform.position;
        obj.transform.Translate(0, 0, -0.4f);

        if (AppGlobal.GetMonster(m_Monster.m_id).size == 1)
        {
            // Overwrites the local y and z set by the translation above; x is kept, and the large
            // card gets y -140 at scale 2 while other sizes get y -160 at scale 2.5.
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, -140f, -0.5f);
            obj.transform.localScale = new Vector3(2f, 2f, 1);
        }
        else
        {
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, -160f, -0.5f);
            obj.transform.localScale = new Vector3(2.5f, 2.5f, 1);
        }

        return obj.GetComponent<PackedSprite>();
    }

    private void createDummyButton(string name, float width, float height,
        GameObject parent, float px, float py, float pz, string methodToInvoke)
    {
        GameObject buttonObject = new GameObject(name);
        UIButton button = buttonObject.AddComponent<UIButton>();
        button.width = width;
        button.height = height;
        // Clear colour makes the button invisible while it still takes taps.
        button.autoResize = true;
        button.SetColor(Color.clear);

        // An empty name leaves the button without a callback; otherwise the named method is
        // invoked on this script.
        if (methodToInvoke != string.Empty)
        {
            button.scriptWithMethodToInvoke = this;
            button.methodToInvoke = methodToInvoke;
        }

        // Shares the parent's layer so it is drawn and hit-tested with the parent.
        buttonObject.layer = parent.layer;
        buttonObject.transform.parent = parent.transform;
        buttonObject.transform.position = parent.transform.position;
        buttonObject.transform.rotation = parent.transform.rotation;
        // Local scale 1 means the button takes on the parent's scale.
        buttonObject.transform.localScale = new Vector3(1, 1, 1);
        // Applied after copying the parent's rotation, so the offset follows the parent's axes,
        // which matters for the rotated small card.
        buttonObject.transform.Translate(px, py, pz);

        MeshRenderer meshRenderer = buttonObject.GetComponent<MeshRenderer>();
        meshRenderer.material.shader = Shader.Find("Sprite/Vertex Colored, Fast");
    }
}
