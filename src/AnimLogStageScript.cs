//
//	ユニット配置入力元
//
public class MonsterInitDesc
{
	/// <summary>
	/// Describes one monster to place on the stage. It is filled from a battle report by the second
	/// constructor, or obtained from a viewer script through InitDesc and then adjusted.
	/// </summary>
	public int		id;
	public int      hc;
	public int		posmask;
	public int		card_direction;
	public int		card_move_type;
	public int		card_attack_type;
    public int      variation;
    public int      awake_lv;
	public bool		is_large_size;
    public int      t_id;
    // 0がグラフィック1 1がグラフィック2
    public int      edition_type;


    public MonsterInitDesc()
	{
	}

    public MonsterInitDesc(SIM_ReportBattleDetail.SIM_BattleMonster mns)
	{
        id = mns.id;
        // hc comes from the report's hc_before. The art id t_id comes from the monster data:
        // edition_type 0 picks t_id, and any other value picks edi_t_id.
        hc = mns.hc_before;
        posmask = mns.posmask;
        MonsterDataBase.Monster mon = AppGlobal.GetMonster(id);
        edition_type = mns.edition_type;
        if (0 == edition_type)
        {
            t_id = mon.t_id;
        }
        else
        {
            t_id = mon.edi_t_id;
        }
        {
            MonsterDataBase.Monster mondata = AppGlobal.GetMonster(id);
            card_direction		= mondata.card_direction;
            card_move_type		= mondata.card_move_type;
            card_attack_type	= mondata.card_attack_type;
            variation = mondata.variation;

            awake_lv            = mns.lev_awake;
            // Only size 1 counts as large.
            is_large_size		= (1 == mondata.size) ? true : false;
        }

    }

}

/// <summary>
/// Holds the two team halves. Init passes true to the left team and false to the right, so the left
/// team is the attack side.
/// </summary>
[UnityEngine.AddComponentMenu("")]
public class AnimLogStageScript : UnityEngine.MonoBehaviour 
{
	public AnimLogStageTeamScript	m_LTeam;
	public AnimLogStageTeamScript	m_RTeam;

	public void Clear(){
		m_LTeam.Clear();
		m_RTeam.Clear();
	}

    public void Init(SIM_ReportBattleDetail detail, int UnitCount)
	{
        m_LTeam.Init(detail, UnitCount, true);
        m_RTeam.Init(detail, UnitCount, false);
	}

    public void Init(AnimLogViewerMonsterScript[] monsters, int UnitCount)
    {
        m_LTeam.Init(monsters, UnitCount, true);
        m_RTeam.Init(monsters, UnitCount, false);
    }

    public void Init(AnimLogViewerCommanderScript[] commanders)
    {
        m_LTeam.Init(commanders, true);
        m_RTeam.Init(commanders, false);
    }

	public AnimLogGroupMonsterScript GetGroup(AnimLog.StagePosition pos){
		// Side 0 maps to the left team and every other value to the right; GetPoint and
		// GetPosition route the same way.
		if(0 == pos.m_Side){
			return m_LTeam.GetGroup((int)pos.m_Pos);
		}
		else{
			return m_RTeam.GetGroup((int)pos.m_Pos);
		}
	}
	public UnityEngine.GameObject GetPoint(AnimLog.StagePosition pos){
		if(0 == pos.m_Side){
			return m_LTeam.GetPoint((int)pos.m_Pos);
		}
		else{
			return m_RTeam.GetPoint((int)pos.m_Pos);
		}
	}

	public UnityEngine.Vector3 GetPosition(AnimLog.StagePosition pos){
		if(0 == pos.m_Side){
			return m_LTeam.GetPosition((int)pos.m_Pos);
		}
		else{
			return m_RTeam.GetPosition((int)pos.m_Pos);
		}
	}

	/// <summary>
	/// This method compares the side with ATTACK instead, which matches the left team that Init
	/// gives the attack side.
	/// </summary>
	public AnimLogGroupCommanderScript GetCommander(Report.BTL_SIDE_KIND side){
		if(Report.BTL_SIDE_KIND.ATTACK == side){
			return m_LTeam.GetCommander();
		}
		else{
			return m_RTeam.GetCommander();
		}
	}

    public void ApplyPlaybackRate(float rate)
    {
        m_LTeam.ApplyPlaybackRate(rate);
        m_RTeam.ApplyPlaybackRate(rate);
    }
}
