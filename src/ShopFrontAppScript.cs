/*
 * Drives the shop's three top tabs and the subviews they show. The selected tab is hidden by
 * scaling it to zero, and the other two are moved to ButtonPos1 and ButtonPos2. Each tap handler
 * activates one of the pack, special and CP views on ShopAppScript, and m_PreviousButton stops a
 * repeat tap from redoing this. m_ReturnFromCPButton remembers the last pack or special tab, so
 * PushPreviousButton can go back from the CP view.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ShopFrontAppScript : MonoBehaviour
{
	public ShopApplicationScript ShopAppScript;
	public UIPanelTab PackTab;
	public UIPanelTab SpecialTab;
	public UIPanelTab PurchaseCPTab;
	public GameObject ButtonPos1;
	public GameObject ButtonPos2;
	/// <summary>
	/// Holds only PackTab or SpecialTab; the CP tab never sets it.
	/// </summary>
	protected UIPanelTab m_ReturnFromCPButton;
	protected UIPanelTab m_PreviousButton;
	private bool m_bStarted;

	/// <summary>
	/// False from Awake until Start has laid out the tabs.
	/// </summary>
	public bool Started
	{
		get
		{
			return this.m_bStarted;
		}
	}

	private void Awake()
	{
		this.m_bStarted = false;
	}

	private void Start()
	{
		this.m_bStarted = true;
		this.m_ReturnFromCPButton = this.PackTab;
		this.m_PreviousButton = this.PackTab;
		this.HideButton(this.PackTab);
		this.PlaceButton(this.ButtonPos1, this.SpecialTab);
		this.PlaceButton(this.ButtonPos2, this.PurchaseCPTab);
		// When the platform cannot make in-app payments, the CP tab stays visible but disabled.
		if (!IAP.CanMakePayments())
		{
			this.PurchaseCPTab.controlIsEnabled = false;
		}
	}

	/// <summary>
	/// Sets the tab values and layout only; it calls Activate on none of the subviews.
	/// </summary>
	public void SetInitPack()
	{
		this.PackTab.Value = true;
		this.SpecialTab.Value = false;
		this.PurchaseCPTab.Value = false;
		this.m_ReturnFromCPButton = this.PackTab;
		this.m_PreviousButton = this.PackTab;
		this.HideButton(this.PackTab);
		this.PlaceButton(this.ButtonPos1, this.SpecialTab);
		this.PlaceButton(this.ButtonPos2, this.PurchaseCPTab);
	}

	public void SetInitSpecial()
	{
		this.PackTab.Value = false;
		this.SpecialTab.Value = true;
		this.PurchaseCPTab.Value = false;
		this.m_ReturnFromCPButton = this.SpecialTab;
		this.m_PreviousButton = this.SpecialTab;
		this.PlaceButton(this.ButtonPos1, this.PackTab);
		this.HideButton(this.SpecialTab);
		this.PlaceButton(this.ButtonPos2, this.PurchaseCPTab);
	}

	private void HideButton(UIPanelTab button)
	{
		button.transform.localScale = Vector3.zero;
	}

	private void PlaceButton(GameObject pos, UIPanelTab button)
	{
		button.transform.localPosition = pos.transform.localPosition;
		button.transform.localScale = Vector3.one;
	}

	private void TapPackTab()
	{
		// Recorded before the early return, so a pack tap sets the return target even when the
		// pack view is already open.
		this.m_ReturnFromCPButton = this.PackTab;
		if (this.m_PreviousButton == this.PackTab)
		{
			return;
		}
		this.m_PreviousButton = this.PackTab;
		this.ShopAppScript.m_PackScript.Activate(true);
		this.ShopAppScript.m_SpecialScript.Activate(false);
		this.ShopAppScript.m_PurchaseCPScript.Activate(false);
		this.HideButton(this.PackTab);
		this.PlaceButton(this.ButtonPos1, this.SpecialTab);
		this.PlaceButton(this.ButtonPos2, this.PurchaseCPTab);
	}

	private void TapSpecialTab()
	{
		this.m_ReturnFromCPButton = this.SpecialTab;
		if (this.m_PreviousButton == this.SpecialTab)
		{
			return;
		}
		this.m_PreviousButton = this.SpecialTab;
		this.ShopAppScript.m_PackScript.Activate(false);
		this.ShopAppScript.m_SpecialScript.Activate(true);
		this.ShopAppScript.m_PurchaseCPScript.Activate(false);
		this.PlaceButton(this.ButtonPos1, this.PackTab);
		this.HideButton(this.SpecialTab);
		this.PlaceButton(this.ButtonPos2, this.PurchaseCPTab);
	}

	private void TapPurchaseCPTab()
	{
		if (this.m_PreviousButton == this.PurchaseCPTab)
		{
			return;
		}
		this.m_PreviousButton = this.PurchaseCPTab;
		this.ShopAppScript.m_PackScript.Activate(false);
		this.ShopAppScript.m_SpecialScript.Activate(false);
		this.ShopAppScript.m_PurchaseCPScript.Activate(true);
		this.PlaceButton(this.ButtonPos1, this.PackTab);
		this.PlaceButton(this.ButtonPos2, this.SpecialTab);
		this.HideButton(this.PurchaseCPTab);
	}

	/// <summary>
	/// Marks the remembered tab selected and runs its tap handler, which switches the views back
	/// from CP.
	/// </summary>
	public void PushPreviousButton()
	{
		this.m_ReturnFromCPButton.Value = true;
		if (this.m_ReturnFromCPButton == this.PackTab)
		{
			this.TapPackTab();
		}
		else if (this.m_ReturnFromCPButton == this.SpecialTab)
		{
			this.TapSpecialTab();
		}
	}
}
