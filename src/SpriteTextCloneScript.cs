using UnityEngine;

/// <summary>
/// Same as SpriteCloneScript but for SpriteText; throws if the component is missing.
/// </summary>
public class SpriteTextCloneScript : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        SpriteText st = GetComponent<SpriteText>();
        st.isClone = true;
    }
}
