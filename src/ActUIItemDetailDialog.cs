/*
 * Dialog that shows one item's details in a scroll list. OpenDialog fills it from just the id and
 * name, opens it, disables the close button and starts the indicator. UpdateView with item data
 * refills the same detail object, then the parameterless UpdateView stops the indicator and
 * re-enables closing. The parameterless overload is called on its own when no detail data will
 * arrive.
 */
using UnityEngine;

//----------------------------------------------------------
// ActUIItemDetailDialog
//----------------------------------------------------------
#region ActUIItemDetailDialog

/// <summary>
/// ActUIItemDetailDialog
/// </summary>
[AddComponentMenu("Scripts/ActUI/ItemDetailDialog")]
public class ActUIItemDetailDialog : CommonDialog
{
    #region Field
    //-----------------------------------------------------------
    /// <summary>
    /// CloseButton
    /// </summary>
    public UIButton buttonClose;

    /// <summary>
    /// DetailPanel
    /// </summary>
    public UIScrollList scriptDetailScrollList;

    /// <summary>
    /// DetailPanelSlider
    /// </summary>
    public ArrowSliderScript scriptDetailListSlider;

    /// <summary>
    /// Clone
    /// </summary>
    public GameObject prefabEquipDetail;
    #endregion Field

    #region Method
    //-----------------------------------------------------------
    /// <summary>
    /// OpenDialog
    /// </summary>
    public void OpenDialog(int _num_item_id, string _string_name)
    {
        this.scriptDetailScrollList.ClearList(false);

        // The same detail object is activated and added to the list each time, not a clone of it.
        this.prefabEquipDetail.SetActive(true);
        ActUIDetailItem detailEquip = this.prefabEquipDetail.GetComponent<ActUIDetailItem>();
        detailEquip.UpdateView(_num_item_id, _string_name, true);
        this.scriptDetailScrollList.AddItem(this.prefabEquipDetail);
        this.scriptDetailListSlider.AdjustSlider();

        // 開く
        this.OpenDialog();

        // Block
        CommonMenuBase.ChangeValidButton(this.buttonClose, false);
        // The close button stays disabled and the indicator keeps running until UpdateView is
        // called, so the dialog cannot be closed while a request is pending.
        IndicatorView.Start();
    }

    /// <summary>
    /// OpenDialogInitialize
    /// </summary>
    public override void OpenDialogInitialize()
    {
    }

    /// <summary>
    /// CloseDialogFinalize
    /// </summary>
    public override void CloseDialogFinalize()
    {
    }

    /// <summary>
    /// UpdateView
    /// </summary>
    public void UpdateView()
    {
        IndicatorView.Stop();
        CommonMenuBase.ChangeValidButton(this.buttonClose, true);
    }

    /// <summary>
    /// UpdateView
    /// </summary>
    /// <param name="_item_data">アイテム詳細データ</param>
    public void UpdateView(SIM_ItemList _item_data)
    {
        // Cleared first so that the detail object appears only once after the refill.
        this.scriptDetailScrollList.ClearList(false);

        ActUIDetailItem detailEquip = this.prefabEquipDetail.GetComponent<ActUIDetailItem>();
        detailEquip.UpdateView(_item_data);
        this.scriptDetailScrollList.AddItem(this.prefabEquipDetail);
        this.scriptDetailListSlider.AdjustSlider();

        // Update
        UpdateView();
    }
    #endregion Method

    #region Event
    //-----------------------------------------------------------
    /// <summary>
    /// タップ閉じる
    /// </summary>
    private void TapClose()
    {
        // Reachable only while buttonClose is enabled, that is, after UpdateView has run.
        this.CloseDialog();
    }
	#endregion Event
}

#endregion ActUIItemDetailDialog
