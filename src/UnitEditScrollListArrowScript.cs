/*
 * Shows or hides the up and down arrows of an assigned scroll list every frame. The arrows are
 * visible only when the content is taller than the viewable area, and each hides at its end of the
 * scroll range. With no list assigned, the arrows keep whatever state they had.
 */
using UnityEngine;

/// <summary>
/// カスタマイズシミュレータスクロールリスト矢印スクリプト
/// </summary>
public class UnitEditScrollListArrowScript : MonoBehaviour
{
    /// <summary>
    /// 上矢印用メッシュレンダラー
    /// </summary>
    public MeshRenderer m_UpperArrow = null;

    /// <summary>
    /// 下矢印用メッシュレンダラー
    /// </summary>
    public MeshRenderer m_LowerArrow = null;

    /// <summary>
    /// スクロールリスト
    /// </summary>
    public UIScrollList ScrollList
    {
        get;
        set;
    }

    /// <summary>
    /// 更新メソッド
    /// </summary>
    void Update()
    {
        if (this.ScrollList != null)
        {
            if (this.ScrollList.ContentExtents > this.ScrollList.viewableArea.y)
            {
                // A scroll position of 0 shows only the down arrow, 1 shows only the up arrow, and
                // 0.5 shows both.
                float current = this.ScrollList.ScrollPosition;
                this.m_UpperArrow.enabled = current > 0.0f;
                this.m_LowerArrow.enabled = current < 1.0f;
            }
            else
            {
                this.m_UpperArrow.enabled = false;
                this.m_LowerArrow.enabled = false;
            }
        }
    }
}
