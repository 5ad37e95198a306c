// Stand-in for the Unity engine: SerializeField, marks a private field that scenes keep (Instantiate copies it).
using System;

namespace UnityEngine
{
	[AttributeUsage( AttributeTargets.Field )]
	public sealed class SerializeField : Attribute
	{
	}
}
