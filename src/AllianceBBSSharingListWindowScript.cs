/*
 * Shows a popup listing the alliances that share a thread. SetInitData creates one row per
 * response entry, gives each row's name label the shared text manager, and adds the row to the
 * scroll list. Closing through the generic window runs TapClose, which calls DlgtOnClose and then
 * destroys the popup.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceBBSSharingListWindowScript : MonoBehaviour
{
    public delegate void Callback();
    public Callback DlgtOnClose = null;

    public GameObject PrefabSharingListItem;  //オリジナルの任意交友掲示板リスト子アイテム
    public UIScrollList ScrollList;//掲示板リスト用スクロールリスト

	public SystemText_ActiveManagerScript m_RenderTexture = null;

    void Awake()
    {
        // The close callback is attached only if a generic window component is on the same object.
        ShopGenericWindowScript script = GetComponent<ShopGenericWindowScript>();
        if ( script )
        {
            script.DlgtOnClose = new ShopGenericWindowScript.Callback( TapClose );
        }
    }

	void Start()
	{
	}

	public void SetInitData(SimAllianceJoinBbs_BbsJoinListResponse response)
	{
        // If either reference is missing, nothing is built and no error is raised.
        if (PrefabSharingListItem == null || ScrollList == null) return;

        for (int i = 0; i < response.data.join_lists.Length;i++ )
        {
			GameObject instance = Instantiate(PrefabSharingListItem) as GameObject;
            if (instance == null) return;

			AllianceBBSSharingListItemScript kSharingListScript = instance.GetComponent<AllianceBBSSharingListItemScript>();
			if ( kSharingListScript )
			{
				kSharingListScript.m_AllianceName.Manager = m_RenderTexture;
				// Only the last row hides its date: with 3 entries, index 2 gets true.
				kSharingListScript.SetInitData( response.data.join_lists[i], i == response.data.join_lists.Length - 1 ? true : false );
			}

            ScrollList.AddItem(instance);
        }
	}

    //閉じたときの処理
    private void TapClose()
    {
        if (ScrollList != null && ScrollList.SelectedItem != null)
        {
            AllianceBBSSharingListItemScript sharingListItem = ((IUIObject)ScrollList.SelectedItem).gameObject.GetComponent<AllianceBBSSharingListItemScript>();
        }

        if (DlgtOnClose != null)
        {
            DlgtOnClose();
        }

        // The callback runs first, while the window still exists.
        Destroy(gameObject);
    }
}
