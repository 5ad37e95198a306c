/*
 * Fills one row of the pack purchase history from a HistoryMonster record: pack name, formatted
 * timestamp, rarity text, the monster's awakened name and a species icon. SetInitData only stores
 * the record and Start does the filling, so the record must be set before Start runs or the row
 * stays blank.
 */
using UnityEngine;
using ServerDataDefine;

[AddComponentMenu("")]
public class ShopPackHistoryItemScript : MonoBehaviour 
{
    //モンスター系統画像
    public SpriteText m_RarityText;
    public SystemText_Active2Script m_CardName;
    public SystemText_Active2Script m_PackName;
    public SpriteText m_TimeStamp;
    public PackedSprite m_SpeciesSprite;

    public int m_PackID;
    protected SIM_ShopPackHistory.HistoryMonster m_Monster;

    string RarityText(int rarity)
    {
        // Rarities 0 to 4 map to text IDs 1241 to 1245. Any other value uses the rarity-0 text.
        switch (rarity)
        {
            case 0:
            default:
                return MLTable.GetString(1241);
            case 1:
                return MLTable.GetString(1242);
            case 2:
                return MLTable.GetString(1243);
            case 3:
                return MLTable.GetString(1244);
            case 4:
                return MLTable.GetString(1245);
        }
    }

    int SpeciesIndex(int race)
    {
        return race;
    }

    public void SetInitData(SIM_ShopPackHistory.HistoryMonster mns)
	{
		m_Monster = mns;
        m_PackID = mns.pack_id;
	}
	
	void Start () 
	{
		if( m_Monster == null )
		{
			return;
		}
        m_PackName.Text = m_Monster.pack_name;
        m_TimeStamp.Text = BundleInfo.GetSystemDateTime0(m_Monster.timestamp, BundleInfo.DateStyle.MEDIUM);

        MonsterDataBase.Monster mdb = AppGlobal.GetMonster(m_Monster.monster.m_id);
        // Awake level and edition colour default to 0 when the monster has no uniqData or no
        // edition.
        int m_id = (m_Monster.monster.uniqData != null) ? m_Monster.monster.uniqData.awake_level : 0;
        int color = (m_Monster.monster.edition != null) ? (int)m_Monster.monster.edition.type : 0;
        m_RarityText.Text = this.RarityText(mdb.rarity);
        m_CardName.Text = AppGlobal.GetMonsterAwakeName(mdb.name, m_id, color);

        // Starts animation 0 at the frame given by the race, then pauses it so the sprite stays on
        // that one frame as a still icon.
        m_SpeciesSprite.PlayAnim(0, this.SpeciesIndex(mdb.race));
        m_SpeciesSprite.PauseAnim();
    }
}
