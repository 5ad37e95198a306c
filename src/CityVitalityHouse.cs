/*
 * Shows one workers-house facility's state and lets the player start its boost through a server
 * request. Start finds the CityFacility and SimUI objects, and MainSequence waits for the Facility
 * property before switching the city mode and drawing the text. Update counts down to m_TimerEnd
 * and redraws when it runs out. The start button opens a confirm window whose OK handler sends one
 * request, and the response callback stores resources, boost and touch time before closing the
 * panel. The back key and the close button share the same teardown.
 */
using UnityEngine;
using System.Collections;

public class CityVitalityHouse : MonoBehaviour
{
	public SystemFontRenderManager	m_SFRManagerObject;
	public SimpleSpriteSystemFontUV	m_TitleObject;
	public SimpleSpriteSystemFontUV	m_MainMessageObject;
	public SimpleSpriteSystemFontUV	m_SubMessageObject;
	public SpriteText				m_TimeCountObject;
	public UIButton					m_StartButtonObject;
	
	
	private CityFacility	m_CityFacility;
	private SimUI	m_SimUI;
	private CityFacility.Data	m_Facility;
	/// <summary>
	/// End time that Update counts down to; zero means no countdown is shown.
	/// </summary>
	private long			m_TimerEnd;
	/// <summary>
	/// True while a request is pending; it blocks repeat OK presses and closing until the callback
	/// clears it.
	/// </summary>
	private bool			m_NetAccess;
	
	public CityFacility.Data	Facility { set { m_Facility = value; } }
	
	private void	Awake()
	{
		// Opens a new back-key level for this panel; NormalFinish unregisters and pops it.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate( PushCloseButton );
	}
	
	// Use this for initialization
	private void	Start()
	{
		m_CityFacility =  FindObjectOfType( typeof( CityFacility ) ) as CityFacility;
		m_SimUI = FindObjectOfType( typeof( SimUI ) ) as SimUI;
		StartCoroutine( MainSequence() );
	}
	
