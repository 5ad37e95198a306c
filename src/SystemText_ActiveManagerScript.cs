/*
 * Owns one SharedSystemFont2Script texture split into fixed-size cells and redraws the registered
 * texts into it at most once per frame. Ensure creates the texture on first use and fills
 * m_RectList with one rectangle for each whole cell that fits the text area. Clients take cells
 * with GetRect and hand them back with ReleaseRect. Clients also add draw callbacks to m_DrawList
 * and call Invalidate; LateUpdate then recreates the texture and calls every callback between
 * DrawBegin and DrawEnd.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("")]
public class SystemText_ActiveManagerScript : MonoBehaviour
{
    public delegate void DrawText( SharedSystemFont2Script shared );

    protected SharedSystemFont2Script m_SharedSystemFont;
    protected bool m_Init;
    [HideInInspector]
    public List<Rect> m_RectList = new List<Rect>();

    public List<DrawText> m_DrawList = new List<DrawText>();
    /// <summary>
    /// Starts dirty, so the first LateUpdate draws.
    /// </summary>
    protected bool   m_bDirty = true;

    public float RectWidth
    {
        get
        {
            // Calling Ensure lets a client read the cell size even before this manager's Awake has
            // run.
            Ensure();
            return m_SharedSystemFont.m_SpriteSize.x;
        }
    }

    public float RectHeight
    {
        get
        {
            Ensure();
            return m_SharedSystemFont.m_SpriteSize.y;
        }
    }


    private void Ensure()
    {
        if (m_Init) return;
        m_Init = true;

        m_SharedSystemFont = GetComponent<SharedSystemFont2Script>();
        m_SharedSystemFont.Create(m_SharedSystemFont.m_TextAreaSizeX, m_SharedSystemFont.m_TextAreaSizeY, m_SharedSystemFont.m_SpriteSize);

        // Integer truncation drops partial cells. For example, a 512x256 area with 128x32 cells
        // gives 4 by 8, so 32 cells.
        int countx = (int)(m_SharedSystemFont.m_TextAreaSizeX / m_SharedSystemFont.m_SpriteSize.x);
        int county = (int)(m_SharedSystemFont.m_TextAreaSizeY / m_SharedSystemFont.m_SpriteSize.y);
        int endi = countx * county;
        for (int i = 0; i < endi; i++)
        {
            m_RectList.Add(m_SharedSystemFont.GetRect());
        }
    }

    void Awake()
    {
        Ensure();
    }

    public void Invalidate()
    {
        m_bDirty = true;
    }

    public Rect GetRect()
    {
        Ensure();
        var rect = m_RectList[0];
        // The last remaining cell is never taken out of the pool, so later callers get that same
        // rectangle again. An empty list makes the indexer throw.
        if (m_RectList.Count > 1)
        {
            m_RectList.RemoveAt(0);
        }
        return rect;
    }

    public void ReleaseRect(Rect rect)
    {
        // Returned cells go to the end of the pool with no duplicate check.
        m_RectList.Add(rect);
    }

    /// <summary>
    /// 表示プロセス中断対応
    /// </summary>
    public void OnEnable()
    {
        // Unity calls OnEnable after Awake, so Ensure has already set m_SharedSystemFont here.
        m_SharedSystemFont.Create(m_SharedSystemFont.m_TextAreaSizeX, m_SharedSystemFont.m_TextAreaSizeY, m_SharedSystemFont.m_SpriteSize);
        // メッシュ情報を作り直す
        SimpleSpriteSystemFont f = GetComponentInChildren<SimpleSpriteSystemFont>();
        if( f != null )
        {
            MeshRenderer meshRenderer = f.GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                // Unity's Object.Destroy removes the renderer at the end of the frame, not
                // immediately.
                UnityEngine.Object.Destroy(meshRenderer);
            }
        }
    }
    
    void LateUpdate()
    {
        if (m_bDirty)
        {
            m_bDirty = false;
            // The dirty flag is cleared even when there is nothing to draw; the texture is then
            // left as it is.
            if (m_DrawList.Count > 0)
            {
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
}
