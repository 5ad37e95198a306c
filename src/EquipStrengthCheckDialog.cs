/*
 * Shows a confirmation before strengthening: material count, multiplier and material points, plus
 * warnings when strengthened or rare materials are included. OK calls the parent's
 * TapExecuteStrength and then closes, and the back key closes without executing.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Status/EquipStrength/CheckDialog")]
public class EquipStrengthCheckDialog : CommonDialog
{
	public StatusEquipStrengthApplicartionScript parentScript;

	public SpriteText textMaterialCount;
	public SpriteText textStrengthRate;
	public SpriteText textMaterialPoint;
	public GameObject objectWarningMaterialStrength;
	public GameObject objectWarningMaterialRare;

	public void OpenDialog(int _num_material_count,int _num_material_point,float _num_strength_rate,bool _is_contained_strength,bool _is_contained_rare)
	{
		textMaterialCount.Text = MLTable.GetString(2454) + " " + _num_material_count.ToString();

		textStrengthRate.Text = MLTable.GetString(864) + " ";
		textMaterialPoint.Text = MLTable.GetString(2455) + " " + _num_material_point.ToString();

		// A rate of 0 shows a fixed text. Otherwise the multiplier is rate+1, and the total is
		// truncated to an int. For example, rate 0.5 with 200 points shows ×1.5 and a total of
		// 300.
		if (_num_strength_rate == 0)
		{
			textStrengthRate.Text += MLTable.GetString(3330);
		}
		else
		{
			float rate = _num_strength_rate + 1;
			int total = (int)(_num_material_point*rate);
			textStrengthRate.Text += "×" + rate.ToString();
			textMaterialPoint.Text += "×" + rate.ToString() + MLTable.GetString(2466) + total.ToString();
		}

		objectWarningMaterialStrength.SetActive(_is_contained_strength);
		objectWarningMaterialRare.SetActive(_is_contained_rare);

		OpenDialog();
	}
	#region CommonDialog
	public override void OpenDialogInitialize()
	{	// back delete
		// The back key closes the dialog while it is open.
		QuitManager.RegisterBackDelegate(CloseDialog);
	}

	public override void CloseDialogFinalize()
	{	// back delete
		QuitManager.UnregisterBackDelegate(CloseDialog);
	}
	#endregion

	private void TapOK()
	{
		// The strengthening starts before the dialog closes.
		parentScript.TapExecuteStrength();

		CloseDialog();
	}
}
