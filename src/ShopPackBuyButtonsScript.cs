/*
 * Shows the buy buttons of the shop pack view. SetPack picks the box panel, or else the one-, two-
 * or three-button panel by how many g types the pack sets, then brings that panel in and fills
 * each button. Button taps go through OnButtonTap to PackAppScript, and SetGachaResponse hands a
 * draw result to the button whose gacha type matches. During the tutorial's draw step, an arrow is
 * placed over the first button of the tutorial pack and hidden once a button is tapped.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ShopPackBuyButtonsScript : MonoBehaviour
{
	public ShopPackAppScript PackAppScript = null;
	public UIPanelManager PanelManager;
	public ShopPackBuyButtonPanelScript OneButton;
	public ShopPackBuyButtonPanelScript TwoButtons;
	public ShopPackBuyButtonPanelScript ThreeButtons;
	public ShopPackBuyButtonPanelScript BoxButton;
	protected ShopPackData CurrentPack;
	protected ShopPackBuyButtonPanelScript CurrentButtons;
	protected GameObject m_TutorialArrow;

	//--- チュートリアル用 --- start ---
	public void ShowTutorialArrow()
	{
		if ( !PackAppScript.IsTutorial() ) {
			return;
		}
		if ( PackAppScript.TutorialStep != ShopPackAppScript.TUTORIAL_STEP.PUSH_DRAW_BUTTON ) {
			return;
		}
		if ( CurrentPack == null || !CurrentPack.TutorialPack(0) ) {	// 今の所は1つ目のパックが該当
			return;
		}
		if ( m_TutorialArrow != null ) {
			m_TutorialArrow.SetActive( true );
		}
	}
	private void HideTutorialArrow()
	{
		if ( m_TutorialArrow != null ) {
			m_TutorialArrow.SetActive( false );
		}
	}
	private void ShowTutorialArrow( GameObject button )
	{
		// 指定したボタンに矢印アイコンを表示する
		if ( m_TutorialArrow == null ) {
			// The arrow is created once, attached to the scene root, and then reused and moved.
			m_TutorialArrow = Instantiate( ResourceManager.Load("SIM/UI/TutorialArrow") ) as GameObject;
			SceneManager.AppendSceneRoot( m_TutorialArrow );
		}
		Vector3 pos = button.transform.position;
		pos.y += 32.0f;	// とりあえず直値
		pos.z--;
		m_TutorialArrow.transform.position = pos;
		m_TutorialArrow.SetActive( true );
	}
	// --- チュートリアル用 --- end  ---

	// 共通処理
	private void ActivateCurrentButton( ShopPackData pack )
	{
		PanelManager.BringInImmediate( CurrentButtons.GetComponent<UIPanel>() );

		for ( int loop = 0; loop < CurrentButtons.Buttons.Length; loop++ ) {
			CurrentButtons.Buttons[loop].SetButtonInfo( pack, loop );
		}

		//--- チュートリアル用 --- start ---
		HideTutorialArrow();
		// The arrow is hidden first, so a panel for a non-tutorial pack never keeps one.
		if ( PackAppScript.IsTutorial() && PackAppScript.TutorialStep == ShopPackAppScript.TUTORIAL_STEP.PUSH_DRAW_BUTTON ) {
			if ( pack.TutorialPack(0) ) {
				ShowTutorialArrow( CurrentButtons.Buttons[0].gameObject );
			}
		}
		// --- チュートリアル用 --- end  ---
	}

	private void ActivateBoxButton( ShopPackData pack )
	{
		CurrentButtons = BoxButton;
		ActivateCurrentButton( pack );
	}
	private void ActivateOneButton( ShopPackData pack )
	{
		CurrentButtons = OneButton;
		ActivateCurrentButton( pack );
	}

	private void ActivateTwoButton( ShopPackData pack )
	{
		CurrentButtons = TwoButtons;
		ActivateCurrentButton( pack );
	}

	private void ActivateThreeButton( ShopPackData pack )
	{
		CurrentButtons = ThreeButtons;
		ActivateCurrentButton( pack );
	}

	public void SetPack( ShopPackData pack )
	{
		CurrentPack = pack;

		// 表向きのパックグループを返す
		if ( pack.pack.is_box != 0 ) {
			ActivateBoxButton( pack );
			return;
		}

		int cardNum = 0;
		if ( pack.pack.g1_type != 0 ) {
			cardNum++;
		}
		if ( pack.pack.g2_type != 0 ) {
			cardNum++;
		}
		if ( pack.pack.g3_type != 0 ) {
			cardNum++;
		}
		// A count of 0 leaves CurrentButtons unchanged, so the previous panel stays.
		switch ( cardNum ) {
		case 1 :
			ActivateOneButton( pack );
			break;
		case 2 :
			ActivateTwoButton( pack );
			break;
		case 3 :
			ActivateThreeButton( pack );
			break;
		}
	}

	private void OnButtonTap( ShopPackData pack, int index )
	{
		HideTutorialArrow();
		//--- チュートリアル用 --- start ---
		if ( PackAppScript.TutorialStep == ShopPackAppScript.TUTORIAL_STEP.PUSH_DRAW_BUTTON ) {
			if ( pack.TutorialPack( index ) ) {
				PackAppScript.TutorialStep = ShopPackAppScript.TUTORIAL_STEP.PUSH_CONFIRM_OK;
			}
		}
		// --- チュートリアル用 --- end  ---
	}

	private void TapBuy1()
	{
		OnButtonTap( CurrentPack, 0 );
		if ( PackAppScript != null ) {
			PackAppScript.OnTapped( CurrentPack, 0 );
		}
	}

	private void TapBuy2()
	{
		OnButtonTap( CurrentPack, 1 );
		if ( PackAppScript != null ) {
			PackAppScript.OnTapped( CurrentPack, 1 );
		}
	}

	private void TapBuy3()
	{
		OnButtonTap( CurrentPack, 2 );
		if ( PackAppScript != null ) {
			PackAppScript.OnTapped( CurrentPack, 2 );
		}
	}

	/// <summary>
	/// Box taps skip OnButtonTap, so they neither hide the arrow nor move the tutorial on.
	/// </summary>
	private void TapBox()
	{
		if ( PackAppScript != null ) {
			PackAppScript.OnTappedBox( CurrentPack );
		}
	}

	public void SetGachaResponse( int ConfirmType, SIM_ShopPackGachaExec data )
	{
		if ( CurrentButtons == null ) {
			return;
		}

		// Only the first matching button receives the response, and nothing happens before SetPack
		// has chosen a panel.
		for ( int loop = 0; loop < CurrentButtons.Buttons.Length; loop++ ) {
			if ( CurrentButtons.Buttons[loop].GetGachaType() == ConfirmType ) {
				CurrentButtons.Buttons[loop].SetGachaResponse( data );
				break;
			}
		}
	}
}
