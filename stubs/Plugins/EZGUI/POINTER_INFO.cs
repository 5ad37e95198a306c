// Stand-in for the EZ GUI plugin: one pointer's (touch or mouse) state as handed to controls.
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		NO_CHANGE,
		PRESS,
		RELEASE,
		TAP,
		MOVE_OFF,
		RELEASE_OFF,
		DRAG
	}

	public int id;
	public bool active;
	public INPUT_EVENT evt;
	public Ray ray;
	public Ray prevRay;
	public IUIObject targetObj;
}
