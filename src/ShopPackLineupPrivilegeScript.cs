/*
 * Shows the first monster in a pack's list as the privilege card, in the small or large slot
 * depending on its size. It hides the unused slot and fills in the monster's name. SetInitData
 * must be called before Start, because Start reads the stored response.
 */
using UnityEngine;
using ServerDataDefine;

public class ShopPackLineupPrivilegeScript : MonoBehaviour 
{
    public ShopPackLineupCardScript SCards;
    public ShopPackLineupCardScript LCards;
    public SpriteText PrivilegeName;
    private SimShopPackGachaListResponse response;

    public void Destroy()
    {
        AppGlobal.UnloadUnusedAssets();
    }

    public void SetInitData(SimShopPackGachaListResponse list )
    {
        response = list;
    }

    void Start()
    {
        if (response.data.monsters.Length <= 0)
        {
            return;
        }
        SIM_ShopPackGachaList.SIM_GachaListMonster mns = response.data.monsters[0];

        MonsterDataBase.Monster mdb = AppGlobal.GetMonster(mns.monster.m_id);
        if (mdb.size == 0)
        {
            // A null callback means taps on this card do nothing.
            SCards.Init(mns, null);
            LCards.Clear();
            LCards.gameObject.SetActive(false);
        }
        else
        {
            LCards.Init(mns, null);
            SCards.Clear();
            SCards.gameObject.SetActive(false);
        }
        if( PrivilegeName )
        {
            PrivilegeName.Text = Report.GetMonsterName( mns.monster );
        }
    }
};
