/*
 * One bookmark row: SetParameter records its index, field id and owning panel and sets its name
 * text. The bookmark button jumps the camera to that field through AppGlobal.fieldJumpID, and the
 * delete button hands the row back to the owning panel.
 */
using UnityEngine;
using System;

public class UIInfoMovePointListItemContainer : UIListItemContainer
{
	public UIButton m_DeleteButton;
	public SimpleSpriteSystemFontUV	m_SystemFontObject;

	[NonSerialized]
	public int m_FieldId;

	[NonSerialized]
	public int m_Index;

	UIInfoMovePoint	m_MovePointObject;

	public void SetParameter(UIInfoMovePoint obj, int index, int field_id, string name)
	{
		m_Index = index;

		m_FieldId = field_id;

		m_MovePointObject = obj;

		// Each row gets its own band of the shared text texture, font size plus 4 tall, e.g. font
		// size 20 at index 3 gives v = 72.
		m_SystemFontObject.m_UV = new Vector2(0, index * (m_SystemFontObject.m_FontSize + 4));

		m_SystemFontObject.m_Text = name;
	}

	public void PushBookmarkButton()
	{
		AppGlobal.fieldJumpID = m_FieldId;

		GameObject control = GameObject.Find("WorldControl");

		if (control != null)
		{
			WorldCameraControl camera = control.GetComponent<WorldCameraControl>();

			if (camera != null)
			{
				camera.JumpFields();
			}
		}
	}

	public void PushDeleteButton()
	{ 
		m_MovePointObject.DeleteBookmark(this);
	}
}
