/*
 * Shows the town's feed entries in pages of ten, lets the player tick entries on each page, and
 * then sends the ticked and unticked ids to the server. Start runs the whole flow as a coroutine.
 * It builds a page with MakePageList, waits until PushSend sorts that page's ids into m_SendList
 * or m_DeleteList and sets m_NextFlag, and repeats until every entry has been shown. It then sends
 * both lists through SimSendFeed and waits for SendFeed_dlgt to clear m_NetAccess. If there was no
 * error it shows a thank-you window, then destroys itself. The back key, registered in Awake and
 * removed in OnDestroy, destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Feed : MonoBehaviour
{
	private const int ONE_PAGE_LIST_NUMBER = 10;
	private const string LISTITEM_PREFAB_NAME = "SIM/City/Prefabs/FeedListItem";
	
	[SerializeField]
	public GameObject m_WindowCarrier;			//!< ウインドウ親※位置調整のみ
	[SerializeField]
	public GenericWindow m_Window;				//!< ウォール本体
	[SerializeField]
	public SystemFontRenderManager m_SystemFontRenderManager;	//!< システムフォント管理
	[SerializeField]
	public UIScrollList m_ScrollList;			//!< リストデータ
	[SerializeField]
	public ArrowSliderScript m_ArrowSlider;		//!< リスト送りデータ
	[SerializeField]
	public SpriteText m_Page;							//!< ページ数データ
	
	/// <summary>
	/// Ids of ticked entries to send, collected over all pages.
	/// </summary>
	private List<long>			m_SendList;
	/// <summary>
	/// Ids of unticked entries, collected the same way.
	/// </summary>
	private List<long>			m_DeleteList;
	private long			m_ConfirmId;
	/// <summary>
	/// True while the send request is pending; SendFeed_dlgt clears it.
	/// </summary>
	private	bool			m_NetAccess;
	private	bool			m_NetAccessError;

	/// <summary>
	/// Set by PushSend to move the page loop in Start to the next page.
	/// </summary>
	private					bool	m_NextFlag;
	
	void Awake()
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate( OnBack );
	}
	
	void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate( OnBack );
		QuitManager.PopBackDelegate();
	}
	
	void OnBack()
	{
		Destroy( gameObject );
	}
	
	// Use this for initialization
	IEnumerator Start()
	{
		City city = FindObjectOfType(typeof(City)) as City;
		// With no City or an empty feed, the coroutine ends here without destroying this object.
		if(city == null || (city.TownData.feed.Length == 0))
		{
			yield break;
		}
		
		m_SendList = new List<long>();
		m_DeleteList = new List<long>();
		
		yield return null;

		SimpleSpriteSystemFont font = m_Window.m_SystemFontSprite;
		font.InitializeTextSettings();
		font.BeginDraw();
		font.ChangeText(MLTable.GetString((ushort)TextData.Poll.TITLE_FEED));
		font.EndDraw();
		
		int pageNum = 0;
		// Page count is rounded up, e.g. 23 entries give 2 full pages plus a remainder, so 3
		// pages.
		int itemNum = city.TownData.feed.Length / ONE_PAGE_LIST_NUMBER;
		if((city.TownData.feed.Length % ONE_PAGE_LIST_NUMBER) > 0)
		{
			++ itemNum;
		}
		if( itemNum < 2 )
		{
			// With a single page the page counter is hidden by scaling it to zero.
			m_Page.gameObject.transform.localScale = Vector3.zero;
		}
		
		int start_count = 0;
		while(true)
		{
			m_NextFlag = false;
			m_WindowCarrier.transform.localScale = Vector3.one;
			yield return null;
			
			// Returns the index of the next entry not yet shown, e.g. 23 entries go 0, 10, 20, 23.
			start_count = MakePageList( city.TownData.feed, start_count );
			++ pageNum;
			m_Page.Text = pageNum.ToString() + "/" + itemNum.ToString();
			
			while( !m_NextFlag )
			{
				yield return null;
			}
			
			// Checked only after the player advances, so the last page also needs PushSend before
			// sending.
			if( start_count >= city.TownData.feed.Length )
			{
				break;
			}
			// Hides the window and empties the list, then pauses 0.3 seconds before the next page
			// is built.
			m_WindowCarrier.transform.localScale = Vector3.zero;
			m_ScrollList.ClearList( true );
			yield return new WaitForSeconds( 0.3f );
		}
		
		IndicatorView.Start();
		
		m_NetAccess = true;
		ServerWebAccessMain.Wakeup();
		ServerWebRequest request = SimSendFeed.callDelegate( true, SendFeed_dlgt, m_SendList.ToArray(), m_DeleteList.ToArray() );
		ServerWebAccessMain.Request( request );
		while(m_NetAccess)
		{
			yield return null;
		}
		
		IndicatorView.Stop();
		// m_NetAccessError is set by SendFeed_dlgt when the result code is not zero; on error the
		// window is skipped and the object is destroyed.
		if( !m_NetAccessError )
		{
			city.FrameUI.m_SimWindow.Open( MLTable.GetString( (ushort)TextData.Global.COMPLETE_THANKS ), GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK, false );
			city.FrameUI.m_SimWindow.SetOkButtonMethodToInvoke( null, String.Empty );
			city.FrameUI.m_SimWindow.SetCancelButtonMethodToInvoke( null, String.Empty );
			while(city.FrameUI.m_SimWindow.EndType == SimWindow.END_TYPE.NONE)
			{
				yield return null;
			}
			city.FrameUI.m_SimWindow.Close();
		}
		Destroy( gameObject );
	}
	
	private int MakePageList( SIM_Feed[] feed_list, int start_count )
	{
		this.m_ScrollList.ClearList( true );
		this.m_SystemFontRenderManager.ClearStringList();
		float height_offset = 0f;
		int i;
		// Stops after ten items or at the end of the feed, whichever comes first.
		for( i = 0; i < ONE_PAGE_LIST_NUMBER && (i + start_count) < feed_list.Length; ++i )
		{
			SIM_Feed feed_data = feed_list[i + start_count];
			
			GameObject obj = Instantiate(ResourceManager.Load(LISTITEM_PREFAB_NAME)) as GameObject;
			FeedListItem feed_item = obj.GetComponent<FeedListItem>();
			feed_item.m_TextBody.m_Text = feed_data.detail;
			// Each item's two texts share a vertical UV offset that grows by 50 per item, e.g. the
			// fourth item on a page gets 150.
			feed_item.m_TextBody.m_UV.y = height_offset;
			m_SystemFontRenderManager.AddText( feed_item.m_TextBody );
			feed_item.m_TextDate.m_Text = BundleInfo.GetSystemDateTime( ServerWebAccessMain.GetSecondsFromCurrent( feed_data.time ), BundleInfo.DateStyle.MEDIUM );
			feed_item.m_TextDate.m_UV.y = height_offset;
			m_SystemFontRenderManager.AddText( feed_item.m_TextDate );
			feed_item.m_UniqId = feed_data.uniq_id;
			m_ScrollList.AddItem(obj);
			
			height_offset += 50.0f;
		}
		// Renders once, after all texts of the page have been added.
		m_SystemFontRenderManager.RenderString();
		m_ArrowSlider.AdjustSlider();
		return i + start_count;
	}
	
	protected CIResponse SendFeed_dlgt( ServerWebRequest req )
	{
		SimSendFeed.Response res = new SimSendFeed.Response();
		res.Parse( req.stReturn );
		if( res.res_code != 0 )
		{
			m_NetAccessError = true;
		}
		m_NetAccess = false;
		return res;
	}
	
	//! プッシュリスト
	private	void		PushOk()
	{
		// -1 marks that no id is pending.
		if( m_ConfirmId == -1 )
		{
			return ;
		}

		m_SendList.Add( m_ConfirmId );
		
		m_ConfirmId = -1;
	}
	
	private	void		PushCancel()
	{
		if( m_ConfirmId == -1 )
		{
			return ;
		}
		
		m_DeleteList.Add( m_ConfirmId );
		
		m_ConfirmId = -1;
	}
	
	private	void		PushSend()
	{
		for( int ii = 0; ii < m_ScrollList.Count; ii++ )
		{
			GameObject	obj;
			obj = m_ScrollList.GetItem( ii ).gameObject;

			FeedListItem item = obj.GetComponent<FeedListItem>();
			// A non-zero checkbox state puts the id in the send list, and zero puts it in the
			// delete list; every item on the current page goes into one of the two.
			if( item.m_CheckBox.StateNum != 0 )
			{
				m_SendList.Add( item.m_UniqId );
			}
			else
			{
				m_DeleteList.Add( item.m_UniqId );
			}
		}

		m_NextFlag = true;
	}
}
