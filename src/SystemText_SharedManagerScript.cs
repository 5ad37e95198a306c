/*
 * Batches text drawing into one shared font texture. Clients add callbacks to m_DrawList and call
 * Invalidate, and LateUpdate rebuilds the texture and runs every callback once on each dirty
 * frame. Cells are not pooled here, so clients take them from the shared font themselves.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("")]
public class SystemText_SharedManagerScript : MonoBehaviour
{
    public delegate void DrawText(SharedSystemFont2Script shared);

    protected SharedSystemFont2Script m_SharedSystemFont;
    public List<DrawText> m_DrawList = new List<DrawText>();
    /// <summary>
    /// Starts dirty, so the first LateUpdate draws.
    /// </summary>
    protected bool m_bDirty = true;

    void Awake()
    {
        m_SharedSystemFont = GetComponent<SharedSystemFont2Script>();
    }

    public void Invalidate()
    {
        m_bDirty = true;
    }

    /// <summary>
    /// 表示プロセス中断対応
    /// </summary>
    public void OnEnable()
    {
        // Unity calls OnEnable after Awake, so m_SharedSystemFont is already set here.
        m_SharedSystemFont.Create(m_SharedSystemFont.m_TextAreaSizeX, m_SharedSystemFont.m_TextAreaSizeY, m_SharedSystemFont.m_SpriteSize);
        // メッシュ情報を作り直す
        SimpleSpriteSystemFont f = GetComponentInChildren<SimpleSpriteSystemFont>();
        if (f != null)
        {
            MeshRenderer meshRenderer = f.GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                UnityEngine.Object.Destroy(meshRenderer);
            }
        }
    }

    void LateUpdate()
    {
        if (m_bDirty)
        {
            m_bDirty = false;
            // The texture is recreated even when the list is empty.
            m_SharedSystemFont.Create(m_SharedSystemFont.m_TextAreaSizeX, m_SharedSystemFont.m_TextAreaSizeY, m_SharedSystemFont.m_SpriteSize);
            m_SharedSystemFont.DrawBegin();
            for (int i = 0; i < m_DrawList.Count; i++)
            {
                m_DrawList[i](m_SharedSystemFont);
            }
            m_SharedSystemFont.DrawEnd();
        }
    }
}
