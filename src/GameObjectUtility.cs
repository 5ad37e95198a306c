/*
 * Static helpers that walk a transform's hierarchy, either destroying every direct child's
 * GameObject or setting one layer on a GameObject and all its descendants.
 */
using System;
using UnityEngine;

public class GameObjectUtility
{
    public static void DestroyGameObjectChildren(Transform parentTransform)
    {
        int childCount = parentTransform.GetChildCount();

        for (int i = childCount - 1; i >= 0; i--)
        {
            UnityEngine.Object.Destroy(parentTransform.GetChild(i).gameObject);
        }
    }

    public static void SetLayerRecursively(Transform currentTransform, int layer)
    {
        currentTransform.gameObject.layer = layer;

        int childCount = currentTransform.GetChildCount();

        for (int i = 0; i < childCount; i++)
        {
            // Recursion is depth-first, with each parent set before its children.
            SetLayerRecursively(currentTransform.GetChild(i), layer);
        }
    }
}
