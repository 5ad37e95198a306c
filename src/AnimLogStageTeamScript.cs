/*
 * Places and tracks the units of one side of the animated battle stage. Awake loads the commander
 * prefab and the large and small monster group prefabs. An Init overload then creates one group
 * per unit, from a battle report or from viewer scripts, and picks a slot from the unit's position
 * bit mask. It records the groups so that lookups, playback-rate changes and Clear can reach them.
 * A mask with more than one position bit is treated as a large unit and goes to a large slot; a
 * single bit maps to a small slot.
 */
using System.Collections.Generic;

[UnityEngine.AddComponentMenu("")]
public class AnimLogStageTeamScript : UnityEngine.MonoBehaviour
{
	//プレファブ
	[UnityEngine.HideInInspector]
	public	UnityEngine.GameObject		m_PrefabCommanderGroup;
	[UnityEngine.HideInInspector]
	public	UnityEngine.GameObject		m_PrefabMonsterGroupL;
	[UnityEngine.HideInInspector]
	public	UnityEngine.GameObject		m_PrefabMonsterGroupS;

	//スロット
	public	UnityEngine.GameObject		m_SlotCommander;
	/// <summary>
	/// GetPos indexes these 0 to 5, one per position bit; GetLPosFromMask indexes m_SlotMonsterL 0
	/// to 2.
	/// </summary>
	public	UnityEngine.GameObject[]	m_SlotMonsterS;		//小
	public	UnityEngine.GameObject[]	m_SlotMonsterL;		//大

	//生成されたものの記録
	protected	AnimLogGroupCommanderScript				m_Commander;
	/// <summary>
	/// Filled in placement order by PlaceMonsterL and PlaceMonsterS, and emptied by Clear; GetGroup
	/// searches it.
	/// </summary>
	protected	List<AnimLogGroupMonsterScript>			m_Monsters	=	new	List<AnimLogGroupMonsterScript>();



	//内部関数
	private	bool	IsPlaceMonster(SIM_ReportBattleDetail.SIM_BattleMonster mns){
		// Units that are absent (null or id 0) or had no HP left before the battle are not placed.
		if( null == mns				){		return false;	}
		if( 0    == mns.id			){		return false;	}
		if( 0    >= mns.hc_before	){		return false;	}//HPが0なら、死亡している。
		return true;
	}


	private	bool	IsPlaceCommander(SIM_ReportBattleDetail.SIM_BattleCommander cmd){
		if( null == cmd				){		return false;	}
		if( 0    == cmd.id			){		return false;	}
		return true;
	}


	/// <summary>
	/// Prefabs are loaded here, so Place and PlaceCommander depend on Awake having run before any
	/// Init.
	/// </summary>
	void		Awake(){
		m_PrefabCommanderGroup	=	ResourceManager.Load("SIM/AnimationLog/Prefabs/Soft/Group/CommanderGroup"		,typeof( UnityEngine.GameObject ))	as	UnityEngine.GameObject;
		m_PrefabMonsterGroupL	=	ResourceManager.Load("SIM/AnimationLog/Prefabs/Soft/Group/MonsterGroupL"		,typeof( UnityEngine.GameObject ))	as	UnityEngine.GameObject;
		m_PrefabMonsterGroupS	=	ResourceManager.Load("SIM/AnimationLog/Prefabs/Soft/Group/MonsterGroupS"		,typeof( UnityEngine.GameObject ))	as	UnityEngine.GameObject;
	}


	public	void	Clear(){
		// Unity's bool conversion on the component also skips an object that has already been
		// destroyed.
		if(m_Commander){
			m_Commander.Clear();
			// Unity defers Destroy to the end of the frame, so the references are dropped here
			// instead of waiting for the objects to disappear.
			UnityEngine.Object.Destroy( m_Commander.gameObject );
			m_Commander	=	null;
		}

		foreach(AnimLogGroupMonsterScript mns in m_Monsters){
			mns.Clear();
			UnityEngine.Object.Destroy( mns.gameObject );
		}
		m_Monsters.Clear();
	}


