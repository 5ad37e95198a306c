/*
 * Overrides the parameterless SetText to place the starting point by m_Align instead of at the
 * centre. The switch picks a fraction of the text area per axis, and Vector2.Scale turns it into
 * coordinates; for example, ALIGN_RIGHT_BOTTOM on a 256 by 128 area gives (256, 128).
 */
using UnityEngine;

public class SimpleSpriteSystemFont2 : SimpleSpriteSystemFont {
	public override void SetText() {
		Vector2 pos;
		switch( m_Align ) {
		case FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE:                                
			pos = new Vector2( 0.5f, 0.5f );
			break;
		case FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE:                                
			pos = new Vector2( 0.0f, 0.5f );
			break;
		case FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE:                                
			pos = new Vector2( 1.0f, 0.5f );
			break;
		case FontRenderTexture.EAlign.ALIGN_LEFT_TOP:                                
			pos = new Vector2( 0.0f, 0.0f );
			break;
		case FontRenderTexture.EAlign.ALIGN_CENTER_TOP:                                
			pos = new Vector2( 0.5f, 0.0f );
			break;
		case FontRenderTexture.EAlign.ALIGN_RIGHT_TOP:                                
			pos = new Vector2( 1.0f, 0.0f );
			break;
		case FontRenderTexture.EAlign.ALIGN_LEFT_BOTTOM:                                
			pos = new Vector2( 0.0f, 1.0f );
			break;
		case FontRenderTexture.EAlign.ALIGN_CENTER_BOTTOM:                                
			pos = new Vector2( 0.5f, 1.0f );
			break;
		case FontRenderTexture.EAlign.ALIGN_RIGHT_BOTTOM:                                
			pos = new Vector2( 1.0f, 1.0f );
			break;
		// ALIGN_MAX and any other value fall back to the centre.
		default:                                
			pos = new Vector2( 0.5f, 0.5f );
			break;
		}
		// Uses the seven-argument SetText, which draws the string in one call, so color tags are
		// not parsed here as they are in the base SetText.
		SetText( Vector2.Scale( m_TextAreaSize, pos), m_Text, m_Color, m_Align, m_FontStyle, m_FontSize, m_WrappingWidth );
	}
}
