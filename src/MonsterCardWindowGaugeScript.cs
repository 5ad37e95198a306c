/*
 * Draws a three-part gauge whose centre stretches with current over total. SetValue clamps the
 * ratio to 0..1. A zero or negative total, or a zero ratio, collapses all three parts. Otherwise
 * both ends show at full width, and the right end moves from the centre's position by the
 * stretched width.
 */
using UnityEngine;

public class MonsterCardWindowGaugeScript : MonoBehaviour
{
    public PackedSprite m_LeftSprite;
    public PackedSprite m_CenterSprite;
    public PackedSprite m_RightSprite;

    //--------------------------------------------------------------------------------------------------
    //  Šî–{ŠÖ”
    //--------------------------------------------------------------------------------------------------
    void Awake()
    {
        clear();
    }

    void clear()
    {
        m_LeftSprite.transform.localScale = new Vector3( 0.0f, 1.0f, 1.0f );
        m_CenterSprite.transform.localScale = new Vector3( 0.0f, 1.0f, 1.0f );
        m_RightSprite.transform.localScale = new Vector3( 0.0f, 1.0f, 1.0f );
    }

    public void SetValue( float current, float total )
    {
        float rate = (total > 0) ? (Mathf.Clamp01( current / total )) : 0.0f;

        if( rate > 0.0f )
        {
            m_LeftSprite.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
            m_CenterSprite.transform.localScale = new Vector3( rate, 1.0f, 1.0f );
            m_RightSprite.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );

            m_RightSprite.transform.position = m_CenterSprite.transform.position;
            // Example: current 30 of total 120 gives rate 0.25, so the right end moves a quarter
            // of the centre sprite's width.
            m_RightSprite.transform.Translate( m_CenterSprite.width * rate, 0.0f, 0.0f );
        }
        else
        {
            clear();
        }
    }
}
