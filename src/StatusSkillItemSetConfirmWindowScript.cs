/*
 * Shows a confirmation window comparing the skill before and after a change, using a GenericWindow
 * that has only an OK button. Start configures the window, fills both names and icons, and makes
 * the device back key act like OK. Update draws the title and arrow system-font text once, on the
 * first frame after Start. TapOK undoes the back-key registration and destroys the window.
 */
using UnityEngine;

public class StatusSkillItemSetConfirmWindowScript : MonoBehaviour
{
	public GameObject m_GenericWindow;
	public StatusSystemFont m_TitleText;
	public SpriteText m_BeforeEquipText;
	public StatusSystemFont m_YajirushiText;
	public SpriteText m_AfterEquipText;
	
	public StatusSkillSetIconScript m_iconBefore;
	public StatusSkillSetIconScript m_iconAfter;
	/// <summary>
	/// Both ids must be assigned before Start runs, because Start reads them only once.
	/// </summary>
	public int m_skillIDBefore;
	public int m_skillIDAfter;

	/// <summary>
	/// Set in Start only when a GenericWindow was found; Update clears it on its first pass, so the
	/// font text is drawn a single time.
	/// </summary>
	bool m_bDrawFlag;
	GenericWindow m_gwnd;
	bool m_bInitBackKey;
	
	void Start()
	{
		if(m_GenericWindow == null){ return; }
		m_gwnd = m_GenericWindow.GetComponent<GenericWindow>();
		if( m_gwnd )
		{
			m_gwnd.m_IsBgPlate = true;
			m_gwnd.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
			m_gwnd.m_SystemFontSprite.m_Align = FontRenderTexture.EAlign.ALIGN_CENTER_TOP;// テキストを中央上寄せ
			m_gwnd.m_Text = " ";
			m_gwnd.m_IsCloseButton = false;
			
			// The OK button calls TapOK by method name on this component.
			SetOkButtonMethodToInvoke( this, "TapOK" );

			m_bDrawFlag = true;
		}
		
		m_TitleText.Text = MLTable.GetString( MLMessageTable.ID_02788 );
		m_BeforeEquipText.Text = MakeSkillInfo( m_skillIDBefore );
		if( m_iconBefore != null )
		{
			m_iconBefore.SetData( m_skillIDBefore, 0 );
		}
		m_AfterEquipText.Text = MakeSkillInfo( m_skillIDAfter );
		if( m_iconAfter != null )
		{
			m_iconAfter.SetData( m_skillIDAfter, 0 );
		}

		// Pushes a new back-key level and then registers TapOK on it; TapOK reverses this by
		// unregistering before popping.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate( TapOK );
	}
	
	string MakeSkillInfo( int skill )
	{
		string name = StatusUtil.GetSkillName(skill);
		
		return name;
	}
	
	/// <summary>
	/// Does nothing while m_gwnd is null, so it must run after m_gwnd is assigned in Start.
	/// </summary>
	public void SetOkButtonMethodToInvoke( MonoBehaviour cSelf, string cMethodName )
	{
		if( m_gwnd )
		{
			UIButton button = m_gwnd.m_OkButton.GetComponent<UIButton>();
			button.scriptWithMethodToInvoke = cSelf;
			button.methodToInvoke			= cMethodName;
		}
	}

	void TapOK()
	{
		QuitManager.UnregisterBackDelegate( TapOK );
		QuitManager.PopBackDelegate();
		
		Object.Destroy(gameObject);		
	}
	
	void Update()
	{
		// フォントデータの再転送をするために必ずウィンドウ削除時にDrawTextさせるフラグをfalseにします
		if( m_bDrawFlag )
		{
			m_bDrawFlag = false;
			if( m_gwnd )
			{
				// ウィンドウ中央にテキストを表示
				Vector2 window_center = new Vector2( m_gwnd.Size.x * 0.5f,
					                             m_gwnd.Size.y * 0.5f );
				window_center += new Vector2( -( transform.position.x ),
					                          ( transform.position.y ) );
				SimpleSpriteSystemFont _SystemFont = m_gwnd.m_SystemFontSprite;
				_SystemFont.gameObject.SetActive( true );
				// Text settings are initialised before BeginDraw, and both texts are drawn between
				// BeginDraw and EndDraw into the window's shared font sprite.
				_SystemFont.InitializeTextSettings();
				
				_SystemFont.BeginDraw();
				m_TitleText.DrawText( _SystemFont, window_center );
				m_YajirushiText.DrawText( _SystemFont, window_center );
				_SystemFont.EndDraw();
			}
		}		
	}
}
