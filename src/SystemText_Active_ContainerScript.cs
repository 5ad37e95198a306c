/*
 * Draws several child text items into one shared cell and shows that cell on one sprite. Awake
 * makes the sprite transparent, and Start collects the item components under this object. While
 * enabled with a manager, the callback sits in the manager's draw list. On redraw it claims a cell
 * once, lets each item write its text into that cell, then maps the sprite to the cell and turns
 * it white.
 */
using UnityEngine;


[AddComponentMenu("")]
public class SystemText_Active_ContainerScript : MonoBehaviour
{
    public SimpleSprite m_TextSprite;
    public SystemText_Active_ItemScript[] m_Items;
    public SystemText_ActiveManagerScript m_Manager;

    protected Rect m_Rect;
    protected bool m_bAttach;
    protected bool m_bRect;

    private void DrawText()
    {
        if (gameObject.activeInHierarchy && m_bAttach && m_Manager != null)
        {
            m_Manager.Invalidate();
        }
    }

    void Awake()
    {
        // The sprite stays transparent until the first draw maps it to real content.
        m_TextSprite.Color = Color.clear;
    }

    void Start()
    {
        // Collected once, so items added later are not drawn; by default Unity leaves out inactive
        // children.
        m_Items = GetComponentsInChildren<SystemText_Active_ItemScript>();
    }

    void dDrawText(SharedSystemFont2Script shared)
    {
        // The cell is claimed on the first draw and held until OnDisable.
        if (!m_bRect)
        {
            m_bRect = true;
            m_Rect = m_Manager.GetRect();
        }
        for (int i = 0; i < m_Items.Length; i++)
        {
            // Each item gets the same cell and shifts its own copy of it.
            m_Items[i].DrawText(m_Rect, shared);
        }

        if( m_TextSprite != null )
        {
            shared.SetSpriteSizeUVs(m_TextSprite, m_Rect.x, m_Rect.y, m_Rect.width, m_Rect.height);
            shared.SetMaterial(m_TextSprite);
            m_TextSprite.Color = Color.white;
        }

        if( m_TextSprite.Clipped )
        {
            m_TextSprite.ClippingRect = m_TextSprite.ClippingRect;
        }
    }

    void OnEnable()
    {
        if (m_Manager == null) return;
        if (m_bAttach) return;
        m_bAttach = true;
        m_Manager.m_DrawList.Add(new SystemText_ActiveManagerScript.DrawText(dDrawText));
        // Requests a redraw directly, without the active-object check used in DrawText.
        m_Manager.Invalidate();
    }

    void OnDisable()
    {
        if (m_Manager == null) return;
        if (!m_bAttach) return;
        m_bAttach = false;
        if (m_bRect)
        {
            m_bRect = false;
            m_Manager.ReleaseRect(m_Rect);
        }
        // A new delegate still removes the stored one, because delegate equality compares the
        // target and the method.
        m_Manager.m_DrawList.Remove(new SystemText_ActiveManagerScript.DrawText(dDrawText));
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
