/*
 * Base component whose SetData takes recommended alliances and does nothing unless overridden.
 */
using UnityEngine;

using ServerDataDefine;

[AddComponentMenu("")]
public class RecommendAllianceApp : MonoBehaviour
{
	public virtual void SetData(SIM_RecommendAlliance[] recommend_alliance)
	{
	}
}
