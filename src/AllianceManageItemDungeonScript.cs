/*
 * Displays one tower row, showing level, name and (lx,ly) location, from a
 * SIM_AllianceManageDungeon.Dungeon. On Tap it hands that same record to the callback given to
 * Init, and it does nothing if that callback is null.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManageItemDungeonScript : MonoBehaviour
{
    public delegate void Callback (SIM_AllianceManageDungeon.Dungeon data);

    public SpriteText m_TowerLevel;
    public SystemText_Active2Script m_TowerName;
    public SpriteText m_TowerLocation;

    protected SIM_AllianceManageDungeon.Dungeon m_SimData;
    protected Callback m_Callback;

    public void Init(SIM_AllianceManageDungeon.Dungeon data, Callback callback)
    {
        m_Callback = callback;

        m_SimData = data;
        m_TowerLevel.Text = data.level.ToString();
        m_TowerName.Text = data.name;
        m_TowerLocation.Text = string.Format("({0},{1})", data.lx, data.ly);
    }

    void Tap()
    {
        if (m_Callback != null)
        {
            m_Callback(m_SimData);
        }
    }
}
