/*
 * Base for set-list rows: shared name colours, the drag-drop callback and selection in the parent
 * scroll list. Subclasses override CallTap, DragdropIcon and UpdateButtonNameState, and SelectItem
 * calls UpdateButtonNameState on the row it selects.
 */
using UnityEngine;

//スキルリストとドラッグアンドドロップした時に専用ボタンで設定スキル賭をなげるスクリプト

[AddComponentMenu("")]
public abstract class StatusSkillItemSetListScript : MonoBehaviour
{
	public static Color32 s_SelectColor = new Color32( 255, 216, 0, 255 );//スキル選択中の色
	public static Color32 s_EnableColor = new Color32( 0, 255, 239, 255 );//スキルが有効の色
	public static Color32 s_NormalColor = new Color32( 200, 200, 200, 255 );//スキルが無効の色 
	public static Color32 s_DisableColor = new Color32( 127, 127, 127, 255 );//スキルがない色
	
	/// <summary>
	/// set_num is the slot number 1 to 6 from the drop test; item rows pass skill_type 2.
	/// </summary>
	public delegate void CallbackDragdrop( int set_num, int skill_type, int skill_id, int cnt );
	protected CallbackDragdrop m_DragdropCallback;
	
	//ドラッグアンドドロップで選択
	public virtual void DragdropIcon( int set_num )
	{
	}
	//決定ボタンタップで選択
	public virtual void CallTap()
	{
	}

	//ボタン選択
	protected void SelectItem()
	{
		// This only works when the row's parent is a UIListItemContainer; otherwise nothing is
		// selected.
		UIListItemContainer container = transform.parent.GetComponent< UIListItemContainer >();
		if( container != null )
		{
			UIScrollList list = container.GetScrollList();
			IUIListObject item = list.SelectedItem;
			if( item != null )
			{
				GameObject itemEntity = ActUIUtil.FindGameObject( ((IUIObject)item).gameObject, "Container");
				// Only a StatusSkillItemSetSkillListScript on the previously selected row is reset
				// to unselected here.
				StatusSkillItemSetSkillListScript script = itemEntity.GetComponent<StatusSkillItemSetSkillListScript>();
				if( script != null )
				{
					script.UpdateButtonNameState( false );
				}
			}

			// The new selection is set after the old row is reset, and then this row's name is
			// highlighted.
			list.SelectedItem = transform.parent.GetComponent< UIListItemContainer >();
			
			UpdateButtonNameState( true );
		}
	}

	//選択した時の色表示
	public virtual void UpdateButtonNameState( bool bActive )
	{
		
	}
}
