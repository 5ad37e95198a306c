/*
 * Copies the PackedSprite color on this object onto every SpriteRoot found under it at Start, then
 * copies it again in Update whenever it differs from the last seen color; sprites added after
 * Start are not in the cached list.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogColorPropergationScript : MonoBehaviour
{
	protected PackedSprite m_ColorSrc = null;
	protected SpriteRoot[] m_ChildSprites = null;
	protected Color m_PrevColor;
	
	void Start()
	{
		// 色伝播
		m_ColorSrc = GetComponent<PackedSprite>();
		
		m_ChildSprites = GetComponentsInChildren<SpriteRoot>();
		
		m_PrevColor = m_ColorSrc.Color;
		Color color = m_PrevColor;
		for(int i=0; i<m_ChildSprites.Length; ++i)
		{
			m_ChildSprites[i].Color = color;
		}
	}
	
	void Update()
	{
		// 色伝播
		if(m_ColorSrc.Color != m_PrevColor)
		{
			m_PrevColor = m_ColorSrc.Color;
			Color color = m_PrevColor;
			for(int i=0; i<m_ChildSprites.Length; ++i)
			{
				m_ChildSprites[i].Color = color;
			}
		}
	}

}
