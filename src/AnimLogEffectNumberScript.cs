/*
 * Shows an integer as digit sprites, one per entry of m_Numbers, with the lowest digit in slot 0.
 * Slots the value does not need are hidden.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogEffectNumberScript : MonoBehaviour 
{
	public int m_Value = 0;

	public PackedSprite[] m_Numbers;
	
	public void Clear()
	{
	}

	public void Set( bool damage, int val )
	{
		// A negative value flips the damage flag and shows its magnitude: damage true with -250
		// shows 250 using the non-damage animation.
		if( val < 0 )
		{
			damage = !damage;
			val = System.Math.Abs( val );
		}

		m_Value = val;

		//リサイズの都合上、中央固定で表示します.
		int anim=0;
		if( damage ){
			anim = 1;
		} else {
			anim = 0;
		}

		string str = val.ToString();
		
		int ActiveNumberNum = System.Math.Min( str.Length, m_Numbers.Length );
		int i=0;
		for( ; i<ActiveNumberNum; i++ )
		{
			m_Numbers[ i ].gameObject.SetActive( true );
			
			//数字.
			int num = 0;
			// Example: 123 with three slots puts 3 in slot 0, 2 in slot 1 and 1 in slot 2.
			num = System.Convert.ToInt32( str[ ActiveNumberNum-i-1 ].ToString() );
			// Animation 1 is used for damage and animation 0 otherwise; pausing holds the frame
			// that the digit selects.
			m_Numbers[ i ].PlayAnim( anim, num );
			m_Numbers[ i ].PauseAnim();
		}
		
		for( ; i<m_Numbers.Length; i++ )
		{
			m_Numbers[ i ].gameObject.SetActive( false );
		}
	}

	public int Get()
	{
		return m_Value;
	}
}
