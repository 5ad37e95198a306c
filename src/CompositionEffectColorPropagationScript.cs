/*
 * Mirrors the _TintColor of a source object's material, doubled, onto child SpriteRoot sprites.
 * Start caches the material and the children visible at that moment. Update polls the tint each
 * frame and repaints only when it changes.
 */
using UnityEngine;

/// <summary>
/// 合成演出：透過シェーダー光
/// </summary>
public class CompositionEffectColorPropagationScript : MonoBehaviour
{
    // ========================================
    // 定数
    // ========================================
    // 変数

    /// <summary>元となるオブジェクト
    /// </summary>
    public GameObject m_SourceGameObject;

    /// <summary>ソースオブジェクトのマテリアル
    /// </summary>
    private Material m_SourceMaterial;

    /// <summary>配下のスプライト
    /// </summary>
    private SpriteRoot[] m_ChildSpriteArray;

    /// <summary>色
    /// </summary>
    private Color m_PrevColor = Color.white;

    // ========================================
    // メソッド

    void Start()
    {
        var mr = m_SourceGameObject.GetComponent<MeshRenderer>();
        // Reading Renderer.material gives this renderer its own material instance, which is then
        // polled every frame.
        m_SourceMaterial = mr.material;
        m_PrevColor = m_SourceMaterial.GetColor("_TintColor");
        // Children with alpha 0 at start, inactive ones included, are dropped from the list for
        // good.
        m_ChildSpriteArray = System.Array.FindAll(GetComponentsInChildren<SpriteRoot>(true), c => c.Color.a > 0.0f);
        // All four channels are doubled, alpha included. For example, a tint of (0.5,0.5,0.5,0.5)
        // becomes (1,1,1,1).
        var color = m_PrevColor * 2.0f;
        foreach(var child in m_ChildSpriteArray) {
            if(child.Color.a > 0.0f) {
                child.Color = color;
            }
        }
    }

    void Update()
    {
        var color = m_SourceMaterial.GetColor("_TintColor");
        if(m_PrevColor != color) {
            m_PrevColor = color;
            color = m_PrevColor * 2.0f;
            foreach(var child in m_ChildSpriteArray) {
                child.Color = color;
            }
        }
    }
}
