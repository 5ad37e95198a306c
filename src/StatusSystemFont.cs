using UnityEngine;

public class StatusSystemFont : MonoBehaviour
{
	public FontRenderTexture.EAlign	m_Align;
	public string					m_Text;
	public Color32					m_Color = new Color32(255, 255, 255, 255);

	// Use this for initialization
	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	public string Text
	{
		set	{ m_Text = value; }
	}

	public void DrawText(SimpleSpriteSystemFont sysFont, Vector2 origin)
	{
		// y is negated because the font's y axis runs opposite to world y: origin (10, 10) with
		// position (5, 20) draws at (15, -10).
		Vector2 drawPos	= origin + new Vector2(this.transform.position.x, -this.transform.position.y);
		sysFont.AddText(drawPos, m_Text, m_Color, m_Align);
	}
}
