/*
 * Shows a single monster card inside a lineup slot and reports taps through a callback. Each Init
 * overload records an index or a unique ID and then calls Init(SIM_Monster, Callback). That method
 * spawns the card prefab as a child, sets it up for shop display and enlarges the child button to
 * cover the card. The gacha-list overload also greys the card when the monster has not been
 * obtained.
 */
using UnityEngine;
using System;
using ServerDataDefine;

public class ShopPackLineupCardScript : MonoBehaviour
{
    public delegate void Callback( ShopPackLineupCardScript card );
    /// <summary>
    /// Stays -1 unless an index overload is used. The lineup stores the card's position within its
    /// page here.
    /// </summary>
    public int m_Index = -1;
    public int m_UniqID;
    public SIM_Monster m_MonsterData;
    public GameObject m_PrefabCard;
    protected GameObject m_InstancedPrefab;
    protected Callback m_Callback;
    public void InitWithUniqID( SIM_Monster mns, Callback callback, int uniqID )
    {
        m_UniqID = uniqID;
        Init(mns, callback);
    }
    public void Init( int index, SIM_ShopPackGachaList.SIM_GachaListMonster mns, Callback callback )
	{
        m_Index = index;
        Init(mns, callback);
    }
    public void InitIgnoreObtain(int index, SIM_ShopPackGachaList.SIM_GachaListMonster mns, Callback callback)
    {
        m_Index = index;
        Init(mns.monster, callback);
    }
    public void Init(SIM_ShopPackGachaList.SIM_GachaListMonster mns, Callback callback)
    {
        Init(mns.monster, callback);
        // Gray replaces the colour of every child sprite, inactive ones included, while each
        // sprite keeps its own alpha.
        if (mns.obtained == 0)
        {
            SpriteRoot[] comp = m_InstancedPrefab.GetComponentsInChildren<SpriteRoot>(true);
            for (int i = 0; i < comp.Length; ++i)
            {
                Color color = Color.gray;
                color.a = comp[i].Color.a;
                comp[i].Color = color;
            }
        }
    }
    public void Init( SIM_Monster mns, Callback callback )
    {
        // The callback and data are stored before any check, so Tap and m_MonsterData still work
        // even if no card gets spawned.
        m_Callback = callback;
        m_MonsterData = mns;
        if (m_PrefabCard == null)
        {
            return;
        }
        m_InstancedPrefab = Instantiate(m_PrefabCard) as GameObject;
        if (m_InstancedPrefab == null)
        {
            return;
        }
        CardMonsterInitializeScript init = m_InstancedPrefab.GetComponent<CardMonsterInitializeScript>();
        if (init == null)
        {
            return;
        }
        init.Initialize(mns, CardMonsterInitializeScript.Display.Shop);
        init.m_StatusSpriteText.Text = string.Empty;
        m_InstancedPrefab.transform.parent = transform;
        m_InstancedPrefab.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        // The button takes the largest width and height among the card's active sprites and
        // itself: sprites of 100x140 and a 120x120 button give 120x140.
        float width = 0.0f;
        float height = 0.0f;
        SpriteRoot[] sprites = m_InstancedPrefab.GetComponentsInChildren<SpriteRoot>();
        foreach (SpriteRoot sprite in sprites)
        {
            width = Math.Max(width, sprite.width);
            height = Math.Max(height, sprite.height);
        }
        UIButton btn = GetComponentInChildren<UIButton>();
        if (btn != null)
        {
            width = Math.Max(width, btn.width);
            height = Math.Max(height, btn.height);
            btn.width = width;
            btn.height = height;
        }
    }
    public void Clear()
    {
        if( m_InstancedPrefab != null )
        {
            Destroy( m_InstancedPrefab );
            m_InstancedPrefab = null;
        }
    }
    void Tap()
    {
        if( m_Callback != null )
        {
            m_Callback( this );
        }
    }
}
