/*
 * Plain geometry structs: a centre and radius, a segment, four corner points, and a position with
 * a level.
 */
using UnityEngine;

public struct ActHitColi
{
	public Vector3 pos;
	public float radius;
}

public struct ActLine
{
	public Vector3 start;
	public Vector3 end;
}

public struct ActPlane
{
	public Vector3 pos1;
	public Vector3 pos2;
	public Vector3 pos3;
	public Vector3 pos4;
}

public struct ActComSphere
{
	public Vector3 pos;
	public int level;
}
