/*
 * Window listing officers under a message. Init binds the back key to PushOkButton, shows the
 * message with each <BR> turned into a line break, and adds one item row per officer to the scroll
 * list; PushOkButton unbinds the key in reverse order and destroys the window.
 */
using UnityEngine;

public class OfficerFinishWindowScript : MonoBehaviour
{
	public SimpleSpriteSystemFont m_Text = null;

	public GameObject PrefabItem;   //生成アイテム
	public UIScrollList ScrollList;   //スロールリスト
	public SystemText_ActiveManagerScript m_RenderTexture = null;

	//=========================================================================
	/*!
		\brief		初期
		\details	
		\param		officer_msg	文章データ
		\return		なし
	*/
	//=========================================================================
	public void Init(SIM_OfficerMessage officer_msg)
	{
		//戻るキー設定
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(PushOkButton);

		string text = officer_msg.msg;
		text = text.Replace("<BR>","\n");

		m_Text.m_Text = text;
		m_Text.SetText();

		for(int i=0 ; i<officer_msg.officer.Length ; ++i)
		{
			//再生成
			GameObject		item	= Instantiate(PrefabItem) as GameObject;
			// A failed instantiation stops the loop; rows already added stay in the list.
			if(item == null)
			{
				return;
			}
			OfficerFinishWindowItemScript	item_scr	= item.GetComponent<OfficerFinishWindowItemScript>();
			if ( item_scr ){
				// The row's text is given the shared render manager before its name is set.
				item_scr.m_OfficerName.Manager = m_RenderTexture;
				item_scr.SetInitData(officer_msg.officer[i]);
			}
			// The row is added even when it lacks the item script.
			ScrollList.AddItem(item);
		}
	}
	//=========================================================================
	/*!
		\brief		ウィンドウを破棄する
		\details	
		\param		なし
		\return		なし
	*/
	//=========================================================================
	void PushOkButton () 
	{
		//管理から破棄
		QuitManager.UnregisterBackDelegate(PushOkButton);
		QuitManager.PopBackDelegate();

		Destroy(this.gameObject);
	}

}
