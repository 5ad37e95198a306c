/*
 * Shows a closable text log window and writes lines into its text area, optionally indented and
 * with a side-and-position icon at the start of the line. Awake builds the framed generic window
 * and registers the back-key handler. Both the close button and the back key call TapClose, which
 * only starts a short timer. Update then waits a quarter second before running DlgtOnClose and
 * destroying the window, and OnDestroy unregisters the handler.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ReportBattleLogWindowScript : MonoBehaviour 
{
	public delegate void Callback();
	public Callback DlgtOnClose;
	public ReportTextAreaSystemScript TextArea;
	public GameObject perfabGenericWindow;
	protected float m_Timer = 0;
	protected bool m_bClose;

	public GameObject m_PrefabIcon;
	//======================================================================
	//	private functions
	//======================================================================
	static string s_tabspace    = "　";
	private void GenericWindowInstantiate( GameObject prefab, float width, float height )
	{
		if( prefab == null ){return;}
		
		// 作成
		GameObject obj = GameObject.Instantiate( prefab ) as GameObject;
		if( obj == null ){return;}
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;
		GenericWindow script = obj.GetComponent<GenericWindow>();
		if( script )
		{
			script.m_WindowSize.x = width;
			script.m_WindowSize.y = height;
			script.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
			script.m_Text = "";
			script.m_IsCloseButton = true;
			script.m_IsBgPlate = true;
			
			// ウィンドウボタンの設定
			UIButton ui = script.m_CloseButtonObject.GetComponent<UIButton>();
			ui.scriptWithMethodToInvoke = this;
			// The close button calls TapClose by method name, so renaming that method would break
			// the button.
			ui.methodToInvoke = "TapClose";
		}
		return;
	}
	private void Awake()
	{
		// A new handler level is pushed before TapClose is registered; OnDestroy undoes these
		// steps in reverse order.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapClose);
		GenericWindowInstantiate( perfabGenericWindow, 920, 600 );
	}

	private void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(TapClose);
		QuitManager.PopBackDelegate();
	}


	public void WriteLine( string line )
	{
		WriteLine( line, Color.white );
	}
	public void WriteLine( string line, Color col )
	{
		TextArea.AddLine( line, col, -1.0f );
	}
	public void WriteLine( string[] lines, Color col )
	{
		// The column count picks the AddLine variant: two columns pass 1, three pass 2, and any
		// other count passes 0.
		switch( lines.Length )
		{
		default:
			TextArea.AddLine( 0, lines, col, -1.0f );
			break;
		case 2:
			TextArea.AddLine( 1, lines, col, -1.0f );
			break;
		case 3:
			TextArea.AddLine( 2, lines, col, -1.0f );
			break;
		}
	}
	public void WriteLine( int tab, string line )
	{
		WriteLine( tab, line, Color.white );
	}
	public void WriteLine( int tab, string line, Color col )
	{
		for( int i = 0; i < tab; i ++ )
		{
			line = s_tabspace + line;
		}
		TextArea.AddLine( line, col, -1.0f );
	}
	public void WriteLine( int tab, string[] lines, Color col )
	{
		for( int i = 0; i < tab; i ++ )
		{
			// Indentation is prepended to the caller's array element, so the passed array is
			// changed.
			lines[0] = s_tabspace + lines[0];
		}
		switch( lines.Length )
		{
		default:
			TextArea.AddLine( 0, lines, col, -1.0f );
			break;
		case 2:
			TextArea.AddLine( 1, lines, col, -1.0f );
			break;
		case 3:
			TextArea.AddLine( 2, lines, col, -1.0f );
			break;
		}
	}

	private int MaskToPos( int posmask )
	{
		for( int i = 0; i < 6; i ++ )
		{
			// Returns the lowest set bit among bits 0 to 5, e.g. mask 4 gives 2; a mask with none
			// of those bits gives 0.
			if( (posmask & (1<<i)) != 0 ) return i;
		}
		return 0;
	}
	
	public void WriteLine( Report.BTL_SIDE_KIND side,
						   int posmask, 
						   bool player,
						   int numTab,
						   string line )
	{
		WriteLine( side, posmask, player, numTab, line, Color.white );
	}
	public void WriteLine( Report.BTL_SIDE_KIND side,
						   int posmask, 
						   bool player,
						   int numTab,
						   string line, 
						   Color col )
	{
		// Side-tagged lines get one extra tab, so numTab 0 is indented once.
		for( int i = 0; i < numTab+1; i ++ )
		{
			line = s_tabspace + line;
		}
		UIListItemContainer container = TextArea.AddLine( line, col, -1.0f );
		if( container != null )
		{
			// The icon's x offset grows by 12 per tab, e.g. numTab 1 gives -500. The animation
			// index is 0 for the player or 1 for the enemy on the attacking side, plus 2 for the
			// other side.
			float PositionX = -524 + (numTab+1) * 12;
			int AnimID = player? 0: 1;
			AnimID += (side == Report.BTL_SIDE_KIND.ATTACK? 0: 2);
			GameObject mask = GameObject.Instantiate( m_PrefabIcon ) as GameObject;
			PackedSprite sprite = mask.GetComponent<PackedSprite>();
			sprite.PlayAnim( AnimID, MaskToPos( posmask ) );
			sprite.PauseAnim();
			container.MakeChild( mask );
			
			Vector3 pos = mask.transform.localPosition;
			pos.x = PositionX;
			pos.y = 0;
			pos.z = 0;
			mask.transform.localPosition = pos;
			container.ClippingRect = container.ClippingRect;
		}
	}
	public void WriteLine( Report.BTL_SIDE_KIND side,
						   int posmask, 
						   bool player,
						   int numTab,
						   string[] lines, 
						   Color col )
	{
		for( int i = 0; i < numTab+1; i ++ )
		{
			// As in the string version, the indent is added to the first column in the caller's
			// array.
			lines[0] = s_tabspace + lines[0];
		}
		UIListItemContainer container = null;
		switch( lines.Length )
		{
		default:
			container = TextArea.AddLine( 0, lines, col, -1.0f );
			break;
		case 2:
			container = TextArea.AddLine( 1, lines, col, -1.0f );
			break;
		case 3:
			container = TextArea.AddLine( 2, lines, col, -1.0f );
			break;
		}
		if( container != null )
		{
			float PositionX = -524 + (numTab+1) * 12;
			int AnimID = player? 0: 1;
			AnimID += (side == Report.BTL_SIDE_KIND.ATTACK? 0: 2);
			GameObject mask = GameObject.Instantiate( m_PrefabIcon ) as GameObject;
			PackedSprite sprite = mask.GetComponent<PackedSprite>();
			sprite.PlayAnim( AnimID, MaskToPos( posmask ) );
			sprite.PauseAnim();
			container.MakeChild( mask );
			
			Vector3 pos = mask.transform.localPosition;
			pos.x = PositionX;
			pos.y = 0;
			pos.z = 0;
			mask.transform.localPosition = pos;
			container.ClippingRect = container.ClippingRect;
		}
	}

	public void ClearTexts()
	{
		TextArea.Clear();
	}
	public void ToTop()
	{
		TextArea.ToTop();
	}
	
	void TapClose()
	{
		// Repeated taps while the close is pending are ignored.
		if( m_bClose ) return;
		m_bClose = true;
		m_Timer = 0;
	}

	void Update()
	{
		if( !m_bClose )
		{
			return;
		}
		
		m_Timer += Time.deltaTime;
		// Waits until 0.25 seconds have passed since the tap.
		if( m_Timer < 0.25f )
		{
			return;
		}
		
		if (DlgtOnClose != null)
		{
			DlgtOnClose();
		}
		
		Destroy( gameObject );
		
	}
}
