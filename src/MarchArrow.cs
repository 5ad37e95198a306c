/*
 * Builds a march arrow from a start point to an end point as a chain of chip sprites and animates
 * one darkened chip along it. SetStatus nests each chip under the previous one, 40 units down its
 * local y, then places and rotates the root at the end point so the chain runs back toward the
 * start. Update moves the dark chip every 0.2 seconds.
 */
using UnityEngine;

public class MarchArrow : MonoBehaviour
{
	protected const float ARROW_CHIP_LENGTH = 40.0f;
		
	protected Transform m_cur = null;
	protected Transform m_top = null;
	protected Transform m_last = null;
	protected float m_intervalTime = 0f;
	protected int m_num = 0;

	public GameObject[] m_arrowParts = new GameObject[(int)Type.MAX];

	public enum Type
	{
		SORTIE,
		REINFORCE,
		ENEMY,
		RUIN,
		MAX,
	}
	public void SetStatus( float sx, float sy, float ex, float ey, Type type ) {
		float distance = Mathf.Sqrt( (ex-sx)*(ex-sx) + (ey-sy)*(ey-sy) );
		// Only whole 40-unit lengths get chips: a distance of 130 gives 3 chips, and anything
		// under 40 gives none.
		m_num = (int)(distance / ARROW_CHIP_LENGTH);
		Transform trans = transform;
		m_top = null;
		for( int ii=0; ii<m_num; ii++ ) {
			GameObject obj = Instantiate( m_arrowParts[(int)type] ) as GameObject;
			obj.transform.parent = trans;
			obj.transform.position = Vector3.zero;
			obj.transform.localPosition = new Vector3( 0.0f, -ARROW_CHIP_LENGTH, 0.0f );
			trans = obj.transform;
			if( m_top == null ) {
				m_top = obj.transform;
			}
			m_last = obj.transform;
			m_cur = obj.transform;
		}
		transform.position =  new Vector3( ex, ey-16.0f, transform.position.z - 0.1f );
		// This angle turns local -y toward the start: going from (100,0) to (0,0) gives 90°, which
		// lays the chain along +x.
		transform.rotation = Quaternion.Euler( 0.0f, 0.0f, Mathf.Atan2( sx-ex, ey-sy )*Mathf.Rad2Deg );
		if( m_num > 1 ) {
			changeColor( m_cur.gameObject );
			m_intervalTime = 0f;
		}
	}

	protected void changeColor( GameObject obj ) {
		PackedSprite sprite = obj.GetComponent<PackedSprite>();
		if( sprite != null ) {
			sprite.SetColor( new Color( 0.3f, 0.3f, 0.3f, 1f ) );
		}
	}
	
	protected void resetColor( GameObject obj ) {
		PackedSprite sprite = obj.GetComponent<PackedSprite>();
		if( sprite != null ) {
			sprite.SetColor( Color.white );
		}
	}
		
	// Use this for initialization
	void Awake ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		if( m_num > 1 ) {
			m_intervalTime += Time.deltaTime;
			if( m_intervalTime > 0.2f ) {
				resetColor( m_cur.gameObject );
				// The dark chip moves to its parent, toward the end point. After reaching m_top,
				// the chip nearest the end, it wraps to m_last on the start side.
				if( m_cur == m_top ) {
					m_cur = m_last;
				}
				else {
					m_cur = m_cur.parent;
				}
				changeColor( m_cur.gameObject );
				m_intervalTime = 0f;
			}
		}
	}
}
