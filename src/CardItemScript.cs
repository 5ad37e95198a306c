/*
 * Shows one item's picture on a child SimpleSprite. Awake caches the sprite, and OnEnable calls
 * SetTexture with the stored m_itemId. SetTexture turns the id into a picture number through
 * GetPictreItemItemNo, loads "it" plus six zero-padded digits from s_CardPath, and sizes the
 * sprite to the texture. When no texture loads, or the id is still -1 at Start, the sprite's
 * renderer is switched off instead.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// カードアイテムのimport
/// </summary>
public class CardItemScript : MonoBehaviour
{
	public int m_itemId = -1;
    void Awake()
    {
        // Awake runs before OnEnable, so the sprite is cached before the first SetTexture call.
        m_Sprite = GetComponentInChildren<SimpleSprite>();
    }
	void Start()
    {
        // -1 marks that no item has been assigned, so the sprite stays hidden.
        if (m_itemId == -1)
        {
            SpriteHide();
        }
    }
    /// <summary>
    /// Spriteを非表示にする
    /// </summary>
    public void SpriteHide()
    {
        // Without a SimpleSprite in the children there is nothing to hide.
        if(m_Sprite == null)
			return;

        m_Sprite.renderer.enabled = false;
    }
    //============================================================================
	//	有効化	
	//============================================================================
	void OnEnable()
	{
        // Reapplied on every enable, so an id stored while the object was inactive is shown when
        // it becomes active again.
        SetTexture(m_itemId);
	}
    /// <summary>
    /// 指定IDのアイテムでTextureを差し替える
    /// </summary>
    public void SetTexture(int itemId)
    {
        // The id is stored before the null check, so it survives even without a sprite and is
        // reused by OnEnable.
        m_itemId = itemId;
        if (m_Sprite == null)
			return;
    	int number = GetPictreItemItemNo(itemId);
        // Picture number 123 gives the name "it000123".
        string itemNumber = string.Format("it{0:D6}", number);
        Texture2D texture = ResourceManager.Load(s_CardPath + itemNumber) as Texture2D;
        if (texture != null)
        {
            m_Sprite.renderer.enabled = true;
            // Size, UV mapping and lower-left pixel are all taken from the whole texture, so the
            // sprite shows the full image at its pixel size.
            m_Sprite.SetSize(texture.width, texture.height);
            m_Sprite.SetPixelToUV(texture.width, texture.height);
            m_Sprite.SetLowerLeftPixel(0, texture.height);
            m_Sprite.SetPixelDimensions(texture.width, texture.height);
            m_Sprite.SetTexture(texture);

            // Applies the pixel settings above to the sprite's UVs.
            m_Sprite.UpdateUVs();
        }
        else
        {
            // 白い枠用矩形スプライトが表示されていると 白い枠で囲われた矩形が表示されてしまう
            // なのでSpriteを非表示にして対処
            SpriteHide();
        }
    }
    //通常＋カード変化系アイテム(MDINに登録なし)の画像番号を取得
    private int GetPictreItemItemNo(int itemId)
    {
        // Integer division drops the last two digits, so an itemId of 1234 gives type 12.
        ushort type = (ushort)(itemId / 100);

        // Types listed in c_itemPictureIdDir borrow the picture of another type. Type 12, for
        // example, maps to 7.
        if (c_itemPictureIdDir.ContainsKey(type))
        {
            // With GetItemID2RarityID returning 2 and type 12 mapped to 7, the result is 2 + 1 + 7
            // * 100 = 703.
            itemId = StatusUtil.GetItemID2RarityID(itemId) + 1; //該当レア度の先頭アイテムを取得
            itemId += c_itemPictureIdDir[type] * 100;//ペア取得
        }

    	return itemId;
    }
    //============================================================================
	//	表示種類別の管理Dictison	
	//============================================================================
	// アイテムの種類と通常のアイテム画像取得用の種類
   static readonly Dictionary<ushort, ushort> c_itemPictureIdDir = new Dictionary<ushort, ushort>()
   {
       //デレク
       { 10  , 5},
       { 11  , 6},
       { 12  , 7},
       { 13  , 8},
       { 14  , 9},
       { 110  , 105},
       { 111  , 106},
       { 112  , 107},
       { 113  , 108},
       { 114  , 109},
       { 210  , 205},
       { 211  , 206},
       { 212  , 207},
       { 213  , 208},
       { 214  , 209},
       { 310  , 305},
       { 311  , 306},
       { 312  , 307},
       { 313  , 308},
       { 314  , 309},
       { 410  , 405},
       { 411  , 406},
       { 412  , 407},
       { 413  , 408},
       { 414  , 409},

       //アゾト
       { 1012  , 1005},
       { 1013  , 1006},
       { 1014  , 1007},
       { 1015  , 1008},
       { 1016  , 1011},
       { 1112  , 1105},
       { 1113  , 1106},
       { 1114  , 1107},
       { 1115  , 1108},
       { 1116  , 1111},
       { 1212  , 1205},
       { 1213  , 1206},
       { 1214  , 1207},
       { 1215  , 1208},
       { 1216  , 1211},
       { 1312  , 1305},
       { 1313  , 1306},
       { 1314  , 1307},
       { 1315  , 1308},
       { 1316  , 1311},
       { 1412  , 1405},
       { 1413  , 1406},
       { 1414  , 1407},
       { 1415  , 1408},
       { 1416  , 1411},
       { 2301  , 2201},
       { 2302  , 2202},
       { 2304  , 2204},
       { 2306  , 2206},
       { 2308  , 2208},
    };

    /// <summary>
    /// Folder prefix that the formatted picture name is appended to.
    /// </summary>
    private static readonly string s_CardPath = "Cards/Item/Textures/";

    /// <summary>
    /// Null when no SimpleSprite exists in the children. SetTexture and SpriteHide then return
    /// early.
    /// </summary>
    private SimpleSprite m_Sprite;
}
