using UnityEngine;

/// <summary>
/// Marks the sprite as a clone in Awake, before any Start runs; needs a SpriteRoot on the same
/// object.
/// </summary>
public class SpriteCloneScript : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        SpriteRoot sprite = GetComponent<SpriteRoot>();
        sprite.isClone = true;
    }
}
