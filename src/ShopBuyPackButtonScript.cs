using UnityEngine;
using System;
using Shop;
using System.Collections.Generic;

/// <summary>
/// Behavior of the gacha button
/// </summary>
[AddComponentMenu("")]
public class ShopBuyPackButtonScript : MonoBehaviour
{
    /// <summary>
    /// Title text
    /// </summary>
    public SimpleSpriteSystemFont m_NameText;

    /// <summary>
    /// Center text
    /// </summary>
    public SpriteText m_CenterText;

    /// <summary>
    /// Pendant text
    /// </summary>
    public SpriteText m_PointText;

    /// <summary>
    /// Icon image
    /// </summary>
    public PackedSprite[] m_IconImages;

    public GameObject m_Points;

    public GameObject m_PosA1;
    public GameObject m_PosA2;
    public GameObject m_PosB1;
    public GameObject m_PosB2;
    public GameObject m_PosB3;

    /// <summary>
    /// Resource holder
    /// </summary>
    protected ResourceHolder m_Resource;

    /// <summary>
    /// Packed data
    /// </summary>
    protected ShopPackData m_Pack;

    /// <summary>
    /// GachaIndex
    /// </summary>
    protected int m_Index;

    /// <summary>
    /// Turn on the icon image.
    /// </summary>
    /// <param name="icon_index">Index of icon.</param>
    protected void SetActiveIcon(int icon_index)
    {
        // An index past the end falls back to the first icon.
        if (icon_index >= m_IconImages.Length)
        {
            icon_index = 0;
        }

        for (int i = 0; i < m_IconImages.Length; ++i)
        {
            // Stops at the first empty slot, so icons after a missing one keep their old active
            // state.
            if (!m_IconImages[i])
            {
                return;
            }

            if (i == icon_index)
            {
                m_IconImages[i].gameObject.SetActive(true);
            }
            else
            {
                m_IconImages[i].gameObject.SetActive(false);
            }
        }
    }

    private void PlaceObject(Transform pos, Transform obj)
    {
        obj.localPosition = pos.localPosition;
    }

    private void SetCenterText(int num)
    {
        // The string is loaded from MLTable entry 1123, and its [VALUE_1] placeholder is replaced
        // by the count; for example, 10 puts "10" in place of the placeholder.
        String t = MLTable.GetString((UInt16)1123);
        t = t.Replace("[VALUE_1]", num.ToString());
        m_CenterText.Text = t;
    }
    private void SetMultiDraw(int drawCount)
    {
        SetCenterText(drawCount);

        // A count of 0 or 1 hides the center text and uses the two-slot A layout; a higher count
        // uses the three-slot B layout.
        if (drawCount <= 1)
        {
            m_CenterText.renderer.enabled = false;
            PlaceObject(m_PosA1.transform, m_NameText.transform);
            PlaceObject(m_PosA2.transform, m_Points.transform);
        }
        else
        {
            m_CenterText.renderer.enabled = true;
            PlaceObject(m_PosB1.transform, m_NameText.transform);
            PlaceObject(m_PosB2.transform, m_CenterText.transform);
            PlaceObject(m_PosB3.transform, m_Points.transform);
        }
    }
    /// <summary>
    /// Set the gacha information.
    /// </summary>
    /// <param name="pack">Pack.</param>
    /// <param name="index">Index.</param>
    public void SetButtonInfo(ShopPackData pack, int index)
    {
        // Resource holder is registered.
        if (this.m_Resource == null)
        {
            // The holder is registered once, from the first pack; later calls reuse it and do not
            // add the handler twice.
            this.m_Resource = pack.m_Resource;
            this.m_Resource.m_Delegates.Add(OnResourceChanged);
        }

        // Save as a parameter.
        m_Pack = pack;
        m_Index = index;

        bool _drawable;

        // A CP pack checks Drawable with no index, and every other type checks it per index.
        if (pack.GetType(index) == (int)Constants.ShopPackType.CP)
        {
            _drawable = pack.Drawable();
        }
        else
        {
            _drawable = pack.Drawable(index);
        }

        // button behavior
        UIButton _button = GetComponent<UIButton>();
        _button.controlIsEnabled = _drawable;
        
        // icon image
        SetActiveIcon(pack.GetIconImage(m_Index));

        // Name of gacha
        m_NameText.m_Text = m_Pack.GetButtonName(m_Index);
        m_NameText.SetText();

        // The remaining number of gacha
        m_PointText.Text = m_Pack.GetOwnPoint(m_Index).ToString();

        SetMultiDraw(m_Pack.GetDrawCount(m_Index));
    }

    //Component destruction
    private void OnDestroy()
    {
        // The handler is removed through m_Pack's holder, which is the holder SetButtonInfo
        // registered on the first call.
        if(m_Pack!=null){
        // Resource holder is deleted.
            m_Pack.m_Resource.m_Delegates.Remove(OnResourceChanged);
        }
    }

    /// <summary>
    /// To refresh the display when the resources changed.
    /// </summary>
    /// <param name="resource">Resource.</param>
    private void OnResourceChanged(SIM_ResourceData resource)
    {
        if(m_Pack!=null){
            m_PointText.Text = m_Pack.GetOwnPoint(m_Index).ToString();
            SetMultiDraw(m_Pack.GetDrawCount(m_Index));
        }
    }

    /// <summary>
    /// Get the type of gacha.
    /// </summary>
    public int GetGachaType()
    {
        if( m_Pack == null )
        {
            // With no pack set, 0 is returned; the switch below treats that as the default ticket
            // case.
            return 0;
        }

        return m_Pack.GetType(m_Index);
    }

    /// <summary>
    /// Sets the gacha response.
    /// </summary>
	public void SetGachaResponse(SIM_ShopPackGachaExec data)
    {
        int i_text = 0;

        switch ( GetGachaType() )
        {
            case (int)Constants.ShopPackType.NORMAL_A:
            case (int)Constants.ShopPackType.NORMAL_SUPER_RARE:
            // Unknown types go with NORMAL_A and NORMAL_SUPER_RARE and show the ticket count.
            default:
                {
                    // tickets
                    i_text = data.ticket_num;
                }
                break;

            case (int)Constants.ShopPackType.N_CRYSTAL:
                {
                    // crystal
                    i_text = data.resource.crystal;
                }
                break;

            case (int)Constants.ShopPackType.CP:
                {
                    // CP
                    i_text = data.resource.cp;
                }
                break;
        }

        m_PointText.Text = i_text.ToString();
        // The layout follows the multi count from the server response, not the count stored in the
        // pack.
        SetMultiDraw(data.next_multi_num);
    }

}
