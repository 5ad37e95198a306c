/*
 * Shows the top bar's resource figures. SetResourceData writes reign, CP, DP, crystal and each
 * resource's income text, and Start calls it with AppGlobal.resource unless it has already run.
 * Update checks the wood, stone and iron amounts about once a second and rewrites a line only when
 * its amount changed. In the FieldMapDetail scene a timer window is added, which SetTimerWindow
 * shows or hides and CreatedTimerWindow reports on.
 */
using UnityEngine;

/// <summary>
/// 上メニュー
/// </summary>
public class UIMenuU : MonoBehaviour
{
	private const string TIME_STRING_FORMAT = "{0:d1}:{1:d2}:{2:d2}";

	[System.Serializable] public class ResourceParam
	{
		public  SpriteText	m_NowSprite = null;
		public  SpriteText	m_PlusSprite = null;
		public  SpriteText	m_TimeLeftSprite = null;
	}

	/// <summary>
	/// Entries 0, 1 and 2 hold wood, stone and iron, in that order.
	/// </summary>
	public ResourceParam[] m_Resource;
	public SpriteText m_Reign;
	public SpriteText m_CP;
	public SpriteText m_DP;
	public SpriteText m_Crystal;

	private GameObject m_TimerWIndowObject = null;

	private float	UPDATE_TIMING = 1.0f;
	private	bool	m_ValueSettings = false;
	private float	m_TimeCount = 0.0f;

	/// <summary>
	/// -1 makes the first check write the text unless the amount itself is -1.
	/// </summary>
	private	int		m_Wood = -1;
	private	int		m_Stone = -1;
	private	int		m_Iron = -1;

	private void Start ()
	{
		if( SceneManager.GetCurrentSceneName() == "FieldMapDetail" ) {
			m_TimerWIndowObject	= Instantiate( ResourceManager.Load( "SIM/UI/MenuU_FieldMapDetailTimer" ) ) as GameObject;
			m_TimerWIndowObject.transform.parent = transform;
		}

		if( !m_ValueSettings ) {
			SetResourceData( AppGlobal.resource );
		}
	}

	private void Update ()
	{
		m_TimeCount += Time.deltaTime;
		if (m_TimeCount < UPDATE_TIMING)  return;
		// Drops the whole seconds and keeps the fraction. For example, 1.3 leaves 0.3, so the next
		// check comes about 0.7 seconds later.
		m_TimeCount -= (int)m_TimeCount;

		if( m_Wood != AppGlobal.wood.ValueNow ) {
			m_Wood = AppGlobal.wood.ValueNow;
			m_Resource[0].m_NowSprite.Text = string.Format( "{0:n0}/{1:n0}", m_Wood, AppGlobal.wood.ValueMax );
		}

		if( m_Stone != AppGlobal.stone.ValueNow ) {
			m_Stone = AppGlobal.stone.ValueNow;
			m_Resource[1].m_NowSprite.Text = string.Format( "{0:n0}/{1:n0}", m_Stone, AppGlobal.stone.ValueMax );
		}

		if( m_Iron != AppGlobal.iron.ValueNow ) {
			m_Iron = AppGlobal.iron.ValueNow;
			m_Resource[2].m_NowSprite.Text = string.Format( "{0:n0}/{1:n0}", m_Iron, AppGlobal.iron.ValueMax );
		}
	}

	public void SetResourceData( SIM_ResourceData data )
	{
		// Shows remaining over maximum: max 10 with 3 used gives "7/10".
		m_Reign.Text = string.Format( "{0:d1}/{1:d1}", ( data.reign_max - data.reign_use ), data.reign_max );
		m_CP.Text = data.cp.ToString("n0");
		m_DP.Text = data.dp.ToString("n0");
		SetCrystalData( data.crystal );

		SetResourcePlusData( m_Resource[0], AppGlobal.wood.Plus, AppGlobal.wood.PlusPlus, data.wood.inc_bonus_cp > 0 );
		SetResourcePlusData(m_Resource[1], AppGlobal.stone.Plus, AppGlobal.stone.PlusPlus, data.stone.inc_bonus_cp > 0);
		SetResourcePlusData( m_Resource[2], AppGlobal.iron.Plus, AppGlobal.iron.PlusPlus, data.iron.inc_bonus_cp > 0 );

		m_ValueSettings = true;
	}

	public void SetCrystalData( int crystal )
	{
		m_Crystal.Text = crystal.ToString("n0");
	}

	public void SetResourcePlusData( ResourceParam param, int plus, int plus_plus, bool cp_use )
	{
		param.m_PlusSprite.Text = plus.ToString("n0");
		if(plus_plus > 0) {
			// For example, plus 1200 and plus_plus 300 give "1,200+300" under a culture that
			// groups with commas. A plus_plus of 0 or less adds nothing.
			param.m_PlusSprite.Text += string.Format("+{0:n0}", plus_plus);
		}
		// Yellow marks a resource whose CP bonus is above zero.
		param.m_PlusSprite.SetColor( cp_use ? AppDef.COLOR_YELLOW : AppDef.COLOR_WHITE );
	}

	public GenericWindow SetTimerWindow( bool sw )
	{
		// Returns null outside FieldMapDetail, where no timer window was created.
		if( m_TimerWIndowObject == null )  return null;

		m_TimerWIndowObject.SetActive( sw );

		GenericWindow genericWindow = m_TimerWIndowObject.GetComponentInChildren<GenericWindow>();

		if( sw ) genericWindow.SetButton();

		return genericWindow;
	}

	public bool CreatedTimerWindow()
	{
		// Without a timer window there is nothing to wait for, so this reports true. Otherwise it
		// reports true once the window's CalledStart is set.
		if( m_TimerWIndowObject == null )  return true;

		GenericWindow genericWindow = m_TimerWIndowObject.GetComponentInChildren<GenericWindow>();

		if( genericWindow == null )  return false;

		return genericWindow.CalledStart;
	}
}
