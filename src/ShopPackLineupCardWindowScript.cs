/*
 * Popup that shows one lineup monster in a MonsterCardWindowScript child. When given a page
 * manager, it lets the player step to the previous or next monster inside the same window. Closing
 * runs DlgtOnClose, then destroys this object and unloads unused assets.
 */
using UnityEngine;
using ServerDataDefine;

public class ShopPackLineupCardWindowScript : MonoBehaviour
{
	public delegate void Callback();
    public Callback DlgtOnClose;
    public GameObject m_PrefabMonsterWindow;
    protected GameObject m_WindowInstance;
    protected CPackLineupMonsterPageManager m_PageManager;
    public UIButton m_BtnBefore;
    public UIButton m_BtnNext;
	
	void Start()
	{
	}

    /// <summary>
    /// The card window calls this when it closes. The reference is dropped first so that Finish
    /// does not destroy that window.
    /// </summary>
    public void Action()
    {
        m_WindowInstance = null;
        TapClose();
	}

	public void SetInitData( SIM_Monster mns )
	{
        ClearMonster();
        // Without a page manager there is nothing to browse, so both arrows are hidden.
        if (m_PageManager == null)
        {
            m_BtnBefore.gameObject.SetActive(false);
            m_BtnNext.gameObject.SetActive(false);
        }

		m_WindowInstance = Instantiate( m_PrefabMonsterWindow ) as GameObject;
		m_WindowInstance.transform.parent = gameObject.transform;
		// The prefab's own position is reused as the local position, with z forced to 0.
		Vector3 pos = m_WindowInstance.transform.position;
		pos.z = 0.0f;
		m_WindowInstance.transform.localPosition = pos;
		MonsterCardWindowScript card = m_WindowInstance.GetComponent< MonsterCardWindowScript >();
		card.OpenWindow( mns, Action );
	}

    public void SetInitData( SIM_Monster mns, CPackLineupMonsterPageManager PageManager )
    {
        // The manager must be stored before the single-argument call, because that call hides the
        // arrows when it is null.
        m_PageManager = PageManager;
        SetInitData( mns );
    }

    public void ChangeData(SIM_Monster mns)
    {
        if (m_WindowInstance)
        {
            MonsterCardWindowScript card = m_WindowInstance.GetComponent<MonsterCardWindowScript>();
            card.ChangeMonster(mns);
        }
    }

    private void ClearMonster()
    {
        if (m_WindowInstance)
        {
            Destroy(m_WindowInstance);
            m_WindowInstance = null;
        }
    }

    void Finish()
    {
        // 所有モンスターをクリア
        ClearMonster();
        Destroy( gameObject );
        AppGlobal.UnloadUnusedAssets();
    }

    void TapClose()
    {
        if (DlgtOnClose != null)
        {
            DlgtOnClose();
        }
        Finish();
    }

    void TapBefore()
    {
        if (m_PageManager == null)
            return;

        // Moving the cursor can change the manager's page, and the lineup redraws that page when
        // this window closes.
        m_PageManager.Before();
        ChangeData(m_PageManager.GetCurrentMonster().monster);
    }

    void TapNext()
    {
        if (m_PageManager == null)
            return;

        m_PageManager.Next();
        ChangeData(m_PageManager.GetCurrentMonster().monster);
    }
}
