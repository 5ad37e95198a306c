/*
 * One price button inside a catalog entry. Init shows the item's term and price, or hides the
 * button when the item is null, and TapButton passes the stored item to the purchase callback.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ShopSpecialItemButtonScript : MonoBehaviour {
	public delegate void	PurchaseCallback(SIM_ShopSpecialSelect.SIM_Catalog.SIM_Item item );

	public UIButton m_Button;
	public SystemText_ActiveScript m_TermText;
	public SpriteText m_CostText;

	protected SIM_ShopSpecialSelect.SIM_Catalog.SIM_Item m_item;
	protected PurchaseCallback m_DlgtOnPurchase;

	/// <summary>
	/// True only when an item is loaded and priced below its base price; a hidden button with no
	/// item is never on sale.
	/// </summary>
	public bool IsSale() {
		if( m_item == null) return false;
		if( m_item.price < m_item.price_base ) return true;
		return false;
	}

	public void Init( SIM_ShopSpecialSelect.SIM_Catalog.SIM_Item item , PurchaseCallback dlgtOnPurchase)
	{
		if(item == null)
		{
			this.Hide();
			return;
		}
		m_item = item;
		m_DlgtOnPurchase = dlgtOnPurchase;//Callback渡し

		m_TermText.Text = item.str_term;
		if (item.price_base != item.price) {
			m_CostText.Text = string.Format ("{0}{1}{2}", item.price_base, MLTable.GetString (1254), item.price);
		} else {
			m_CostText.Text = item.price.ToString (); //金額
		}
	}

	public void Hide()
	{
		this.transform.localScale = Vector3.zero;
	}

	private void TapButton()
	{
		if(m_DlgtOnPurchase != null)
		{
			m_DlgtOnPurchase.Invoke(m_item);
		}
	}
}
