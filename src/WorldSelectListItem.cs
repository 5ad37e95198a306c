/*
 * Shows one world in the world selection list and stores its WorldInfo for the application to read
 * back by list position. SetData sets the icons and a name with a status suffix, ChangeSelect
 * recolours the name, and TapAll reports a tap back to the application.
 */
using UnityEngine;

[AddComponentMenu("Scripts/WorldSelect/ListItem")]
public class WorldSelectListItem : MonoBehaviour
{
	public WorldSelectApplication applicationScript;

	public SystemText_Active2Script textName;

	public CommonMenuTextColor textNameColor;

	public GameObject objectRegistIcon;

	public GameObject objectRecommendIcon;

	public GameObject objectInheritWorldIcon;

	protected WorldSelectApplication.WorldInfo infoWorld;

	private void OnDestroy()
	{
		infoWorld = null;
	}

	public void SetData(WorldSelectApplication.WorldInfo _info_world)
	{
		infoWorld = _info_world;
		CommonMenuBase.SetActiveScale(objectRegistIcon, infoWorld.isRegist);
		// The recommend icon is hidden for inherit worlds, so at most one of these two icons
		// shows.
		CommonMenuBase.SetActiveScale(objectRecommendIcon, infoWorld.isRecommend && !infoWorld.isInherit);
		CommonMenuBase.SetActiveScale(objectInheritWorldIcon, infoWorld.isInherit);
		textName.Text = infoWorld.stringName + " (";
		// Full takes priority over new; only a world that is neither gets the third status text.
		if (infoWorld.isFull)
		{
			textName.Text += MLTable.GetString(1741);
		}
		else if (infoWorld.isNew)
		{
			textName.Text += MLTable.GetString(1743);
		}
		else
		{
			textName.Text += MLTable.GetString(1742);
		}
		textName.Text += ")";
	}

	public void ChangeSelect(bool _is_select)
	{
		if (_is_select)
		{
			textNameColor.enumFontColor = CommonMenuTextColor.FONT_COLOR.BLUE;
		}
		else
		{
			textNameColor.enumFontColor = CommonMenuTextColor.FONT_COLOR.WHITE;
		}
		// The colour change is applied to the text only when this call runs.
		textNameColor.HackTextColor();
	}

	public WorldSelectApplication.WorldInfo GetWorldInfo()
	{
		return infoWorld;
	}

	private void TapAll()
	{
		// Taps before SetData are ignored. A tap selects the world without scrolling the list.
		if (infoWorld != null)
		{
			applicationScript.SelectWorldList(infoWorld.numID, false);
		}
	}
}
