/*
 * Shows a modal picker for a unit's skill layout and reports the choice as an int through the
 * caller's OK callback, or runs the cancel callback when the window is closed. OpenWindow pushes a
 * back-key handler and wires the close button. Both exit paths unregister and pop that handler,
 * then destroy this object. During the synth tutorial's base-set step, it points an arrow at the
 * skill-up button and refuses the other two layouts.
 */
using UnityEngine;
using System;

public class UnitEditSkillLayoutSelectorScript : MonoBehaviour
{
	public GameObject m_SkillUpButton;
	
	private Action<int> m_OkAction;
	private Action m_CancelAction;
	private UnitEditCommonDefine.TutorialInfo m_bTutorialInfo;
	
	/// <summary>
	/// The push-then-register order is undone in reverse (unregister, then pop) by both CloseWindow
	/// and tapButton, so the back key returns to whatever handler was active before this window
	/// opened.
	/// </summary>
	public void OpenWindow(Action<int> okAction, Action cancelAction, UnitEditCommonDefine.TutorialInfo tutorialInfo)
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(this.CloseWindow);
		
		m_OkAction = okAction;
		m_CancelAction = cancelAction;
		m_bTutorialInfo = tutorialInfo;
		this.instantiateBaseWindow( this.transform );	
		
		if(m_bTutorialInfo.Mode == UnitEditCommonDefine.TutorialType.TypeSynth &&
			m_bTutorialInfo.Value == UnitEditCommonDefine.TutorialValue.SynthBaseSet)
		{

            GameObject arrow = Instantiate(ResourceManager.Load ("SIM/UI/TutorialArrow")) as GameObject;
            arrow.transform.parent = m_SkillUpButton.transform;
            arrow.transform.position = m_SkillUpButton.transform.position;
            // Moves the arrow 12 units on y and -0.1 on z from the button's position.
            arrow.transform.Translate (0, 12, -0.1f);
		}
	}

	public void CloseWindow()
	{
		QuitManager.UnregisterBackDelegate(this.CloseWindow);
		QuitManager.PopBackDelegate();
		
		if( m_CancelAction != null )
		{
			m_CancelAction();
		}
		
		this.destroyWindow();
	}

	private void destroyWindow()
	{
		Destroy( this.gameObject );
	}
	
	/// <summary>
	/// The close button reaches CloseWindow only through the method name string, so renaming
	/// CloseWindow breaks this wiring without a compile error.
	/// </summary>
	private void instantiateBaseWindow( Transform parentTransform )
	{
		UnityEngine.Object obj = ResourceManager.Load( "Window/GenericWindow" );
		GameObject go = Instantiate( obj ) as GameObject;
		go.transform.parent = parentTransform;
		go.transform.position = parentTransform.position;
		GenericWindow genericWindow = go.GetComponent< GenericWindow >();
		genericWindow.m_WindowSize = new Vector2( 644, 495 );
		genericWindow.m_IsBgPlate = true;
		genericWindow.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		genericWindow.m_Text = string.Empty;

		UIButton closeButton = go.transform.FindChild( "CloseButton" ).GetComponent<UIButton>();
		closeButton.scriptWithMethodToInvoke = this;
		closeButton.methodToInvoke = "CloseWindow";
	}
	
	private void TapButtonLayoutSU()
	{
		this.tapButton( UnitEditCommonDefine.UnitLayout.SkillUp );
	}
	
	/// <summary>
	/// While any tutorial mode is active, an error window opens instead and this window stays open;
	/// MonsterAwake below uses the same check.
	/// </summary>
	private void TapButtonLayoutSL()
	{
		if(m_bTutorialInfo.Mode != UnitEditCommonDefine.TutorialType.None)
		{
			UnitEditApplicationScript.OpenOkWindow( UnitEditCommonDefine.MessageType.SysnthTutorialError1 );
			return;
		}
		this.tapButton( UnitEditCommonDefine.UnitLayout.SkillLearn );
	}
	
	private void TapButtonLayoutMA()
	{
		if(m_bTutorialInfo.Mode != UnitEditCommonDefine.TutorialType.None)
		{
			UnitEditApplicationScript.OpenOkWindow( UnitEditCommonDefine.MessageType.SysnthTutorialError2 );
			return;
		}
		this.tapButton( UnitEditCommonDefine.UnitLayout.MonsterAwake );
	}
	
	/// <summary>
	/// Unregisters the back handler before the callback runs, then destroys the window; the cancel
	/// callback is not invoked on this path.
	/// </summary>
	private void tapButton( UnitEditCommonDefine.UnitLayout unitLayout )
	{
		QuitManager.UnregisterBackDelegate(this.CloseWindow);
		QuitManager.PopBackDelegate();
		
		if( m_OkAction != null )
		{
			m_OkAction( ( int )unitLayout );
		}
		
		this.destroyWindow();
	}
}
