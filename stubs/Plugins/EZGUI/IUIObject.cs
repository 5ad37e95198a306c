// Stand-in for the EZ GUI plugin: what every control offers to lists, the manager and drag and drop.
using UnityEngine;

public interface IUIObject
{
	GameObject gameObject { get; }
	Transform transform { get; }
	bool DropHandled { get; set; }
	void CancelDrag();
	void OnInput(ref POINTER_INFO ptr);
}
