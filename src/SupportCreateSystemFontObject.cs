/*
 * Creates a child sprite that shows text drawn into a shared system-font texture.
 */
using UnityEngine;

public class SupportCreateSystemFontObject {
	/// <summary>
	/// Draws the text at once in white and maps the sprite to the returned area.
	/// </summary>
	public static void Create( string name, string text, GameObject gameObject, SharedSystemFont2Script sharedSystemFont ) {
		Rect uv = sharedSystemFont.AddText( text, Color.white );
		create( name, uv, gameObject, sharedSystemFont );
    }

	/// <summary>
	/// Reserves an area now and hands the text to the writer; the sprite stays inactive until the
	/// writer invokes the callback.
	/// </summary>
	public static void Create( string name, string text, FontRenderTexture.EAlign align, GameObject gameObject, SharedSystemFont2Script sharedSystemFont, TextWriterScript textWriter ) {
		Rect uv = sharedSystemFont.GetRect();
		GameObject newGameObject = create( name, uv, gameObject, sharedSystemFont );
		newGameObject.SetActive( false );
		textWriter.Add( sharedSystemFont, uv, text, align,
			() => {
				newGameObject.SetActive( true );
			}
		);
	}

	/// <summary>
	/// Puts the sprite on the parent's layer and position, then moves it -0.1 along its local z.
	/// </summary>
	private static GameObject create( string name, Rect uv, GameObject gameObject, SharedSystemFont2Script sharedSystemFont ) {
		GameObject textGameObject = new GameObject( name );
		textGameObject.layer = gameObject.layer;
		textGameObject.transform.parent = gameObject.transform;
		textGameObject.transform.position = gameObject.transform.position;
		textGameObject.transform.Translate( 0.0f, 0.0f, -0.1f );

		SimpleSprite simpleSprite = textGameObject.AddComponent< SimpleSprite >();
		sharedSystemFont.SetSpriteSizeUVs( simpleSprite, uv.x, uv.y, uv.width, uv.height );
		sharedSystemFont.SetMaterial( simpleSprite );
		return textGameObject;
	}
}
