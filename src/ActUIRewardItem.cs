/*
 * A single reward row. UpdateView stores the item id and a callback, clones a category icon under
 * the icon anchor, colours the name by present-box status, and disables the detail button for
 * quest items. Tapping the row passes the stored id and the shown name to the callback, which
 * opens the item-detail dialog in the results screen.
 */
using UnityEngine;

//----------------------------------------------------------
// ActUIRewardItem
//----------------------------------------------------------
#region ActUIRewardItem

/// <summary>
/// ActUIRewardItem
/// </summary>
[AddComponentMenu("Scripts/ActUI/RewardItem")]
public class ActUIRewardItem : MonoBehaviour
{
    #region Delegate
    //-----------------------------------------------------------
    /// <summary>
    /// DelegateOpenItemDetailDialog
    /// </summary>
    public delegate void DelegateOpenItemDetailDialog(int _num_item_id, string _string_name);
    #endregion Delegate

    #region Field
    //-----------------------------------------------------------
    /// <summary>
    /// PrefabItemIcon
    /// </summary>
    public ActUIItemCategoryIcon prefabItemCategoryIcon;

    /// <summary>
    /// NameLabel
    /// </summary>
    public SystemText_Active2Script textItemName;

    /// <summary>
    /// ThumnailButton
    /// </summary>
	public UIButton buttonItemDetail;

    /// <summary>
    /// アイコントップ
    /// </summary>
    public GameObject objectIconTop;

    /// <summary>
    /// DelegateOpenItemDetailDialog
    /// </summary>
    protected DelegateOpenItemDetailDialog delegateOpenItemDetailDialog;

    /// <summary>
    /// Item id kept for the tap handler.
    /// </summary>
    protected int numItemID;
    #endregion Field

    #region Method
    //-----------------------------------------------------------
    /// <summary>
    /// UpdateView
    /// </summary>
    public void UpdateView(int _num_item_id, string _string_name, int _num_size, bool _is_send_present_box, DelegateOpenItemDetailDialog _delegate_open_item_detail_dialog)
    {
        this.delegateOpenItemDetailDialog = _delegate_open_item_detail_dialog;
        this.numItemID = _num_item_id;

        // アイコン
        ActUIDefaultItem.GameDefItemCategory category = ActUIDefaultItem.GetItemCategoryID(_num_item_id);
        ActUIDefaultItem.GameDefItemRarity rarity = ActUIDefaultItem.GetItemRarityID(_num_item_id);
        GameObject clone;
        // Orb icons get -1 as the job id. Every other category looks up the item's job id.
        if (category != ActUIDefaultItem.GameDefItemCategory.Orb)
        {
            int num_actplay_job_id = ActUIDefaultItem.GetItemActplyJobID(_num_item_id);
            clone = this.prefabItemCategoryIcon.MakeCopyObject(category, num_actplay_job_id, rarity);
        }
        else
        {
            clone = this.prefabItemCategoryIcon.MakeCopyObject(category, -1, rarity);
        }
        // Parented under objectIconTop at zero local position, so the icon sits exactly on the
        // anchor.
        clone.transform.parent = this.objectIconTop.transform;
        clone.transform.localPosition = Vector3.zero;

        // 名前表示（sendPresentBoxUsed=1の時は赤表示）
        CommonMenuTextColor commonText = this.textItemName.GetComponent<CommonMenuTextColor>();
        // Red marks an item that was sent to the present box, and white is used otherwise.
        if (_is_send_present_box != false)
        {
            commonText.enumFontColor = CommonMenuTextColor.FONT_COLOR.RED;
        }
        else
        {
            commonText.enumFontColor = CommonMenuTextColor.FONT_COLOR.WHITE;
        }
        this.textItemName.Text = _string_name;

        // おまけ処理
        if (category == ActUIDefaultItem.GameDefItemCategory.Quest)
        {
            // クエスト品だったら
            // 詳細ボタンはタップ無効
            CommonMenuBase.ChangeValidButton(this.buttonItemDetail, false);
        }
    }
    #endregion Method

    #region Event
    //-----------------------------------------------------------
    /// <summary>
    /// タップ
    /// </summary>
    private void TapButton()
    {
        // Passes the text currently shown rather than a separately stored name. UpdateView must
        // have set the callback before any tap.
        this.delegateOpenItemDetailDialog(this.numItemID, this.textItemName.Text);
    }
    #endregion Event
}

#endregion ActUIRewardItem
