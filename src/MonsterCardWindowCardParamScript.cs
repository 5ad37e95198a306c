/*
 * Fills a card's stat panel from a monster's base data and, when present, its unique and edition
 * data. Initialize starts from defaults and overrides them from uniqData and edition. It then maps
 * rarity and edition to display forms and writes every text and sprite, binding the name through
 * the system font server.
 */
using UnityEngine;
using System;

public class MonsterCardWindowCardParamScript : MonoBehaviour {

    public GameObject   m_NameGameObject;
    public SpriteText   m_CostText;
    public SpriteText   m_RarityText;
    public SpriteText   m_LevelText;
    public SpriteText   m_ExpText;
    public SpriteText   m_ExpNextText;
    public SpriteText   m_HeadCountText;
    public PackedSprite m_RaceSprite;           // ´‘°Ì²½ÏÄÞ
    public PackedSprite m_AuctionSprite;
    public PackedSprite m_EditionSprite;        // ì×°Äí¯×Þ

    public void Initialize( SIM_Monster monster, MonsterCardSystemFontServerScript systemFontServer )
    {
        MonsterDataBase.Monster data = AppGlobal.GetMonster( monster.m_id );

        int     cost            = data.cost;
        ushort  rarity          = 0;
        int     race            = data.race;
        // These defaults show when the monster has no unique data: level 1, exp 0 of 4, and 100
        // for hc.
        int     level           = 1;
	int     exp             = 0;
	int     exp_next        = 4;
	int     hc              = 100;
        // size picks which monster-name slot the server binds, so it must be 0 or 1.
        int     size            = data.size;
        // True when is_auction is 0; this drives the auction sprite's colour below.
        bool    isAuction       = (data.is_auction == 0);
        int     edition         = 0;

        if( monster.uniqData != null )
        {
            level = monster.uniqData.level;
            exp = monster.uniqData.exp;
            exp_next = monster.uniqData.exp_next;
            hc = monster.uniqData.hc;
        }

        if( monster.edition != null )
        {
            edition = monster.edition.type;
        }

        // Rarity 0 to 3 maps to a string id. Any other rarity keeps 0 and shows empty text.
        switch( data.rarity )
        {
            case 0: rarity = 1241;  break;
            case 1: rarity = 1242;  break;
            case 2: rarity = 1243;  break;
            case 3: rarity = 1244;  break;
        }

        string expText = MLTable.GetString( 3353 );

        // •\Ž¦
        systemFontServer.GetMonsterNameObject( m_NameGameObject, size );
        m_CostText.Text         = MLTable.GetString(3184) + " " + cost;
        m_RarityText.Text       = rarity != 0 ? MLTable.GetString(rarity) : string.Empty;
        m_LevelText.Text        = MLTable.GetString(3291) + level;
        // One template serves both exp lines, each with its own value in [VALUE_01].
        m_ExpText.Text          = expText.Replace( "[VALUE_01]", exp.ToString() );
        m_ExpNextText.Text      = expText.Replace( "[VALUE_01]", exp_next.ToString() );
        m_HeadCountText.Text    = hc.ToString();
        SpriteUtility.SetPattern( m_RaceSprite, race );
        m_AuctionSprite.SetColor( isAuction ? Color.white : Color.clear );
        // Editions 1 to 3 pick patterns 0 to 2; any other edition hides the sprite.
        switch( edition )
        {
            case 1: SpriteUtility.SetPattern( m_EditionSprite, 0 ); break;
            case 2: SpriteUtility.SetPattern( m_EditionSprite, 1 ); break;
            case 3: SpriteUtility.SetPattern( m_EditionSprite, 2 ); break;
            default: m_EditionSprite.gameObject.SetActive( false ); break;
        }
    }
}
