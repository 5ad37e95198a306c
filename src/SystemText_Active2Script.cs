/*
 * Displays one string through a manager that batches every registered text into one shared font
 * texture. While enabled with a manager, the component keeps its draw callback in the manager's
 * m_DrawList; setting text only marks the manager dirty. When the manager redraws, the callback
 * claims a cell from the manager once, writes the text into it and points the sprite at that cell.
 * Disabling returns the cell and removes the callback. The sprite is sized to the manager's cell
 * and shifted by the alignment offset, and it stays hidden until its first draw.
 */
using UnityEngine;

[AddComponentMenu("")]
public class SystemText_Active2Script : MonoBehaviour
{
	public SimpleSprite m_TextSprite;
	public string m_Text; 
    public Color m_Color = Color.white;
    public FontRenderTexture.EAlign m_Align = FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE;
	public SystemText_ActiveManagerScript m_Manager;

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


	public SystemText_ActiveManagerScript Manager
	{
		set 
		{
			// Detaching first returns the cell and callback to the old manager before the new one
			// is set. Reattaching happens only when the object is active.
			OnDisable();
			m_Manager = value;
			InitSpritePos();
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
	
	// 再描画要求
	public void DrawText()
	{ 
		// Does nothing unless the object is active, attached and has a manager. An unattached text
		// is requested later by OnEnable instead.
		if( gameObject.activeInHierarchy && m_bAttach && m_Manager != null )
		{
			m_Manager.Invalidate();
		}
	}
	
	void InitSpritePos()
	{
		// The sprite stays hidden until dlgtDrawText runs; with no manager it is also left where
		// it is.
		m_TextSprite.renderer.enabled = false;
		
		if( m_Manager == null )	return;

		Vector3 pos	= m_TextSprite.transform.localPosition;
		
		Vector2 offset	= Offset();
		
		float wx = m_Manager.RectWidth;
		float wy = m_Manager.RectHeight;
		m_TextSprite.width	= wx;
		m_TextSprite.height	= wy;
		
		Vector3 curpos;
		// For example, ALIGN_LEFT_TOP gives (0.5,-0.5), so with a 128x32 cell a centred sprite
		// moves 64 right and 16 down, putting its top-left corner at the old position.
		curpos.x = pos.x + wx * offset.x;
		curpos.y = pos.y + wy * offset.y;
		curpos.z = pos.z;
		
		m_TextSprite.transform.localPosition = curpos;
	}

	void Awake()
	{
		InitSpritePos();
	}
	
	// Use this for initialization
	void Start () 
	{
		// スプライト非表示
		m_TextSprite.renderer.enabled = false;
		// Empty text skips the redraw request.
		if( m_Text.Length > 0 ) DrawText();
	}

	protected Rect m_Rect;
    /// <summary>
    /// True while the draw callback is in the manager's list.
    /// </summary>
    protected bool m_bAttach;
    /// <summary>
    /// True while m_Rect holds a cell claimed from the manager.
    /// </summary>
    protected bool m_bRect;

	Vector2 Offset()
	{
		switch( m_Align )
		{
		default:
			// The centre and every other unlisted alignment need no shift.
			return new Vector2(0, 0);
			
		case FontRenderTexture.EAlign.ALIGN_LEFT_TOP:
			return new Vector2(0.5f, -0.5f);
			
		case FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE:
			return new Vector2(0.5f, 0);

		case FontRenderTexture.EAlign.ALIGN_LEFT_BOTTOM:
			return new Vector2(0.5f, 0.5f);

		case FontRenderTexture.EAlign.ALIGN_RIGHT_TOP:
			return new Vector2(-0.5f, -0.5f);
			
		case FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE:
			return new Vector2(-0.5f, 0);

		case FontRenderTexture.EAlign.ALIGN_RIGHT_BOTTOM:
			return new Vector2(-0.5f, 0.5f);
		}
	}

    void dlgtDrawText( SharedSystemFont2Script shared )
    {
        // The cell is claimed on the first draw and kept until OnDisable returns it.
        if (!m_bRect)
        {
            m_bRect = true;
            m_Rect = m_Manager.GetRect();
        }
        shared.SetText(m_Rect, m_Text, m_Color, m_Align);
		shared.SetSpriteSizeUVs(m_TextSprite, m_Rect.x, m_Rect.y, m_Rect.width, m_Rect.height);
        shared.SetMaterial(m_TextSprite);

		// スプライトを表示する
		m_TextSprite.renderer.enabled = true;	
    }

    void OnEnable()
    {
        if (m_Manager == null) return;
        // Guards against adding the callback to the list twice.
        if( m_bAttach ) return;
        m_bAttach = true;
        m_Manager.m_DrawList.Add( new SystemText_ActiveManagerScript.DrawText(dlgtDrawText) );
        DrawText();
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
        m_Manager.m_DrawList.Remove(new SystemText_ActiveManagerScript.DrawText(dlgtDrawText));
    }

    // 表示用の枠    
    void OnDrawGizmosSelected()
    {
        Vector2 ofs = Offset();
        Vector3 vofs;
        // m_Rect is zero-sized until the first draw claims a cell, so the outline is empty before
        // then.
        vofs.x = m_Rect.width * ofs.x;
        vofs.y = m_Rect.height * ofs.y;
        vofs.z = 0;

        Vector3 pos1 = this.transform.position + vofs;
        Vector3 pos2 = this.transform.position + vofs;
        Vector3 pos3 = this.transform.position + vofs;
        Vector3 pos4 = this.transform.position + vofs;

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
