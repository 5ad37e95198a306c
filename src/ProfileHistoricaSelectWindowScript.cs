/*
 * A window listing history entries to pick from. Init must hand over the array before Start runs,
 * because Start builds one list row per entry, wires each row's tap to record the chosen entry,
 * then adjusts the slider. The selection starts as null, and a caller reads SelectHistorica to
 * learn what was picked.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ProfileHistoricaSelectWindowScript : PoleGenericWindowScript
{
    public GameObject m_PrefabItem;
    public UIScrollList m_ScrollList;
    public ArrowSliderScript m_Slider;

    protected SIM_UserProfile.SIM_History[] m_Histories;
    protected SIM_UserProfile.SIM_History m_SelectHistorica;
    public SIM_UserProfile.SIM_History SelectHistorica { get { return m_SelectHistorica; } set { m_SelectHistorica = value; } }

    public void Init(SIM_UserProfile.SIM_History[] hisotries)
    {
        m_Histories = hisotries;
    }

    void Start()
    {
        SelectHistorica = null;

        // A null array leaves the list empty and the slider untouched.
        if(m_Histories != null)
        {
            for(int i=0; i<m_Histories.Length; ++i)
            {
                var item = Instantiate(m_PrefabItem) as GameObject;
                item.GetComponentInChildren<ProfileHistoricaListItemScript>().Init(m_Histories[i], Tapped);

                m_ScrollList.AddItem(item);
            }

            m_Slider.AdjustSlider();
        }
    }

    private void Tapped(SIM_UserProfile.SIM_History tapped)
    {
        SelectHistorica = tapped;
    }
}
