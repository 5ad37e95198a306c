/*
 * Fills the purchase confirm window with the catalog name, the item price as text and the item's
 * term.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ShopSpecialConfirmWindowScript : MonoBehaviour {

	public SpriteText m_CatalogName;
	public SpriteText m_CP;
	public SpriteText m_Term;

	public void Init(SIM_ShopSpecialSelect.SIM_Catalog catalog, SIM_ShopSpecialSelect.SIM_Catalog.SIM_Item item )
	{
		m_CatalogName.Text	= catalog.name;
		m_CP.Text			= item.price.ToString();
		m_Term.Text			= item.str_term;
	}

}
