/*
 * Shows the given CP amount as plain decimal text.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CPLackingWindowScript : MonoBehaviour
{
	public	SpriteText			m_CPNumber;

	public void Init(int cp)
	{
		m_CPNumber.Text					= cp.ToString();
	}
}
