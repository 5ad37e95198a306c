/*
 * On Start, loads the texture named by m_TexturePathName and puts it on the attached SimpleSprite,
 * doing nothing if either is missing.
 */
using UnityEngine;

public class SpriteLoadScript : MonoBehaviour
{
    public string m_TexturePathName;

    // Use this for initialization
    void Start()
    {
        SimpleSprite sprite = GetComponent<SimpleSprite>();

        if (sprite != null)
        {
            Texture2D tex_load = ResourceManager.Load(m_TexturePathName) as Texture2D;

            if (tex_load != null)
            {
                sprite.SetTexture(tex_load);
            }
        }
    }
}
