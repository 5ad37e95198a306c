/*
 * Base for dialogs that are shown by activating their GameObject. OpenDialog activates it, lets a
 * child GenericWindow set up its buttons and then calls the subclass hook. CloseDialog runs its
 * hook only while the dialog is active in the hierarchy, so repeated closes do nothing.
 */
using UnityEngine;

[AddComponentMenu( "Scripts/CommonMenu/Dialog" )]
public abstract class CommonDialog : MonoBehaviour
{
	public void OpenDialog()
	{
		this.gameObject.SetActive( true );
		GenericWindow	script = this.GetComponentInChildren<GenericWindow>();
		if(script != null) {
			script.SetButton();
		}
		OpenDialogInitialize();
	}

	public void CloseDialog()
	{
		if(this.gameObject.activeInHierarchy) {
			CloseDialogFinalize();
			this.gameObject.SetActive( false );
		}
	}

	public abstract void OpenDialogInitialize();
	public abstract void CloseDialogFinalize();
}
