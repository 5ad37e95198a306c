/*
 * Links a shop scroll list to the card texture database and refreshes the list's items whenever
 * this object is enabled. Update finds the database object by name once, then lets the database
 * update only while the list is not scrolling. OnEnable starts a coroutine that, after a short
 * wait, turns off the children of the "Mover" child and asks the list to reposition its items if
 * Mover is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// カスタマイズシミュレータスクロールリストスクリプト
/// </summary>
public class UnitEditScrollListScript : MonoBehaviour
{
    /// <summary>
    /// スクロールリスト
    /// </summary>
    public ShopUIScrollList m_ScrollList = null;

    /// <summary>
    /// カードテクスチャデータベーススクリプト
    /// </summary>
    private CardTextureDatabaseScript m_CardTextureDatabaseScript = null;

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        // The object is searched for by name every frame until it is found, and is cached from
        // then on.
        if (this.m_CardTextureDatabaseScript == null)
        {
            GameObject gameObject = GameObject.Find("Card Texture Database");
            if (gameObject != null)
            {
                this.m_CardTextureDatabaseScript = gameObject.GetComponent<CardTextureDatabaseScript>();
            }
        }
        if (this.m_CardTextureDatabaseScript != null)
        {
            // While the list scrolls, false is passed, which holds the database's update mode off
            // until scrolling stops.
            this.m_CardTextureDatabaseScript.SetUpdateMode(!this.m_ScrollList.IsScrolling);
        }
    }

    /// <summary>
    /// 有効になったとき
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(coRefresh());
    }

    /// <summary>
    /// 子以下のアクティブ状態をすべてセットする
    /// </summary>
    /// <param name="childTransform">子Transform</param>
    /// <param name="bActive">アクティブ状態</param>
    private void SetActiveRecursively(Transform childTransform, bool bActive)
    {
        // Only the direct children of childTransform are changed; their own children keep their
        // active flags.
        for (int i = 0; i < childTransform.GetChildCount(); i++)
        {
            Transform child = childTransform.GetChild(i);
            if (child == null || child.gameObject == null)
            {
                continue;
            }
            child.gameObject.SetActive(bActive);
        }
    }

    /// <summary>
    /// 再表示コルーチン
    /// </summary>
    /// <returns></returns>
    IEnumerator coRefresh()
    {
        // WaitForSeconds uses scaled time, so a time scale of 0 holds the refresh back.
        yield return new WaitForSeconds(0.1f);
        Transform transform = this.transform.FindChild("Mover");
        if (transform != null)
        {
            // Whether Mover is active in the hierarchy is read first and written back as Mover's
            // own flag after its children are switched off.
            bool bActive = transform.gameObject.activeInHierarchy;
            this.SetActiveRecursively(transform, false);
            transform.gameObject.SetActive(bActive);
            if (bActive == true)
            {
                // The list is asked to lay its items out again only when Mover was active.
                this.m_ScrollList.RepositionItems();
            }
        }
    }
}
