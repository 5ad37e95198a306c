/*
 * Shows one world entry in the recommend or inherit dialog; a tap selects that world and opens the
 * confirmation dialog.
 */
using UnityEngine;

[AddComponentMenu("Scripts/WorldSelect/RecommendListItem")]
public class WorldSelectRecommendListItem : MonoBehaviour
{
	public WorldSelectApplication applicationScript;

	public SystemText_Active2Script textName;

	public SpriteText textTitle;

	public UIButton buttonAll;

	protected int numWorldID;

	public void SetData(int _num_world_id, string _string_name, string _string_title)
	{
		numWorldID = _num_world_id;
		textName.Text = _string_name;
		if (textTitle != null)
		{
			textTitle.Text = _string_title;
		}
		// With no world, the button is disabled so TapAll cannot act on id 0.
		if (_num_world_id <= 0)
		{
			CommonMenuBase.ChangeValidButton(buttonAll, false);
		}
	}

	private void TapAll()
	{
		// Selecting first is required because TapDecide reads the current selection.
		applicationScript.SelectWorldList(numWorldID, true);
		applicationScript.TapDecide();
	}
}
