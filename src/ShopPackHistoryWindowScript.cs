/*
 * Lists a pack history response as scroll list rows and reports the selected row's pack when the
 * window closes. Awake routes the shared ShopGenericWindowScript close to TapClose. SetInitData
 * spawns one ShopPackHistoryItemScript per monster. TapClose passes the selected pack ID to
 * DlgtOnClose and then destroys the window.
 */
using UnityEngine;
using ServerDataDefine;

[AddComponentMenu("")]
public class ShopPackHistoryWindowScript : MonoBehaviour
{
    public delegate void Callback(int packid);
    public Callback DlgtOnClose;

    public GameObject PrefabHistoryItem;
    public UIScrollList ScrollList;

    public SystemText_ActiveManagerScript m_RenderTexture;

    void Awake()
    {
        ShopGenericWindowScript com = GetComponent<ShopGenericWindowScript>();
        if (com)
        {
            com.DlgtOnClose = TapClose;
        }
    }
    
	void Start () 
	{
	}
	
	public void SetInitData( SimShopPackHistoryResponse response )
	{
        if( PrefabHistoryItem == null || ScrollList == null )
        {
            return;
        }
			
        //正常
        for (int i = 0; i < response.data.monsters.Length; ++i)
        {
            GameObject item = Instantiate(PrefabHistoryItem) as GameObject;
            if (item == null)
            {
                // A failed instantiation ends the loop and keeps the rows already added.
                return;
            }

            ShopPackHistoryItemScript script = item.GetComponent<ShopPackHistoryItemScript>();
            if (script)
            {
                // Both text fields draw through this window's shared render texture manager, which
                // is set before the row's Start runs.
                script.m_PackName.Manager = this.m_RenderTexture;
                script.m_CardName.Manager = this.m_RenderTexture;
                script.SetInitData(response.data.monsters[i]);
            }
            ScrollList.AddItem(item);
        }
    }

    void TapClose()
    {
        // Stays 0 when no row is selected.
        int packid = 0;
        if( ScrollList != null &&
            ScrollList.SelectedItem != null )
        {
            ShopPackHistoryItemScript script = ScrollList.SelectedItem.gameObject.GetComponent<ShopPackHistoryItemScript>();
            packid = script.m_PackID;
        }

        if (DlgtOnClose != null)
        {
            DlgtOnClose(packid);
        }
        Destroy( gameObject );
    }
}