	/// <summary>
	/// Checks the six monster fields and the commander field of the chosen side in a fixed order,
	/// and places each unit that passes its check.
	/// </summary>
	public	void	Init(	SIM_ReportBattleDetail	detail	,int UnitCount	,bool	AttackSide	){
		if(AttackSide){
			if( IsPlaceMonster( detail.mons_a0 ) )	{	Place( (new MonsterInitDesc( detail.mons_a0 )),UnitCount );	}
			if( IsPlaceMonster( detail.mons_a1 ) )	{	Place( (new MonsterInitDesc( detail.mons_a1 )),UnitCount );	}
			if( IsPlaceMonster( detail.mons_a2 ) )	{	Place( (new MonsterInitDesc( detail.mons_a2 )),UnitCount );	}
			if( IsPlaceMonster( detail.mons_a3 ) )	{	Place( (new MonsterInitDesc( detail.mons_a3 )),UnitCount );	}
			if( IsPlaceMonster( detail.mons_a4 ) )	{	Place( (new MonsterInitDesc( detail.mons_a4 )),UnitCount );	}
			if( IsPlaceMonster( detail.mons_a5 ) )	{	Place( (new MonsterInitDesc( detail.mons_a5 )),UnitCount );	}
			if( IsPlaceCommander( detail.comm_a) )	{	PlaceCommander(detail.comm_a, m_SlotCommander);	}
		}
		else{
			if( IsPlaceMonster( detail.mons_d0 ) )	{	Place( (new MonsterInitDesc( detail.mons_d0 )),UnitCount );	}
			if( IsPlaceMonster( detail.mons_d1 ) )	{	Place( (new MonsterInitDesc( detail.mons_d1 )),UnitCount );	}
			if( IsPlaceMonster( detail.mons_d2 ) )	{	Place( (new MonsterInitDesc( detail.mons_d2 )),UnitCount );	}
			if( IsPlaceMonster( detail.mons_d3 ) )	{	Place( (new MonsterInitDesc( detail.mons_d3 )),UnitCount );	}
			if( IsPlaceMonster( detail.mons_d4 ) )	{	Place( (new MonsterInitDesc( detail.mons_d4 )),UnitCount );	}
			if( IsPlaceMonster( detail.mons_d5 ) )	{	Place( (new MonsterInitDesc( detail.mons_d5 )),UnitCount );	}
			if( IsPlaceCommander( detail.comm_d) )	{	PlaceCommander(detail.comm_d, m_SlotCommander);	}
		}
	}

	public void Init(AnimLogViewerMonsterScript[] monsters, int UnitCount, bool AttackSide)
    {
		for(int i=0; i < monsters.Length; ++i)
        {
            MonsterInitDesc desc = monsters[i].InitDesc();
            // Move type, attack type and edition are taken from the viewer script and override
            // what InitDesc filled in.
            desc.card_move_type = monsters[i].CardMoveType;
            desc.card_attack_type = monsters[i].CardAttackType;
            desc.edition_type = monsters[i].m_Edition;
            // Only entries whose side matches this team are placed, though the loop still walks
            // every entry. Init for commanders below filters the same way.
            if ((Report.BTL_SIDE_KIND.ATTACK == monsters[i].m_Side) && AttackSide)
            {
                Place(desc, UnitCount);
            }
            else if ((Report.BTL_SIDE_KIND.DEFENSE == monsters[i].m_Side) && !AttackSide)
            {
                Place(desc, UnitCount);
            }
        }
    }

    public void Init(AnimLogViewerCommanderScript[] commanders,bool AttackSide)
    {
        for (int i = 0; i < commanders.Length; ++i)
        {
            if ((Report.BTL_SIDE_KIND.ATTACK == commanders[i].m_Side) && AttackSide)
            {
                PlaceCommander(commanders[i].Sim(), m_SlotCommander);
            }
            else if ((Report.BTL_SIDE_KIND.DEFENSE == commanders[i].m_Side) && !AttackSide)
            {
                PlaceCommander(commanders[i].Sim(), m_SlotCommander);
            }
        }
    }


	//内部関数
	void	Place(MonsterInitDesc mns, int UnitCount)
	{
		// Example: a mask with two bits set is large and goes to a large slot, while a mask with
		// one bit goes to the small slot for that bit.
		if(CheckLSize(mns.posmask)){

			UnityEngine.GameObject parentpoint	= GetLPosFromMask(mns.posmask);
			PlaceMonsterL(mns,	UnitCount, parentpoint);
		}else{
			UnityEngine.GameObject parentpoint	= GetPosFromMask(mns.posmask);
			PlaceMonsterS(mns,	UnitCount, parentpoint);
		}
	}


