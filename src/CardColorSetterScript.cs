/*
 * Darkens or restores the sprites and texts on the direct children of this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardColorSetterScript : MonoBehaviour {

	/// <summary>
	/// Original colors keyed by component, recorded the first time each one is seen, so repeated
	/// dark calls do not compound and a light call restores the original.
	/// </summary>
	private Dictionary<SpriteRoot, Color> m_SpriteRootDictionary = new Dictionary<SpriteRoot, Color>();

	private Dictionary<SpriteText, Color> m_SpriteTextDictionary = new Dictionary<SpriteText, Color>();

	public void SetColorMode(bool dark)
	{
		int childCount = gameObject.transform.GetChildCount();
		for( int i = 0; i < childCount; i++ )
		{
			Transform trans = gameObject.transform.GetChild(i);
			SpriteRoot spriteRoot = trans.GetComponent<SpriteRoot>();
			if( spriteRoot != null )
			{
				if( ! m_SpriteRootDictionary.ContainsKey( spriteRoot ) )
				{
					m_SpriteRootDictionary.Add( spriteRoot, spriteRoot.Color );
				}
				spriteRoot.SetColor( getNewColor( m_SpriteRootDictionary[ spriteRoot ], dark ) );
			}

			SpriteText spriteText = trans.GetComponent<SpriteText>();
			if( spriteText != null )
			{
				if( ! m_SpriteTextDictionary.ContainsKey( spriteText ) )
				{
					m_SpriteTextDictionary.Add( spriteText, spriteText.Color );
				}
				spriteText.SetColor( getNewColor( m_SpriteTextDictionary[ spriteText ], dark ) );
			}
		}
	}

	private Color getNewColor(Color color, bool dark)
	{
		// Halves RGB when dark and keeps alpha: (0.8, 0.6, 0.4, 1) becomes (0.4, 0.3, 0.2, 1);
		// otherwise the color comes back unchanged.
		float r = color.r;
		float g = color.g;
		float b = color.b;
		if( dark )
		{
			r *= 0.5f;
			g *= 0.5f;
			b *= 0.5f;
		}

		return new Color( r, g, b, color.a );
	}
}
