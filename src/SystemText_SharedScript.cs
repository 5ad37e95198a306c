/*
 * Puts one string into a cell of a SystemText_SharedManagerScript texture and maps its sprite to
 * that cell. The callback joins the manager's list the first time a redraw is requested and leaves
 * it on disable. m_BAttach stays true afterwards, so OnEnable puts the callback back. The cell
 * comes from the shared font once and is kept for the component's lifetime.
 */
using UnityEngine;

[AddComponentMenu("")]
public class SystemText_SharedScript : MonoBehaviour
{
    public SimpleSprite m_TextSprite;
    public string m_Text;
    public Color m_Color = Color.white;
    public FontRenderTexture.EAlign m_Align = FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE;
    public SystemText_SharedManagerScript m_Manager;

    public string Text
    {
        set
        {
            m_Text = value;
            DrawText();
        }
        get
        {
            return m_Text;
        }
    }

    // 再描画要求
    private void DrawText()
    {
        // Registers the callback on the first request; m_Manager must be assigned before any
        // redraw is requested.
        if (!m_bAttach)
        {
            m_bAttach = true;
            m_Manager.m_DrawList.Add(new SystemText_SharedManagerScript.DrawText(dlgtDrawText));
        }
        m_Manager.Invalidate();
    }

    // Use this for initialization
    void Start()
    {
        // Empty text skips registration, so the component is not drawn until Text is set.
        if (m_Text.Length > 0) DrawText();
    }

    void OnEnable()
    {
        // The method group converts to a new delegate that still compares equal to the stored one,
        // so re-enabling does not add a duplicate.
        if (m_bAttach && !m_Manager.m_DrawList.Contains(dlgtDrawText))
        {
            m_Manager.m_DrawList.Add(new SystemText_SharedManagerScript.DrawText(dlgtDrawText));
            m_Manager.Invalidate();
        }
    }

    void OnDisable()
    {
        // m_bAttach is left true so OnEnable re-adds the callback. The cell is also kept while
        // disabled.
        if (m_bAttach)
        {
            m_Manager.m_DrawList.Remove(new SystemText_SharedManagerScript.DrawText(dlgtDrawText));
        }
    }

    // true if dlgtDrawText added m_DrawList
    protected bool m_bAttach;
    // true if shared.GetRect is called
    protected bool m_OwnRect;
    protected Rect m_Rect;

    void dlgtDrawText( SharedSystemFont2Script shared )
    {
        if (!m_OwnRect)
        {
            m_OwnRect = true;
            // The cell comes straight from the shared font rather than from a manager pool, and
            // this class keeps it for as long as the component exists.
            m_Rect = shared.GetRect();
        }
        shared.SetText(m_Rect, m_Text, m_Color, m_Align);
        shared.SetSpriteSizeUVs(m_TextSprite, m_Rect.x, m_Rect.y, m_Rect.width, m_Rect.height);
        shared.SetMaterial(m_TextSprite);
    }

    // 表示用の枠    
    void OnDrawGizmosSelected()
    {
        Vector3 pos1 = this.transform.position;
        Vector3 pos2 = this.transform.position;
        Vector3 pos3 = this.transform.position;
        Vector3 pos4 = this.transform.position;

        float wx = m_Rect.width / 2;
        float hy = m_Rect.height / 2;
        pos1 += new Vector3(-wx, -hy, 0);
        pos2 += new Vector3(-wx, hy, 0);
        pos3 += new Vector3(wx, hy, 0);
        pos4 += new Vector3(wx, -hy, 0);

        Gizmos.color = new Color(1.0f, 0f, 0.5f, 1.0f);
        Gizmos.DrawLine(pos1, pos2);
        Gizmos.DrawLine(pos2, pos3);
        Gizmos.DrawLine(pos3, pos4);
        Gizmos.DrawLine(pos4, pos1);
    }        
}
