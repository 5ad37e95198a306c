/*
 * Wraps a monster card window that the box gacha window opens when a card is tapped. SetInitData
 * replaces any open card window with a fresh one. With a page manager, TapBefore and TapNext move
 * its cursor and swap the shown monster in place; without one, the arrow buttons are hidden.
 * Closing, whether through the inner window's Action callback or TapClose, calls DlgtOnClose and
 * then destroys this whole object.
 */
using UnityEngine;

public class ShopPackBoxGachaCardWindowScript : MonoBehaviour
{
	public GameObject m_PrefabMonsterWindow;

	public UIButton m_BtnBefore;
	public UIButton m_BtnNext;

	protected GameObject m_WindowInstance;
	protected CPackBoxGachaPageManager m_PageManager = null;

	void Start() {

	}

	public delegate void Callback();
	public Callback DlgtOnClose;
	public void Action()
	{
		// Cleared first so that ClearMonster in Finish skips destroying the inner window that
		// invoked this callback.
		m_WindowInstance = null;
		TapClose();
	}

	public void SetInitData( SIM_Monster mns )
	{
		ClearMonster();

		if ( m_PageManager == null ) {
			m_BtnBefore.gameObject.SetActive( false );
			m_BtnNext.gameObject.SetActive( false );
		}

		m_WindowInstance = Instantiate( m_PrefabMonsterWindow ) as GameObject;
		m_WindowInstance.transform.parent = gameObject.transform;

		Vector3 position = m_WindowInstance.transform.position;
		position.z = 0;
		m_WindowInstance.transform.localPosition = position;

		MonsterCardWindowScript win = m_WindowInstance.GetComponent<MonsterCardWindowScript>();
		win.OpenWindow( mns, Action );
	}
	/// <summary>
	/// Stores the page manager before calling the other overload, so its null check leaves the
	/// arrow buttons shown.
	/// </summary>
	public void SetInitData( SIM_Monster mns, CPackBoxGachaPageManager PageManager ) {
		m_PageManager = PageManager;
		SetInitData( mns );
	}

	// BOXチケットでカードが変更になった場合の対応(シャクレをスクロールウィンドウのタップから呼び出した場合のみ / それ以外の場合はComponent破棄から生成されるので自動対応)
	public void ChangeData( SIM_Monster mns )
	{
		if ( m_WindowInstance ) {
			MonsterCardWindowScript win = m_WindowInstance.GetComponent<MonsterCardWindowScript>();
			win.ChangeMonster( mns );
		}
	}

	private void ClearMonster()
	{
		if ( m_WindowInstance ) {
			Destroy( m_WindowInstance );
			m_WindowInstance = null;
		}
	}

	private void Finish()
	{
		ClearMonster();
		Destroy( this.gameObject );
		AppGlobal.UnloadUnusedAssets();
	}

	private void TapClose()
	{
		if ( DlgtOnClose != null ) {
			DlgtOnClose();
		}

		Finish();
	}

	private void TapBefore()
	{
		if ( m_PageManager == null ) {
			return;
		}

		m_PageManager.Before();
		ChangeData( m_PageManager.GetCurrentMonster().monster );
	}

	private void TapNext()
	{
		if ( m_PageManager == null ) {
			return;
		}

		m_PageManager.Next();
		ChangeData( m_PageManager.GetCurrentMonster().monster );
	}
}
