/*
 * Writes one string into a container's shared cell, shifted by this object's local position and
 * its alignment.
 */
using UnityEngine;

/// <summary>
/// スプライトシートに表示するテキスト
/// </summary>
[AddComponentMenu("")]
public class SystemText_Active_ItemScript : MonoBehaviour
{
    public string m_Text; 
    public Color m_Color = Color.white;
    public FontRenderTexture.EAlign m_Align = FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE;

    public void DrawText(Rect rect, SharedSystemFont2Script shared)
    {
        Vector2 pos;
        pos.x = transform.localPosition.x;
        pos.y = transform.localPosition.y;

        // Rect is a struct passed by value, so these shifts do not change the container's cell.
        rect.x += pos.x;
        rect.y += pos.y;

        Vector2 offset;
        switch (m_Align)
        {
        default:
            // The centre and every other unlisted alignment get no shift, the same as left-top.
            offset = new Vector2(0, 0);
            break;

        case FontRenderTexture.EAlign.ALIGN_LEFT_TOP:
            offset = new Vector2(0, 0);
            break;

        case FontRenderTexture.EAlign.ALIGN_LEFT_BOTTOM:
            offset = new Vector2(0, -1);
            break;

        case FontRenderTexture.EAlign.ALIGN_RIGHT_TOP:
            offset = new Vector2(-1, 0);
            break;

        case FontRenderTexture.EAlign.ALIGN_RIGHT_BOTTOM:
            offset = new Vector2(-1, -1);
            break;
        }

        // For example, a 128x32 cell at (0,0), local position (10,5) and ALIGN_RIGHT_BOTTOM give x
        // 10-128=-118 and y 5-32=-27.
        rect.x += rect.width * offset.x;
        rect.y += rect.height * offset.y;

        shared.SetText(rect, m_Text, m_Color, m_Align);
    }
}
