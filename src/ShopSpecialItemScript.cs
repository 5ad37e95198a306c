/*
 * One catalog entry in the special-shop list. Init shows the name, picks an icon frame by catalog
 * ID, sets up one button per item, hides the spare buttons, shows the sale badge if any button is
 * on sale and sets the remaining-time text. Update then refreshes that text over time. Button taps
 * arrive at OnPurchase, which adds this entry's catalog before calling the owner's callback.
 */
using UnityEngine;
using System;

[AddComponentMenu("")]
public class ShopSpecialItemScript : MonoBehaviour {
	public delegate void PurchaseCallback(SIM_ShopSpecialSelect.SIM_Catalog catalog, SIM_ShopSpecialSelect.SIM_Catalog.SIM_Item item );

	public SystemText_ActiveScript m_NameText;
	public PackedSprite	m_ImageIcon;
	public PackedSprite m_SaleImage;
	public PackedSprite m_InfoBg;
	public SystemText_ActiveScript m_InfoText;
	public ShopSpecialItemButtonScript[] m_Buttons;

	/// <summary>
	/// An ID's index in this array is the icon frame shown for it; IDs not listed use frame 0.
	/// </summary>
	public static int[] CatalogIDIcons =
	{
	   1041500,
	   1001500,
	   1011500,
	   1021500,
	   2005600,
	   2005100,
	   2005200,
	   2005300,
	   2005400,
	   2005500,
	   2010000,
	   3003000,
	   3001000,
	   3002000,
	   3010000,
	   3010100,
	   5001000,
	   16003000,
	   17000000,
	   18000000,
	   18001000,
	};

	protected PurchaseCallback	m_dlgtOnPurchase;

	public SIM_ShopSpecialSelect.SIM_Catalog m_Catalog;

	protected long m_RemainingTM;

	public void Init(SIM_ShopSpecialSelect.SIM_Catalog catalog,  PurchaseCallback dlgtOnPurchase)
	{
		if( catalog == null) return;
		
		m_dlgtOnPurchase = dlgtOnPurchase;

		m_Catalog	= catalog;
		m_NameText.Text = m_Catalog.name;

		int catalog_id_index = 0;
		for( ; catalog_id_index < CatalogIDIcons.Length; catalog_id_index ++ ) {
			if( CatalogIDIcons[catalog_id_index] == m_Catalog.catalog_id ) {
				break;
			}
		}
		if ( catalog_id_index == CatalogIDIcons.Length ){
			catalog_id_index = 0;
		}
		m_ImageIcon.PlayAnim( 0/*anim*/, catalog_id_index/*frame*/ );
		m_ImageIcon.PauseAnim();

		bool	bSale = false;
		// Example: with 3 buttons and 2 items, buttons 0 and 1 are set up and the second loop
		// hides button 2; items beyond the button count are not shown.
		int num = Math.Min(m_Buttons.Length, m_Catalog.items.Length);
		int i;
		for(i=0; i<num; i++)
		{
			m_Buttons[i].Init(m_Catalog.items[i],new ShopSpecialItemButtonScript.PurchaseCallback(this.OnPurchase));
			if ( m_Buttons[i].IsSale() ) {
				bSale	= true;
			}
		}
		for(; i<m_Buttons.Length; i++)
		{
			m_Buttons[i].Hide();
		}

		if( bSale) {
			m_SaleImage.transform.localScale = Vector3.one;
		} else {
			m_SaleImage.transform.localScale = Vector3.zero;
		}

		// 時間の初期化
		InitTerm();
	}

	/// <summary>
	/// A non-empty remain_msg is shown as given and disables the countdown. Otherwise a positive tm
	/// starts one, and with neither the info background is hidden.
	/// </summary>
	private void InitTerm() {
		if( m_Catalog.remain_msg.Length > 0 ) {
			m_InfoText.Text = m_Catalog.remain_msg;
			m_RemainingTM	= 0;
		} else if( m_Catalog.tm > 0 ) {
			m_RemainingTM = ServerWebAccessMain.GetSecondsRemaining( m_Catalog.tm );
			m_InfoText.Text = " ～ " + ServerWebAccessMain.GetStringFromSecondToDay( m_RemainingTM );
		} else {
			m_InfoBg.transform.localScale = Vector3.zero;
			m_RemainingTM	= 0; // ノーチェック
		}
	}

	/// <summary>
	/// Recomputes the seconds left every frame but rewrites the text only when the value changes.
	/// At zero the background is hidden, and because m_RemainingTM is no longer positive, checking
	/// stops.
	/// </summary>
	void Update() {
		if( m_Catalog != null &&
			m_RemainingTM > 0 ) {
			long remaining = ServerWebAccessMain.GetSecondsRemaining( m_Catalog.tm );
			if( remaining != m_RemainingTM ) {
				m_RemainingTM = remaining;
				if( m_RemainingTM <= 0 ) {
					m_InfoBg.transform.localScale = Vector3.zero;
				} else {
					m_InfoText.Text = " ～ " + ServerWebAccessMain.GetStringFromSecondToDay( m_RemainingTM );
				}
			}
		}
	}

	private void OnPurchase(SIM_ShopSpecialSelect.SIM_Catalog.SIM_Item item)
	{
		if(m_dlgtOnPurchase != null)
		{
			m_dlgtOnPurchase.Invoke(m_Catalog, item);
		}
	}
}
