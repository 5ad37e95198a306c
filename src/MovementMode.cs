/*
 * Two movement modes: Human is 0 and Zombie is 1.
 */
using UnityEngine;

public enum MovementMode
{
	Human,
	Zombie,
}
