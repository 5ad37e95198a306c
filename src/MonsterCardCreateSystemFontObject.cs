/*
 * Binds text rendered through a shared system font to sprites in two steps. PrepareTextWriter asks
 * the shared font for a rectangle of the given width and height, registers the text, size and
 * alignment with the TextWriter for that rectangle, and hands both back through out parameters.
 * SetupGameObject later takes that same rectangle and content. It stores the content on a holder
 * component and points a SimpleSprite at the rectangle with the shared font's material, so the
 * sprite shows the matching region of the shared text texture.
 */
using UnityEngine;

public class MonsterCardCreateSystemFontObject
{
    //--------------------------------------------------------------------------------------------------
    //  •`‰æ€”õ
    //--------------------------------------------------------------------------------------------------
    public static void PrepareTextWriter( out Rect rect, out TextWriterScript.Content content,
                                          float width, float height, string text, float size,
                                          FontRenderTexture.EAlign align,
                                          SharedSystemFont3Script sharedSystemFont, TextWriterScript textWriter )
    {
        // ‹éŒ`‚Ì„ŸÝ’è
        rect = sharedSystemFont.CreateRect( width, height );

        // TextWriter‚É‹ìŒ`‚Ì“o˜^
        content = textWriter.Add( sharedSystemFont, rect, text, size, align, null );
    }

    //--------------------------------------------------------------------------------------------------
    //  ŠÖ˜A•t‚¯
    //--------------------------------------------------------------------------------------------------
    public static void SetupGameObject( GameObject gameObject, Rect rect, TextWriterScript.Content content, SharedSystemFont3Script sharedSystemFont )
    {
        // TextWriterContentHolder‚ð“o˜^A‚Ü‚½‚ÍŽæ“¾
        MonsterCardTextWriterContentHolderScript scriptContentHolder = gameObject.GetComponent<MonsterCardTextWriterContentHolderScript>();
        // An existing holder is reused, so calling this again on the same object swaps the content
        // rather than adding components.
        if( scriptContentHolder == null ) scriptContentHolder = gameObject.AddComponent<MonsterCardTextWriterContentHolderScript>();
        scriptContentHolder.Content = content;

        // SimpleSprite‚É‘Î‚µ‚ÄShareSystemFont2‚ðÝ’è
        SimpleSprite simpleSprite = gameObject.GetComponent<SimpleSprite>();
        if( simpleSprite == null ) simpleSprite = gameObject.AddComponent<SimpleSprite>();

        // ·‚µ‘Ö‚¦
        sharedSystemFont.SetSpriteSizeUVs( simpleSprite, rect.x, rect.y, rect.width, rect.height );

        // ‹¤—L‰ðúÏÝƒ}ƒeƒŠƒAƒ‹‚ÅÏ‚Ý
        sharedSystemFont.SetMaterial( simpleSprite );
    }
}
