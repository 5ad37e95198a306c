/*
 * Runs the in-app purchase setup step as a per-frame state machine, then loads the
 * "NotificationSetup" scene. If IAPObserver is already prepared, Start reads product info at once
 * and goes to CHECK; otherwise it starts initialization and goes to INIT. CHECK waits while
 * transactions are pending, MAIN loads the next scene, and DIALOG waits for the dialog to close
 * with OK. The purchase delegates show a result dialog and switch to DIALOG.
 */
using UnityEngine;

public class IAPSetup : MonoBehaviour {
	protected enum State {
		INIT,
		INIT2,
		CHECK,
		MAIN,
		WAIT,
		DIALOG,
	}
		
	protected bool		 m_canUseStore;
	protected bool		 m_productOK;
	protected int		 m_numProducts;
	protected IAP.ProductInfo[]	 m_pInfo;
	protected State		 m_state;
	protected bool		 m_purchased;
	protected float		 m_checkTime;
	
	private const int	 BTN_W = 150;
	private const int	 BTN_H = 80;
	private const int	 BTN_X_STEP = 20;
	private const int	 BTN_Y_STEP = 20;
	private int		 m_base_xx = BTN_X_STEP;
	private int		 m_base_yy = BTN_Y_STEP;
	private const int	 COL_NUM = 5;

	protected void successDelegate( IAP.TransactionInfo info, int cp ) {
		Debug.Log( "IAPSetup:purchase success:pid=" + info.productID + " tid=" + info.transactionID );
		m_purchased = false;
		
		setDialog( info.productID + "の購入に成功しました" );
	}
	
	protected void errorDelegate( IAP.TransactionInfo info, bool is_dialog, int error_code, string message ) {
		Debug.Log( "IAPSetup:purchase failed:pid=" + info.productID + " tid=" + info.transactionID );
		m_purchased = false;
		setDialog( info.productID + "の購入に失敗しました" );
	}
	
	protected void setDialog( string mes ) {
		ErrorDialog.Context	context;
		context.fatal      = false;
		context.text       = mes;
		context.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
		ErrorDialog.SetDialog( context );
		// Update stays in DIALOG until the dialog ends with OK.
		m_state = State.DIALOG;
	}
	
	protected void goNext() {
		SceneManager.LoadLevel ("NotificationSetup");
	}
	
	protected void initProducts() {	
		m_productOK = true; 
		int code = 0;
		IAPObserver.GetProductInfo( ref m_pInfo, ref code );
		// Product count comes from the array that GetProductInfo filled.
		m_numProducts = m_pInfo.Length;
	}

	private UnityEngine.Rect GetRect( int index ) {
		// Scales from a 960-pixel-wide layout, e.g. a 1920-wide screen gives 2.
		float	 scale = UnityEngine.Screen.width / 960.0f;
		
		// Index 7 gives row 1 and column 2, so x = (20 + 170 * 2) * scale = 360 * scale and y =
		// (20 + 100 * 1) * scale = 120 * scale.
		int	 row = index / COL_NUM;
		int	 col = index % COL_NUM;
		
		return new UnityEngine.Rect( ( m_base_xx + (BTN_W+BTN_X_STEP)*col ) * scale,
					     ( m_base_yy + (BTN_H+BTN_Y_STEP)*row ) * scale,
						BTN_W * scale,
						BTN_H * scale);
	}
		
	private void Awake()
	{
		m_canUseStore = IAP.CanMakePayments();
	}
	
	private void Start()
	{
		if ( IAPObserver.IsPrepared() ) {
			initProducts();
			m_state       = State.CHECK;
		} else {
			IAPObserver.StartInitialize();
			m_state       = State.INIT;
		}
	}

	private void Update()
	{
		switch( m_state ) {
		
		case State.INIT:
			m_state = State.MAIN;
			break;
		
		case State.INIT2:
			m_state = State.CHECK;
			break;
				  
		case State.CHECK:
			// With no pending transactions, the setup moves on at once.
			if ( IAP.GetTransactionNum() <= 0 ) {
				m_state = State.MAIN;
			} else {
				m_checkTime += Time.deltaTime;
				// After 5 seconds with transactions still pending, the timer restarts if the store
				// is still connecting; otherwise the wait is given up and the state moves to MAIN.
				if ( m_checkTime > 5.0f ) {
					if ( IAPObserver.IsConnecting() ) {
						m_checkTime = 0.0f;
					} else {
						m_state = State.MAIN;
					}
				}
			}
			break;
			
		case State.MAIN:
			goNext();
			break;
			
		
		case State.WAIT:
			break;
			
		case State.DIALOG:
			// Only an OK result leaves DIALOG.
			if ( ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK ) {
				m_state = State.MAIN;
			}
			break;
		}
	}
}
