/*
 * Shows one string in a cell of a shared texture managed by SystemText_ActiveManagerScript. While
 * enabled with a manager, its callback sits in the manager's draw list, and text changes only mark
 * the manager dirty. When the manager redraws, the callback claims a cell once, writes the text
 * with an optional custom size, and maps the sprite to that cell. Start can replace the text with
 * its translation first.
 */
using UnityEngine;

[AddComponentMenu("")]
public class SystemText_ActiveScript : MonoBehaviour
{
    public SimpleSprite m_TextSprite;
    public string m_Text;
    /// <summary>
    /// When set, Start translates m_Text once; later assignments through Text are not translated.
    /// </summary>
    public bool m_TranslateText;
    public SystemText_ActiveManagerScript m_Manager;
    public float m_Size = 20f;
    public Color m_Color = Color.white;
    public FontRenderTexture.EAlign m_Align = FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE;

    protected Rect m_Rect;
    protected bool m_bAttach;
    protected bool m_bRect;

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

    public Color SpriteColor
    {
        set
        {
            m_TextSprite.Color = value;
        }
        get
        {
            return m_TextSprite.Color;
        }
    }


    public SystemText_ActiveManagerScript Manager
    {
        set
        {
            // Returns the cell and callback to the old manager before switching, then reattaches
            // only if the object is active.
            OnDisable();
            m_Manager = value;
            if (gameObject.activeInHierarchy)
            {
                OnEnable();
            }
        }
        get
        {
            return m_Manager;
        }
    }
    
    public void DrawText()
    {
        // Does nothing unless the object is active, attached and has a manager.
        if (gameObject.activeInHierarchy && m_bAttach && m_Manager != null )
        {
            m_Manager.Invalidate();
        }
    }

    void Start()
    {
        if (m_TranslateText)
        {
            // Start runs after OnEnable has already requested a redraw but before the first
            // LateUpdate, so the translated text is the one drawn.
            m_Text = MLTableForSprite.Translate(m_Text);
        }

        if (m_Text.Length > 0)
        {
            DrawText();
        }
    }

    void dlgtDrawText(SharedSystemFont2Script shared)
    {
        if (!m_bRect)
        {
            m_bRect = true;
            m_Rect = m_Manager.GetRect();
        }
        // Exactly 20 uses the overload without a size; any other value, such as 24, is passed as
        // the font size.
        if (m_Size == 20f)	// font-default
        {
            shared.SetText(m_Rect, m_Text, m_Color, m_Align);
        }
        else
        {
            shared.SetText(m_Rect, m_Text, m_Size, m_Color, m_Align);
        }
        shared.SetSpriteSizeUVs(m_TextSprite, m_Rect.x, m_Rect.y, m_Rect.width, m_Rect.height);
        shared.SetMaterial(m_TextSprite);
    }

    void OnEnable()
    {
        if (m_Manager == null) return;
        // Guards against adding the callback twice.
        if (m_bAttach) return;
        m_bAttach = true;
        m_Manager.m_DrawList.Add(new SystemText_ActiveManagerScript.DrawText(dlgtDrawText));
        DrawText();
    }

    void OnDisable()
    {
        if (m_Manager == null) return;
        if (!m_bAttach) return;
        m_bAttach = false;
        if (m_bRect)
        {
            // The claimed cell goes back to the manager's pool.
            m_bRect = false;
            m_Manager.ReleaseRect(m_Rect);
        }
        // A new delegate still removes the stored one, because delegate equality compares the
        // target and the method.
        m_Manager.m_DrawList.Remove(new SystemText_ActiveManagerScript.DrawText(dlgtDrawText));
    }

    // 表示用の枠    
    void OnDrawGizmosSelected()
    {
        Vector3 pos1 = this.transform.position;
        Vector3 pos2 = this.transform.position;
        Vector3 pos3 = this.transform.position;
        Vector3 pos4 = this.transform.position;

        // The outline is zero-sized until the first draw claims a cell.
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
