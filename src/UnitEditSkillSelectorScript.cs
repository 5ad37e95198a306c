/*
 * Lets the player pick one of a monster's three skill slots, or open a detail window for a slot's
 * skill. OpenWindow stores the monster, builds the generic window, prepares the font server for
 * that monster and then fills each slot. A slot whose skill is named "none" has both of its
 * buttons disabled. Tapping a name passes the slot index, 0 to 2, to the OK callback and destroys
 * the window. Tapping a content button opens a separate detail window and leaves this one open.
 */
using System;
using UnityEngine;

public class UnitEditSkillSelectorScript : MonoBehaviour
{
	public GameObject m_ObjectSkill1Name;
	public GameObject m_ObjectSkill2Name;
	public GameObject m_ObjectSkill3Name;
	public UIButton m_ButtonSkill1Name;
	public UIButton m_ButtonSkill2Name;
	public UIButton m_ButtonSkill3Name;
	public UIButton m_ButtonSkill1Content;
	public UIButton m_ButtonSkill2Content;
	public UIButton m_ButtonSkill3Content;
	public MonsterCardSystemFontServerScript m_SystemFontServer;
	private SIM_Monster m_Monster;
	
	private Action<int> m_OkAction;
	private Action m_CancelAction;
	/// <summary>
	/// True while a skill content window opened from here is showing; that window's finish callback
	/// clears it.
	/// </summary>
	private bool m_Lock;
	
	public void OpenWindow( SIM_Monster monster, Action<int> okAction, Action cancelAction )
	{
		m_Monster = monster;
		m_OkAction = okAction;
		m_CancelAction = cancelAction;
		this.instantiateBaseWindow( this.transform );
		
		// Must run before makeButton, which asks the font server for skill name objects.
		m_SystemFontServer.Setup( m_Monster, true );
		
		this.makeButton( m_ObjectSkill1Name, m_ButtonSkill1Name, m_ButtonSkill1Content, 0 );
		this.makeButton( m_ObjectSkill2Name, m_ButtonSkill2Name, m_ButtonSkill2Content, 1 );
		this.makeButton( m_ObjectSkill3Name, m_ButtonSkill3Name, m_ButtonSkill3Content, 2 );
		
	}
	
	public void CloseWindow()
	{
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
	
	private void instantiateBaseWindow( Transform parentTransform )
	{
		UnityEngine.Object obj = ResourceManager.Load( "Window/GenericWindow" );
		GameObject go = Instantiate( obj ) as GameObject;
		go.transform.parent = parentTransform;
		go.transform.position = parentTransform.position;
		GenericWindow genericWindow = go.GetComponent< GenericWindow >();
		genericWindow.m_WindowSize = new Vector2( 736, 440 );
		genericWindow.m_IsBgPlate = true;
		genericWindow.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		genericWindow.m_Text = string.Empty;

		UIButton closeButton = go.transform.FindChild( "CloseButton" ).GetComponent<UIButton>();
		closeButton.scriptWithMethodToInvoke = this;
		closeButton.methodToInvoke = "CloseWindow";
	}
	
	/// <summary>
	/// index selects m_Monster.skills[index], so skills needs at least three entries for the three
	/// calls in OpenWindow.
	/// </summary>
	private void makeButton( GameObject objectSkillName,
	                        UIButton buttonSkillName, UIButton buttonSkillContent,
	                        int index )
	{
		MonsterSkillDataBase.Skill skill = AppGlobal.GetMonsterSkill( m_Monster.skills[ index ].id );
		if( skill.name == "none" )
		{
			// With an empty method name the button has nothing to invoke by name, and the disabled
			// state marks the slot as empty.
			buttonSkillName.methodToInvoke = string.Empty;
			buttonSkillContent.methodToInvoke = string.Empty;
			buttonSkillName.SetControlState( UIButton.CONTROL_STATE.DISABLED );
			buttonSkillContent.SetControlState( UIButton.CONTROL_STATE.DISABLED );
		}
		else
		{
			m_SystemFontServer.GetSkillNameObject( objectSkillName, 0, index );
		}
	}
	
	private void TapButtonSkill1Name()
	{
		this.tapButtonSkillName( 0 );
	}
	
	private void TapButtonSkill2Name()
	{
		this.tapButtonSkillName( 1 );
	}
	
	private void TapButtonSkill3Name()
	{
		this.tapButtonSkillName( 2 );
	}
	
	private void tapButtonSkillName( int index )
	{
		if( m_OkAction != null )
		{
			m_OkAction( index );
		}
		
		this.destroyWindow();
	}
	
	private void TapButtonSkill1Content()
	{
		this.tapButtonSkillContent( 0 );
	}
	
	private void TapButtonSkill2Content()
	{
		this.tapButtonSkillContent( 1 );
	}
	
	private void TapButtonSkill3Content()
	{
		this.tapButtonSkillContent( 2 );
	}
	
	/// <summary>
	/// Ignores taps while a content window is already open, so repeated taps create at most one.
	/// </summary>
	private void tapButtonSkillContent( int index )
	{
		if( m_Lock )
		{
			return;
		}
		
		m_Lock = true;

		UnityEngine.Object resource = ResourceManager.Load( "SIM/MonsterCardWindow/MonsterCardSkillContentWindowPrefab" );
		GameObject go = Instantiate( resource ) as GameObject;
		SceneManager.AppendSceneRoot( go );
		// Places the detail window at the origin in x and y, and 11 units lower in z than this
		// window.
		go.transform.position = new Vector3( 0.0f,0.0f, this.transform.position.z - 11.0f );
		MonsterCardSkillContentWindowScript script = go.GetComponent<MonsterCardSkillContentWindowScript>();
		Action onFinished = delegate()
		{
			m_Lock = false;
		};
		
		MonsterSkillDataBase.Skill skill = AppGlobal.GetMonsterSkill( m_Monster.skills[ index ].id );
		script.OpenWindow( m_Monster, index, skill.name, null, onFinished );
	}
}
