/*
 * Builds one card in the box gacha grid. SetInitData instantiates the monster prefab as a child,
 * labels it with the remaining and initial counts, and sizes a mask that covers the card once its
 * stock is gone. Tap forwards the stored index and this card to m_Callback, which the window sets
 * before calling SetInitData.
 */
using UnityEngine;

// Class
[AddComponentMenu("")]
public class ShopPackBoxGachaCardScript : MonoBehaviour
{
	public PackedSprite m_DeadMask;
	public GameObject m_PrefabMonster;

	private int m_Index;
	[HideInInspector]
	public SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster m_Monster;

	public void SetInitData( int index, SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster mns, bool bDescend )
	{
		m_Index = index;
		m_Monster = mns;

		GameObject obj = Instantiate( m_PrefabMonster ) as GameObject;
		obj.transform.parent = this.gameObject.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;

		// String 2074 receives remain in [VALUE_01] and first_num in [VALUE_02].
		string strRemain = MLTable.GetString( (ushort)2074 );
		strRemain = strRemain.Replace( "[VALUE_01]", mns.remain.ToString() );
		strRemain = strRemain.Replace( "[VALUE_02]", mns.first_num.ToString() );

		// bDescend marks a card whose count dropped since the previous list, and its badge turns
		// red.
		Color badgeColor = bDescend ? Color.red : Color.white;

		CardMonsterInitializeScript script = obj.GetComponent<CardMonsterInitializeScript>();
		script.Initialize( mns.monster, CardMonsterInitializeScript.Display.BoxGacha, strRemain, badgeColor );

		// 切れていたらマスクを表示
		m_DeadMask.SetSize( script.m_BackPackedSprite.width, script.m_BackPackedSprite.height );
		if ( mns.remain <= 0 ) {
			m_DeadMask.gameObject.SetActive( true );
		}
		else {
			m_DeadMask.gameObject.SetActive( false );
		}
	}

	public delegate void Callback( int index, ShopPackBoxGachaCardScript card );
	public Callback m_Callback = null;
	private void Tap()
	{
		if ( m_Callback != null ) {
			m_Callback( m_Index, this );
		}
	}
}