	private IEnumerator	MainSequence()
	{
		// Facility is assigned from outside after creation; drawing earlier would dereference
		// null.
		while( m_Facility == null ) {
			yield return null;
		}
		
		City.SetExternalTransferMode();
		
		SetDisplayInformation();
	}
	
	
	private void	SetDisplayInformation()
	{
		m_SFRManagerObject.ClearStringList();
		m_SFRManagerObject.AddText( m_TitleObject );
		m_SFRManagerObject.AddText( m_MainMessageObject );
		
		long	timerEnd = 0;
		ushort	messageID;
		Color	color = AppDef.COLOR_WHITE;
		WorkersHouseBoost	boost = m_CityFacility.GetWorkersHouseBoost( m_Facility.m_UniqueId );
		// An active boost takes precedence over the cooldown; only when neither ends in the future
		// is message 1797 used and the start button enabled.
		if( boost != null && boost.end_tm > ServerWebAccessMain.CurrentTime ) {
			messageID = 1283;
			timerEnd = boost.end_tm;
			color = AppDef.COLOR_AQUA;
		} else if( m_Facility.m_TouchEnableTime > ServerWebAccessMain.CurrentTime ) {
			messageID = 1284;
			timerEnd = m_Facility.m_TouchEnableTime;
			color = AppDef.COLOR_AQUA;
		} else {
			messageID = 1797;
		}
		CityTileDataBase.Level	data =  AppGlobal.GetCityTileLevel( m_Facility.m_Id, m_Facility.m_Level );
		// b_val is seconds shown as whole minutes, e.g. 1800 gives 30 and 90 gives 1.
		m_SubMessageObject.m_Text = MLTable.GetString( messageID ).Replace( "[MINUTES_01]", ( data.b_val / 60 ).ToString() );
		m_SubMessageObject.GetComponent< SimpleSprite >().SetColor( color );
		m_SFRManagerObject.AddText( m_SubMessageObject );
		
		m_SFRManagerObject.RenderString();
		
		m_TimerEnd = timerEnd;
		m_TimeCountObject.Text = string.Empty;
		
		m_StartButtonObject.SetControlState( messageID == 1797 ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
	}
	
	private void	Update()
	{
		if( m_TimerEnd > 0 ) {
			long	seconds = ServerWebAccessMain.GetSecondsRemaining( m_TimerEnd );
			m_TimeCountObject.Text = ServerWebAccessMain.GetStringFromSecond( seconds );
			// Redrawing picks the next state; if nothing ends in the future, m_TimerEnd becomes 0
			// and the countdown stops.
			if( seconds <= 0 ) {
				SetDisplayInformation();
			}
		} else {
			m_TimeCountObject.Text = string.Empty;
		}
	}
	
	private void	OnDestroy()
	{
	}
	
	
	// Event receivers.
	void	PushStartButton()
	{
		m_SimUI.m_SimWindow.Open( " ", GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL, false );
		GenericWindow	w = m_SimUI.m_SimWindow.WindowObject;
		SimpleSpriteSystemFont	f = w.m_SystemFontSprite;
		f.InitializeTextSettings();
		f.BeginDraw();
		// Horizontal centre within the sprite; the label and duration sit 16 units either side of
		// it.
		float	fCenter = w.Size.x * 0.5f - w.m_SystemFontSpriteOffset.x;
		f.AddText( new Vector2( fCenter, 55f ), MLTable.GetString( 1282 ), AppDef.COLOR_RED, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE );
		f.AddText( new Vector2( fCenter, 100f ), MLTable.GetString( 268 ), AppDef.COLOR_WHITE, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE );
		f.AddText( new Vector2( fCenter - 16f, 145f ),  MLTable.GetString( 1798 ), AppDef.COLOR_AQUA, FontRenderTexture.EAlign.ALIGN_RIGHT_MIDDLE );
		CityTileDataBase.Level	data =  AppGlobal.GetCityTileLevel( m_Facility.m_Id, m_Facility.m_Level );
		f.AddText( new Vector2( fCenter + 16f, 145f ), ServerWebAccessMain.GetStringFromSecond( data.b_val ), AppDef.COLOR_AQUA, FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE );
		f.EndDraw();
		m_SimUI.m_SimWindow.SetOkButtonMethodToInvoke( this, "PushConfirmOkButton" );
		m_SimUI.m_SimWindow.SetCancelButtonMethodToInvoke( this, "PushCinfirmCancelButton" );
	}
	
	void	PushConfirmOkButton()
	{
		if( m_NetAccess ) {
			return;
		}
		
		SimIndicator.Start( true );
		m_NetAccess = true;
		ServerWebAccessMain.Wakeup();
		
		ServerWebRequest	req =
			SimCityWorkersHouse.callDelegate(
				true,
				WorkersHouse_dlgt,
				AppGlobal.fieldID,
				m_Facility.m_Position[0],
				m_Facility.m_Position[1],
				true
			);
		ServerWebAccessMain.Request( req );
	}
	
	CIResponse	WorkersHouse_dlgt( ServerWebRequest req )
	{
		// Return a response packet.
		SimCityWorkersHouse.Response	response = new SimCityWorkersHouse.Response();
		response.Parse( req.stReturn );
		
		m_SimUI.m_SimWindow.Close();
		m_NetAccess = false;
		// On a nonzero code the window closes and the flag clears, but this panel stays open.
		if( response.res_code == 0 ) {
			m_SimUI.SetResourceData( response.m_Data.resource );
			m_CityFacility.SetWorkersHouseBoost( response.m_Data.workers_house_boost );
			m_Facility.m_TouchEnableTime = response.m_Data.recover_tm;
			NormalFinish();
		}
		
		return response;
	}
	
	
	void	PushCinfirmCancelButton()
	{
		m_SimUI.m_SimWindow.Close();
	}
	
	void	PushCloseButton()
	{
		if( m_NetAccess ) {
			return;
		}
		
		NormalFinish();
	}
	private void	NormalFinish()
	{
		QuitManager.UnregisterBackDelegate( PushCloseButton );
		QuitManager.PopBackDelegate();
		City.SetNormalMode();
		Destroy( gameObject );
	}
	private void	ErrorFinish()
	{
		NormalFinish();
	}
	
	private enum STATE : int
	{
		NONE = 0,
		ACCEPTABLE = 1,
		EXECUTE = 2,
		RECOVERY = 3,
	}
}
