/*
 * Exposes the referenced sprite's width and height as read-only properties.
 */
using UnityEngine;

public class CardSpriteSizeScript : MonoBehaviour
{
	public SimpleSprite	m_SimpleSprite;
	
	public float Width
	{
		get { return m_SimpleSprite.width; }
	}
	
	public float Height
	{
		get { return m_SimpleSprite.height; }
	}
}