	/// <summary>
	/// Counts the set bits over MONSTER_POS_NUM positions, starting at BIT_POS0 and shifting the
	/// test mask left each step. Two or more bits mean a large unit; zero or one does not.
	/// </summary>
	bool	CheckLSize(int posmask){
		int checked_count = 0;
		int msk = UtilDataSetter.BIT_POS0;
		for(int i = 0; i < UtilDataSetter.MONSTER_POS_NUM; ++i){
			if( 0 != (posmask & msk) ){
				checked_count++;
			}
			msk <<= 1;
		}

		if( 1 < checked_count){
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns the slot for the lowest set bit. It passes the isolated bit value, not its index, to
	/// GetPos, and falls back to GetPos(0) when no bit is set.
	/// </summary>
	UnityEngine.GameObject	GetPosFromMask(int posmask){
		int msk = UtilDataSetter.BIT_POS0;
		for(int i = 0; i < UtilDataSetter.MONSTER_POS_NUM; ++i){
			int num = (posmask & msk);
			if( 0 != num ){
				return GetPos(num);
			}
			msk <<= 1;
		}
		return GetPos(0);
	}

	/// <summary>
	/// Expects a single bit value; a value that matches no case returns small slot 0.
	/// </summary>
	UnityEngine.GameObject	GetPos(int bit){
		switch( bit ){
			case UtilDataSetter.BIT_POS0:	return m_SlotMonsterS[0];
			case UtilDataSetter.BIT_POS1:	return m_SlotMonsterS[1];
			case UtilDataSetter.BIT_POS2:	return m_SlotMonsterS[2];
			case UtilDataSetter.BIT_POS3:	return m_SlotMonsterS[3];
			case UtilDataSetter.BIT_POS4:	return m_SlotMonsterS[4];
			case UtilDataSetter.BIT_POS5:	return m_SlotMonsterS[5];
		}
		return m_SlotMonsterS[0];
	}

	UnityEngine.GameObject	GetLPosFromMask(int posmask){
		// Only the first three position bits are tested, lowest first; if none is set, large slot
		// 0 is returned.
		if( 0 != (posmask & UtilDataSetter.BIT_POS0) ){		return m_SlotMonsterL[0];	}
		if( 0 != (posmask & UtilDataSetter.BIT_POS1) ){		return m_SlotMonsterL[1];	}
		if( 0 != (posmask & UtilDataSetter.BIT_POS2) ){		return m_SlotMonsterL[2];	}
		return m_SlotMonsterL[0];
	}



	void	PlaceCommander(SIM_ReportBattleDetail.SIM_BattleCommander cmd, UnityEngine.GameObject parent){
		UnityEngine.GameObject	obj	=	UnityEngine.Object.Instantiate(m_PrefabCommanderGroup) as UnityEngine.GameObject;
		if(obj){
			SceneManager.AppendSceneRoot( obj );
			// m_Commander is overwritten, so a second commander placed on this team replaces the
			// reference to the first.
			m_Commander	=	obj.GetComponent<AnimLogGroupCommanderScript>();
			if(m_Commander){
				m_Commander.Init( cmd ,parent );
			}
		}
	}


	void	PlaceMonsterL(MonsterInitDesc mns, int UnitCount ,UnityEngine.GameObject parent){
		UnityEngine.GameObject	obj	=	UnityEngine.Object.Instantiate(m_PrefabMonsterGroupL) as UnityEngine.GameObject;
		if(obj){
			SceneManager.AppendSceneRoot( obj );
			AnimLogGroupMonsterScript	wk	=	obj.GetComponent<AnimLogGroupMonsterScript>();
			if(wk){
				wk.Init( mns ,UnitCount ,parent);
				m_Monsters.Add(wk);
			}
		}
	}


	void	PlaceMonsterS(MonsterInitDesc mns, int UnitCount ,UnityEngine.GameObject parent){
		UnityEngine.GameObject	obj	=	UnityEngine.Object.Instantiate(m_PrefabMonsterGroupS) as UnityEngine.GameObject;
		if(obj){
			SceneManager.AppendSceneRoot( obj );
			AnimLogGroupMonsterScript	wk	=	obj.GetComponent<AnimLogGroupMonsterScript>();
			if(wk){
				wk.Init( mns ,UnitCount ,parent);
				m_Monsters.Add(wk);
			}
		}
	}



	public	AnimLogGroupMonsterScript	GetGroup(int posmask){
		// Returns the first group whose Equal accepts posmask, or null when none does.
		return m_Monsters.Find( delegate( AnimLogGroupMonsterScript rep ){ return rep.Equal(posmask); });
	}


	public	AnimLogGroupCommanderScript	GetCommander(){
		return	m_Commander;
	}

	public	UnityEngine.GameObject		GetPoint(int posmask){
		// Uses the same large/small rule as Place, so it returns the slot a unit with this mask
		// was placed under.
		if(CheckLSize(posmask)){
			return GetLPosFromMask(posmask);
		}else{
			return GetPosFromMask(posmask);
		}
	}

	/// <summary>
	/// Averages the world positions of the small slots for every set bit. Example: two set bits
	/// give the midpoint of those two slots. A mask with no bits, or with no slot found, gives
	/// Vector3.zero.
	/// </summary>
	public	UnityEngine.Vector3			GetPosition(int posmask){
		UnityEngine.Vector3			vec	=	UnityEngine.Vector3.zero;
		int	cnt	=	0;

		int msk = UtilDataSetter.BIT_POS0;
		for(int i = 0; i < UtilDataSetter.MONSTER_POS_NUM; ++i){
			int num = (posmask & msk);
			if( 0 != num ){
				UnityEngine.GameObject  obj	=	GetPos(num);
				if(obj){
					vec	+=	obj.transform.position;
					++cnt;
				}
			}
			msk <<= 1;
		}

		if(0 != cnt){
			vec	/=	(float)cnt;
		}
		return vec;
	}

    public void ApplyPlaybackRate(float rate)
    {
        // Forwards the rate to the commander, if one was placed, and to every monster group.
        if(m_Commander != null)
        {
            m_Commander.ApplyPlaybackRate(rate);
        }
        for(int i=0;i<m_Monsters.Count;i++)
        {
            m_Monsters[i].ApplyPlaybackRate(rate);
        }
    }
}
