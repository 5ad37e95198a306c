// Stand-in for the EZ GUI plugin: a control that takes keyboard input.
using UnityEngine;

public interface IKeyFocusable
{
	GameObject gameObject { get; }
	string SetInputText(string inputText, ref int insertPt);
	void Commit();
}
