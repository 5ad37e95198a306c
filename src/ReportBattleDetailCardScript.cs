/*
 * Drives one card slot in the battle-detail report: it spawns a commander or monster card as its
 * child, records levels and health values from the battle data, and switches overlay sprites
 * between a result view and a unit-info view. An Init method must run first, since it fills the
 * fields that SetShowMode reads and then calls SetShowMode itself with the result view. Type is
 * set on the component, not by the Init calls, so it must match the Init method used or the wrong
 * overlay rules apply.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ReportBattleDetailCardScript : MonoBehaviour 
{
	public enum CardType
	{
		MONSTER_S = 0,
		MONSTER_L,
		COMMANDER,
	};
	/// <summary>
	/// Chooses the overlay rules in SetShowMode: COMMANDER uses the commander variants, and both
	/// monster sizes share the monster variants.
	/// </summary>
	public CardType Type;
	public SpriteText BeforeHCText;
	public SpriteText AfterHCText;
	public PackedSprite LevelUpSprite;
	public PackedSprite HCBG;
	public PackedSprite DeadMask;
	public SimpleSprite ColorEffecter;
	public SpriteText NumberText;
	public GameObject m_PrefabMonster;
	public GameObject m_PrefabCommander;
	protected int BeforeHC;
	protected int AfterHC;
	protected bool LevelUp;
	protected Report.BTL_END_RESULT Result;

	/// <summary>
	/// Overwritten by each Init call: InitCmd resets it and InitMns copies the monster's position
	/// mask.
	/// </summary>
	public int PosMask = 999;
	
	//=========================================================================================================
	//  Public functions
	//=========================================================================================================
	public void InitCmd( SIM_ReportBattleDetail.SIM_BattleCommander cmd, GameObject parent,
						 Report.BTL_END_RESULT result )
	{
		PosMask = 999;
			
		Result = result;
		
		// Commanders have no health values, so both are zeroed. The level-up flag compares levels
		// before and after the battle, e.g. 12 then 13 gives true.
		AfterHC = BeforeHC = 0;
		LevelUp = (cmd.lev_before < cmd.lev_after);
		
		GameObject obj = (GameObject)Instantiate( m_PrefabCommander );
		obj.transform.parent = gameObject.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;

		CardCommanderInitializeScript commander = obj.GetComponent<CardCommanderInitializeScript>();
		commander.Initialize( cmd.id, cmd.lev_after );
		SetShowMode( ReportNS.SHOWMODE.RESULT );
		
		
		// The card reparents itself only after the child card is built, then resets its local
		// transform so it sits exactly on the parent.
		transform.parent = parent.transform;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}
	private void InitMns( SIM_ReportBattleDetail.SIM_BattleMonster mns )
	{
		PosMask = mns.posmask;

		GameObject obj = (GameObject)Instantiate( m_PrefabMonster );
		obj.transform.parent = gameObject.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;

		CardMonsterInitializeScript monster = obj.GetComponent<CardMonsterInitializeScript>();
		monster.Initialize( mns.id, mns.lev_after, mns.stamina, mns.hc_after, 
							null, 0, mns.lev_awake, CardMonsterInitializeScript.Display.Normal,mns.edition_type );
		
		BeforeHC = mns.hc_before;
		AfterHC = mns.hc_after;
		
		LevelUp = (mns.lev_before < mns.lev_after);
		
		SetShowMode( ReportNS.SHOWMODE.RESULT );
	}
	public void InitMns( SIM_ReportBattleDetail.SIM_BattleMonster mns, GameObject parentF, GameObject parentB )
	{
		InitMns( mns );
		// Uses the midpoint of the two parents' world positions, e.g. (0,0,0) and (2,0,0) give
		// (1,0,0), before the card is made a child of parentF.
		Vector3 pos = 0.5f * (parentF.transform.position + parentB.transform.position);
		transform.localPosition = pos;
		transform.parent = parentF.transform;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;	
	}
	public void InitMns( SIM_ReportBattleDetail.SIM_BattleMonster mns, GameObject parent )
	{
		InitMns( mns );
		transform.parent = parent.transform;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}
	public void Destroy()
	{
		// Resolves to the engine's object Destroy with the game object as argument, not to this
		// method, and then asks the app to unload assets no longer referenced.
		Destroy( gameObject );
		AppGlobal.UnloadUnusedAssets();
	}
	public void SetBeforeHC( int beforeHC )
	{
		BeforeHC = beforeHC;
		// The text sprite is optional here; the field is still updated when it is missing.
		if( BeforeHCText )
		{
			BeforeHCText.Text = beforeHC.ToString();
		}
	}
	
	//=========================================================================================================
	//  Private functions
	//=========================================================================================================
	private void SetMeshRenderEnable( GameObject obj, bool enable )
	{
		Renderer renderer = obj.renderer;
		renderer.enabled = enable;
	}
	private void ShowModeResult_Monster()
	{
		HCBG.gameObject.SetActive( true );
		LevelUpSprite.gameObject.SetActive( LevelUp );
		// The after value is shown only when health changed. For example, 300 before and 0 after
		// shows both numbers and the dead mask.
		AfterHCText.gameObject.SetActive( BeforeHC != AfterHC );
		BeforeHCText.Text = BeforeHC.ToString();
		AfterHCText.Text = AfterHC.ToString();
		DeadMask.gameObject.SetActive( AfterHC <= 0 );
		ColorEffecter.gameObject.SetActive( false );
		NumberText.gameObject.SetActive( false );
		

		// The result view turns renderers back on for every overlay, which the unit-info views
		// leave untouched.
		SetMeshRenderEnable( HCBG.gameObject, true );
		SetMeshRenderEnable( LevelUpSprite.gameObject, true );
		SetMeshRenderEnable( BeforeHCText.gameObject, true );
		SetMeshRenderEnable( AfterHCText.gameObject, true );
		SetMeshRenderEnable( DeadMask.gameObject, true );
		SetMeshRenderEnable( ColorEffecter.gameObject, true );
		SetMeshRenderEnable( NumberText.gameObject, true );
	}
	private void ShowModePlayerInfo_Monster()
	{
		HCBG.gameObject.SetActive( false );
		LevelUpSprite.gameObject.SetActive( false );
		AfterHCText.gameObject.SetActive( false );
		DeadMask.gameObject.SetActive( AfterHC <= 0 );
		ColorEffecter.gameObject.SetActive( false );
		NumberText.gameObject.SetActive( false );
	}

	
	private void ShowModeResult_Commander()
	{
		// For commanders the dead mask follows the battle result, not health: only a LOSE result
		// shows it.
		DeadMask.gameObject.SetActive( Result == Report.BTL_END_RESULT.LOSE );
		
		LevelUpSprite.gameObject.SetActive( LevelUp );
		HCBG.gameObject.SetActive( false );
		ColorEffecter.gameObject.SetActive( false );
		NumberText.gameObject.SetActive( false );
		
		SetMeshRenderEnable( HCBG.gameObject, true );
		SetMeshRenderEnable( LevelUpSprite.gameObject, true );
		SetMeshRenderEnable( BeforeHCText.gameObject, true );
		SetMeshRenderEnable( AfterHCText.gameObject, true );
		SetMeshRenderEnable( DeadMask.gameObject, true );
		SetMeshRenderEnable( ColorEffecter.gameObject, true );
		SetMeshRenderEnable( NumberText.gameObject, true );
	}
	private void ShowModePlayerInfo_Commander()
	{
		DeadMask.gameObject.SetActive( Result == Report.BTL_END_RESULT.LOSE );

		LevelUpSprite.gameObject.SetActive( false );
		HCBG.gameObject.SetActive( false );
		ColorEffecter.gameObject.SetActive( false );
		NumberText.gameObject.SetActive( false );
	}
	public void SetShowMode( ReportNS.SHOWMODE mode )
	{
		// Modes other than RESULT and UNITINFO change nothing.
		switch( mode )
		{
		case ReportNS.SHOWMODE.RESULT:
			{
				if( Type == CardType.COMMANDER )
				{
					ShowModeResult_Commander();
				}
				else
				{
					ShowModeResult_Monster();
				}
			}
			break;
			
		case ReportNS.SHOWMODE.UNITINFO:
			{
				if( Type == CardType.COMMANDER )
				{
					ShowModePlayerInfo_Commander();
				}
				else
				{
					ShowModePlayerInfo_Monster();
				}
			}
			break;
		}
	}
}
