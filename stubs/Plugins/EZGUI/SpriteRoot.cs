// Stand-in for the EZ GUI plugin: the base of every sprite; gives it its MeshRenderer, keeps size, colour, anchor, UVs and clipping. Nothing is drawn.
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
	public enum ANCHOR_METHOD
	{
		UPPER_LEFT,
		UPPER_CENTER,
		UPPER_RIGHT,
		MIDDLE_LEFT,
		MIDDLE_CENTER,
		MIDDLE_RIGHT,
		BOTTOM_LEFT,
		BOTTOM_CENTER,
		BOTTOM_RIGHT,
		TEXTURE_OFFSET
	}

	public float width;
	public float height;
	public Color color = Color.white;
	public ANCHOR_METHOD anchor = ANCHOR_METHOD.MIDDLE_CENTER;
	public bool isClone;
	public Vector3 offset;

	[SerializeField]
	protected bool m_hidden;
	protected bool m_clipped;
	protected Rect m_clippingRect;
	protected Rect m_uvRect;
	protected Vector2 m_lowerLeftPixel;
	protected Vector2 m_pixelDimensions;
	protected Material m_material;

	// Each sprite is a mesh and carries its MeshRenderer.
	protected virtual void Awake()
	{
		if (GetComponent<MeshRenderer>() == null)
			gameObject.AddComponent<MeshRenderer>();
	}

	public Color Color
	{
		get { return color; }
		set { SetColor(value); }
	}

	public ANCHOR_METHOD Anchor
	{
		get { return anchor; }
		set { SetAnchor(value); }
	}

	public virtual void SetColor(Color c)
	{
		color = c;
	}

	public virtual void SetSize(float w, float h)
	{
		width = w;
		height = h;
	}

	public void SetAnchor(ANCHOR_METHOD a)
	{
		anchor = a;
	}

	public virtual void Hide(bool tf)
	{
		m_hidden = tf;
	}

	public void SetUVs(Rect uv)
	{
		m_uvRect = uv;
	}

	public void SetMaterial(Material mat)
	{
		m_material = mat;
	}

	public Rect ClippingRect
	{
		get { return m_clippingRect; }
		set
		{
			m_clippingRect = value;
			m_clipped = true;
		}
	}

	public bool Clipped
	{
		get { return m_clipped; }
		set { m_clipped = value; }
	}

	public void Unclip()
	{
		m_clipped = false;
	}
}
