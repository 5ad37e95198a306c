// Stand-in for the EZ GUI plugin: a text input field. Typed text goes through the validation
// delegate before it is kept and reported; committing calls the commit delegate.
using UnityEngine;

public class UITextField : ControlBase, IKeyFocusable
{
	public delegate string ValidationDelegate(UITextField field, string text, ref int insertionPoint);

	public TouchScreenKeyboardType type;

	protected ValidationDelegate validationDelegate;
	protected EZKeyboardCommitDelegate commitDelegate;

	public void SetValidationDelegate(ValidationDelegate del)
	{
		validationDelegate = del;
	}

	public void SetCommitDelegate(EZKeyboardCommitDelegate del)
	{
		commitDelegate = del;
	}

	public string text
	{
		get { return Text; }
		set { Text = value; }
	}

	/// <summary>
	/// Takes text typed by the keyboard: the validation delegate may change it, then it is kept
	/// and the change reported.
	/// </summary>
	public string SetInputText(string inputText, ref int insertPt)
	{
		if (validationDelegate != null)
			inputText = validationDelegate(this, inputText, ref insertPt);
		if (inputText == null)
			inputText = "";
		if (inputText != Text)
		{
			Text = inputText;
			ValueChanged();
		}
		return Text;
	}

	public void Commit()
	{
		if (commitDelegate != null)
			commitDelegate(this);
	}
}
