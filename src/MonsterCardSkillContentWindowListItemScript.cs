/*
 * Turns a string into a sized, textured list entry. Awake makes sure a UIListItem exists and
 * creates a hidden system-font child whose texture serves only as a render target. Setup draws the
 * text into that texture, sizes the list item to the measured text and maps that texture region
 * onto this object's own mesh. Setup relies on the font child that Awake created.
 */
using UnityEngine;

public class MonsterCardSkillContentWindowListItemScript : MonoBehaviour {
    
    public GameObject m_SystemFontPrefab = null;

    SimpleSpriteSystemFont m_SystemFont = null;

    void Awake()
    {
        UIListItem uiListItem = GetComponent<UIListItem>();

        // UIListItemがない場合追加
        if (null == uiListItem) {
            uiListItem = gameObject.AddComponent<UIListItem>();

        }

        // SystemFontを生成
        if (null == m_SystemFont) {
            GameObject systemFontObject;
            
            systemFontObject = UnityEngine.Object.Instantiate(m_SystemFontPrefab) as GameObject;
            systemFontObject.transform.parent = this.transform;
            systemFontObject.transform.position = this.transform.position;
            m_SystemFont = systemFontObject.GetComponent<SimpleSpriteSystemFont>();
            m_SystemFont.m_TextAreaSize.x = 512;
            m_SystemFont.m_TextAreaSize.y = 512;

            MeshRenderer meshRenderer = systemFontObject.GetComponent<MeshRenderer>();
            // Hidden so that only this object's mesh, not the font child, shows the text.
            meshRenderer.enabled = false;
        }
    }

    public void Setup( string text, float x )
    {
        m_SystemFont.m_WrappingWidth = x;
        m_SystemFont.InitializeTextSettings();
        m_SystemFont.BeginDraw();
        m_SystemFont.AddText( Vector2.zero, text, new Color32( 255, 255, 255, 255 ), FontRenderTexture.EAlign.ALIGN_LEFT_TOP );
        m_SystemFont.EndDraw();

        // サイズ取得
        float width, height;
        m_SystemFont.GetStringSize( text, out width, out height );
        if( width > x ) width = x;

        Texture texture = m_SystemFont.TextArea.texture;

        // サイズ等を変更
        UIListItem uiListItem = GetComponent<UIListItem>();
        uiListItem.SetSize( width, height );

        float u = width / (float)texture.width;
        float v = height / (float)texture.height;
        // UVs start at the bottom, so the top-left text block is taken from 1 - v upward. Example:
        // 256 by 64 text on a 512 by 512 texture gives u 0.5, v 0.125 and Rect(0, 0.875, 0.5,
        // 0.125).
        uiListItem.SetUVs( new Rect( 0.0f, 1.0f - v, u, v ) );

        // マテリアルにテクスチャを設定
        MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
        meshRenderer.material.mainTexture = texture;
        meshRenderer.material.shader = Shader.Find( "Sprite/Vertex Colored, Fast" );
    }
}
