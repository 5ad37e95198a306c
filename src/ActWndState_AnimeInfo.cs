/*
 * AnimInfo holds current, previous, start and end samples of time, weight, position and axis, plus
 * a total rotation; AnimationInfo looks up a BlendInfo by control parameter name.
 */
using UnityEngine;

public struct AnimInfo
{
	public float currentNormalizedTime;
	public float previousNormalizedTime;
	public float currentWeight;
	public float contributingWeight;
	public Vector3 currentPosition;
	public Vector3 previousPosition;
	public Vector3 startPosition;
	public Vector3 endPosition;
	public Vector3 currentAxis;
	public Vector3 previousAxis;
	public Vector3 startAxis;
	public Vector3 endAxis;
	public Quaternion totalRotation;
}

public interface AnimationInfo
{
	BlendInfo GetBlendInfo(string control_param);
}

public struct BlendInfo
{
	public int weight;
	public float time;
	public int index;
}
