/*
 * Drives the shop pack carousel. OnSelect deselects the previous pack and takes the item nearest
 * the centre as the new selection. It then shows or hides the purchase-blocked window, forwards
 * the pack to the app script, and hides the left or right arrow at the list ends. The taps step
 * one item over half a second. The same file holds a trophy window that fills a scroll list from a
 * prefab and closes through the generic window's close hook, plus its item script and a starter
 * that fills the window at Start.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ShopPackScrollScript : MonoBehaviour 
{
	[SerializeField] public ShopPackAppScript			PackAppScript;			// PacckScrollが存在するApp
	[SerializeField] public ShopUIScrollList			PackScrollList;
	[SerializeField] public  UIButton					ScrollLeftButton;		// 左スクロールボタン
	[SerializeField] public  UIButton					ScrollRightButton;		// 右スクロールボタン
	// Drawable NG.
	[SerializeField] public GameObject 					DiableWindow;			// 購入できないことを表示するWindow
	[SerializeField] public SpriteText 					DiableMessage;			// 購入できないことの説明

	protected	ShopPackScript	CurrentSelect = null;							// 選択されているパック
	
	void OnSelect()
	{
		if (PackScrollList == null) return;
		
		// 選択状態を解除
		if (CurrentSelect) 
		{
			CurrentSelect.SetSelectState(false);
			CurrentSelect = null;
		}

		IUIListObject current = PackScrollList.GetNearestItem();
		if (current == null) return;

		// 新たな選択
		CurrentSelect = current.gameObject.GetComponent<ShopPackScript>();
		if (CurrentSelect) 
		{
			CurrentSelect.SetSelectState(true);
			// DiableWindow and DiableMessage must be assigned. Only pack level and status can
			// block here, not the balance.
			if (CurrentSelect.data.Drawable()) 
			{
				DiableWindow.SetActive(false);
			} 
			else 
			{	// 購入NG
				DiableWindow.SetActive(true);
				DiableMessage.Text = CurrentSelect.data.DiableMessage();
			}
			
			if (PackAppScript)	PackAppScript.OnSelectPack (CurrentSelect.data);
		}
		
		// Example: with three packs, index 0 hides the left arrow, index 2 hides the right, and
		// index 1 shows both; with a single pack both are hidden.
		if (current.Index <= 0) {		// リストの一番左
			ScrollLeftButton.gameObject.SetActive(false);
		}
		else {
			ScrollLeftButton.gameObject.SetActive(true);
		}
		if (current.Index >= (PackScrollList.Count - 1)) {	// リストの一番右
			ScrollRightButton.gameObject.SetActive(false);
		}
		else {
			ScrollRightButton.gameObject.SetActive(true);
		}
	}
	private void TapScrollLeft()
	{
		IUIListObject current = PackScrollList.GetNearestItem();
		if (current != null  &&  current.Index > 0) {
			// Reuses the list's snap easing, so a tapped scroll settles the same way as a dragged
			// snap.
			PackScrollList.ScrollToItem( current.Index-1, 0.5f, PackScrollList.snapEasing );
		}
	}
	private void TapScrollRight()
	{
		IUIListObject current = PackScrollList.GetNearestItem();
		if (current != null  &&  current.Index < (PackScrollList.Count-1)) {
			PackScrollList.ScrollToItem( current.Index+1, 0.5f, PackScrollList.snapEasing );
		}
	}
}

[AddComponentMenu("")]
public class ShopPackTrophyWindowScript : MonoBehaviour
{
	public		delegate	void	Callback();				
	public		Callback			DlgtOnClose;

// prefab
	public		GameObject			PrefabItem;

// オリジナル
	public		UIScrollList		ScrollList;

	// Use this for initialization
	void Awake () 
	{
		// Hook 
		ShopGenericWindowScript window = this.GetComponent<ShopGenericWindowScript>();
		// Routes the generic window's close to TapClose, so DlgtOnClose fires before this object
		// is destroyed.
		if (window)	window.DlgtOnClose = TapClose;
	}
	
	void Start () 
	{
	}
	
// このWinのcomponentは手で置かずにprefab生成で置くのでAwakeに入れたがダメっぽ
	public void SetInitData()
	{
		if (PrefabItem == null || ScrollList == null) return;
		
		// Adds 54 copies of the item prefab, all with the same fixed text, and stops early if
		// instantiation gives no GameObject.
		for(int i=0; i<54; i++) 
		{
			GameObject goItem = Instantiate(PrefabItem) as GameObject;
			if (goItem == null) return;
			
			ShopPackTrophyItemScript trophy = goItem.GetComponent<ShopPackTrophyItemScript>();
			if (trophy) {
				trophy.SetInitData("仮：魔獣を20種類集める");
			}
			
			ScrollList.AddItem(goItem);
		}
	}

	void TapClose()
	{
		if (DlgtOnClose != null)	DlgtOnClose();
		// DlgtOnClose runs first, while this window still exists.
		Destroy(this.gameObject);
	}
}

[AddComponentMenu("")]
public class ShopPackTrophyItemScript : MonoBehaviour
{
	[SerializeField] public SpriteText	m_Message;

	public void SetInitData(string message)
	{
		m_Message.Text = message;
	}
}

[AddComponentMenu("")]
public class ShopPackTrophyDevScript : MonoBehaviour 
{
	public ShopPackTrophyWindowScript	window = null;
	
	// Use this for initialization
	void Start ()
	{
		// Fills the window at Start, after Awake has already hooked the close callback.
		if (window) window.SetInitData();
	}
}
