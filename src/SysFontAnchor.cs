/*
 * Helpers that draw text into a SimpleSpriteSystemFont at the place of a SpriteText anchor object,
 * then hide that object's mesh so only the texture shows the text.
 */
using UnityEngine;

public class SysFontAnchor {


	static public void MeshEnable( GameObject obj, bool f )
	{
		if( obj.GetComponent< MeshRenderer >() )
		{
			obj.GetComponent< MeshRenderer >().enabled = f;
		}
	}


	/// <summary>
	/// Converts a centre-origin, y-up local position to the texture's top-left, y-down space. With
	/// width 200 and height 100, (-50, 20) becomes (50, 30).
	/// </summary>
	static public Vector2 ChangeCoodinateAxis( Vector3 src, float width, float height )
	{
		Vector2 dst;

		dst.x = src.x + ( width / 2 );
		dst.y = ( height / 2 ) - src.y;

		return dst;
	}

	/// <summary>
	/// anchor must have a SpriteText component, whose color is passed on.
	/// </summary>
	static public void Draw( SimpleSpriteSystemFont sf, GameObject anchor, string str, float width, float height)
	{
		SpriteText st = anchor.GetComponent<SpriteText>();
		DrawColor( sf, anchor, str, width, height, st.color );
	}

	static public void DrawColor( SimpleSpriteSystemFont sf, GameObject anchor, string str, float width, float height, Color col )
	{
		SpriteText st = anchor.GetComponent<SpriteText>();

		FontRenderTexture.EAlign align = FontRenderTexture.EAlign.ALIGN_LEFT_TOP;
		
		// Maps the SpriteText anchor to the matching alignment; Upper_Left and any unlisted value
		// give ALIGN_LEFT_TOP.
		switch( st.anchor )
		{
		case SpriteText.Anchor_Pos.Upper_Left:
		default:
			align = FontRenderTexture.EAlign.ALIGN_LEFT_TOP;
			break;
		case SpriteText.Anchor_Pos.Upper_Center:
			align = FontRenderTexture.EAlign.ALIGN_CENTER_TOP;
			break;
		case SpriteText.Anchor_Pos.Upper_Right:
			align = FontRenderTexture.EAlign.ALIGN_RIGHT_TOP;
			break;
		case SpriteText.Anchor_Pos.Middle_Left:
			align = FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE;
			break;
		case SpriteText.Anchor_Pos.Middle_Center:
			align = FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE;
			break;
		case SpriteText.Anchor_Pos.Middle_Right:
			align = FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE;
			break;
		case SpriteText.Anchor_Pos.Lower_Left:
			align = FontRenderTexture.EAlign.ALIGN_LEFT_BOTTOM;
			break;
		case SpriteText.Anchor_Pos.Lower_Center:
			align = FontRenderTexture.EAlign.ALIGN_CENTER_BOTTOM;
			break;
		case SpriteText.Anchor_Pos.Lower_Right:
			align = FontRenderTexture.EAlign.ALIGN_RIGHT_BOTTOM;
			break;
		}
		
		Vector2 pos = SysFontAnchor.ChangeCoodinateAxis( anchor.transform.localPosition, width, height );
		
		// Uses AddText, so sf's texture must already exist and an EndDraw must follow to show the
		// text; characterSize becomes the font size.
		sf.AddText( pos, str, col, align, st.characterSize );
		MeshEnable( anchor, false );
	}

}
