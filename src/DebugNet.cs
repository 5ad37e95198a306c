/*
 * Keeps an inspector flag for forcing a wrong URL, plus its previous value; Update has an empty
 * body.
 */
using UnityEngine;

public class DebugNet : MonoBehaviour
{
	public bool m_forceWrongURL = false;
	protected bool m_oldForceWrongURL = false;

	void Update()
	{
	}
}
