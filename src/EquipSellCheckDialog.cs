/*
 * Asks for confirmation before selling materials. The first OpenDialog overload fills the count
 * and point texts, toggles the two warning objects and opens the dialog. While the dialog is open,
 * the back input closes it. TapOK runs the parent's TapExecuteSell before closing.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Status/Warehouse/SellCheckDialog")]
public class EquipSellCheckDialog : CommonDialog
{
	public StatusWareApplicationScript parentScript;
	public SpriteText textMaterialCount;
	public SpriteText textGetPoint;
	public GameObject objectWarningMaterialStrength;
	public GameObject objectWarningMaterialRare;
	
	// 強化補正有りのレア素材で処分を確認するダイアログを表示
	public void OpenDialog( int _num_material_count, int _num_get_point, bool _is_contained_strength, bool _is_contained_rare )
	{
		// The placeholder in each localized string is replaced with the number.
		textMaterialCount.Text = MLTable.GetString(2750).Replace( "｛数値｝", _num_material_count.ToString() );	// 素材数表示
		textGetPoint.Text = MLTable.GetString(2751).Replace( "｛数値｝", _num_get_point.ToString() );				// 売却ポイント表示
		objectWarningMaterialStrength.SetActive( _is_contained_strength );	// 警告：強化補正アイテムが含まれてる
		objectWarningMaterialRare.SetActive( _is_contained_rare );			// 警告：レア強化アイテムが含まれてる
		OpenDialog();
	}
	
	public override void OpenDialogInitialize()
	{
		QuitManager.RegisterBackDelegate(CloseDialog);
	}
	public override void CloseDialogFinalize()
	{
		QuitManager.UnregisterBackDelegate(CloseDialog);
	}
	
	// 売却を実行してダイアログを閉じる
	private void TapOK()
	{
		parentScript.TapExecuteSell();
		CloseDialog();
	}
}
