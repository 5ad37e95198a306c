/*
 * Copies a source SpriteRoot's color onto the listed SpriteText objects, touching only those whose
 * alpha is above 0. Update polls the source each frame and repaints when it changes.
 */
using UnityEngine;

/// <summary>
/// 合成演出：テキスト色反映
/// </summary>
public class CompositionEffectTextColorPropagationScript : MonoBehaviour
{
    // ========================================
    // 定数
    // ========================================
    // 変数

    /// <summary>元となるオブジェクト
    /// </summary>
    public SpriteRoot m_SourceSprite;
    /// <summary>配下のスプライト
    /// </summary>
    public SpriteText[] m_ChildSpriteArray;

    /// <summary>色
    /// </summary>
    private Color m_PrevColor = Color.white;

    // ========================================
    // メソッド
    // ========================================

    void Start() {
        m_PrevColor = m_SourceSprite.Color;
        foreach( var child in m_ChildSpriteArray ) {
            // The alpha test is re-run on every copy. Because the copied color includes alpha, a
            // source fading to 0 leaves its children at 0, and they then stay unchanged even when
            // the source becomes visible again.
            if( 0.0f < child.Color.a ) {
                child.Color = m_PrevColor;
            }
        }
    }

    void Update() {
        var color = m_SourceSprite.Color;
        if( m_PrevColor != color ) {
            m_PrevColor = color;
            foreach( var child in m_ChildSpriteArray ) {
                if( 0.0f < child.Color.a ) {
                    child.Color = m_PrevColor;
                }
            }
        }
    }
}
