/*
 * Sets up a card sprite's material from a main texture and an alpha texture. The int overload of
 * Initialize builds a resource path from the card id, falls back to a fixed id when nothing loads,
 * and picks the large or small alpha texture by sprite width. The texture overload takes both
 * textures directly. Both end in initializeCore, which resets the UVs to the full texture and
 * builds a new material carrying the two textures.
 */
using UnityEngine;
using System;

public class MonsterCardWindowCardSpriteScript : MonoBehaviour {

    public Texture2D Texture  { get; private set; }
    public Texture2D ATexture { get; private set; }
    
    string PathFromID(int tex_id)
    {
        // The first three digits choose the folder, so the id needs at least three digits. For
        // example, 10300100 gives Cards/L/m103/m10300100, while 20000000 falls to mxxx.
        string dir = tex_id.ToString().Substring(0,3);
        switch(dir) {
        case "100":
        case "101":
        case "102":
        case "103":
        case "104":
        case "105":
        case "106":
        case "107":
        case "108":
            break;
        default:
            dir = "xxx";
            break;
        }
        return string.Format("Cards/L/m{0}/m{1}", dir, tex_id);
    }

    public void Initialize( int number )
    {
        string path = PathFromID(number);
        UnityEngine.Object monsterCardPrefab = ResourceManager.Load(path, typeof(Texture2D));
        if( monsterCardPrefab == null ) {
            monsterCardPrefab = ResourceManager.Load(PathFromID(10000500), typeof(Texture2D));
        }
        Texture = monsterCardPrefab as Texture2D;
        
        SimpleSprite spr = GetComponent<SimpleSprite>();
        // Sprites 960 wide or more use the large alpha texture.
        if( spr.width >= 960f ) {
            UnityEngine.Object ATex = ResourceManager.Load("Cards/L/mxxx/l00000000_a", typeof(Texture2D));
            ATexture = ATex as Texture2D;
    	} else {
			UnityEngine.Object ATex = ResourceManager.Load("Cards/L/mxxx/s00000000_a", typeof(Texture2D));
            ATexture = ATex as Texture2D;
    	}

        initializeCore();
    }

    public void Initialize( Texture2D texture, Texture2D aTexture )
    {
        this.Texture = texture;
        this.ATexture = aTexture;
        initializeCore();
    }
    
    void initializeCore()
    {
        // SimpleSprite‚ÌÝ’è‚ðUV‚Ì‰Šú‰»
        SimpleSprite simpleSprite = GetComponent<SimpleSprite>();
        simpleSprite.SetUVs( new Rect( 0.0f, 0.0f, 1.0f, 1.0f ) );

        // ƒ}ƒeƒŠƒAƒ‹‚ÌÝ’èi‰æ‘œÝ’èj
        Shader shader = Shader.Find("Lormenia/Constant color and alpha");
        MeshRenderer renderer = GetComponent<MeshRenderer>();
        renderer.material = new Material(shader);
        renderer.material.SetTexture("_MainTex", Texture);
        renderer.material.SetTexture("_A",       ATexture);
    }
}
