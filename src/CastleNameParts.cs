/*
 * Stretches a three-piece background bar: the middle sprite is scaled to the given width in units
 * of BG_WIDTH, and the end caps are placed just outside it.
 */
using UnityEngine;

public class CastleNameParts : MonoBehaviour
{
	public PackedSprite m_left = null;
	public PackedSprite m_right = null;
	public PackedSprite m_middle = null;

	protected const float BG_WIDTH = 16f;

	public void Set(
	 	float w_size
	) {

		// For a w_size of 100, the middle scales to 6.25 and the caps sit at x ±58, and both caps
		// take the left cap's y and z.
		float pos_x = w_size/2 + 8;
		w_size = w_size / BG_WIDTH;
		m_middle.gameObject.transform.localScale = new Vector3( w_size, 1f, 1f );

		Vector3 pos = m_left.gameObject.transform.localPosition;
		m_left.gameObject.transform.localPosition = new Vector3( -pos_x, pos.y, pos.z );
		m_right.gameObject.transform.localPosition = new Vector3( pos_x, pos.y, pos.z );
	}
}
