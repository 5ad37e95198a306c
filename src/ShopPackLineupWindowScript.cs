/*
 * Pack lineup window: SetInitData shows the pack name with a placeholder completion rate and
 * passes the gacha list to the privilege and monster sections. Awake connects the shared window
 * component's close and pre-close callbacks to TapClose and PreClose.
 */
using UnityEngine;
using ServerDataDefine;

[AddComponentMenu("")]
public class ShopPackLineupWindowScript : MonoBehaviour
{
	public delegate void Callback();
    public Callback DlgtOnClose;

    public SimpleSpriteSystemFont m_PackName;
    public SpriteText CompletionRate;
    public ShopPackLineupPrivilegeScript Privilege;
    public ShopPackLineupMonsterScript Monster;
    public GameObject Tabs;
	
	void Awake()
	{
		ShopGenericWindowScript com = GetComponent< ShopGenericWindowScript >();
		if( com )
		{
			com.DlgtOnClose = TapClose;
            com.DlgtPreClose = PreClose;
		}
	}

	public void SetInitData( ShopPackData pack, SimShopPackGachaListResponse list )
	{
        if( m_PackName )
        {
            m_PackName.m_Text = pack.Name;
            m_PackName.SetText();
        }

        if (CompletionRate)
        {
            CompletionRate.Text = "--%";
        }

        if( Privilege )
        {
            Privilege.SetInitData( list );
        }
        if( Monster )
        {
            Monster.SetInitData( list );
        }
	}
	
	void TapClose()
	{
        if( DlgtOnClose != null )
        {
            DlgtOnClose();
        }
        Destroy( gameObject );
        AppGlobal.UnloadUnusedAssets();
	}

    void PreClose()
    {
        if( Monster )
        {
            // Stops the monster grid from reacting to taps, or to its card window closing, before
            // this window goes away. Clearing the field makes this run only once.
            Monster.Destroy();
            Monster = null;
        }
    }
}
