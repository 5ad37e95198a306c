/*
 * Holds one monster record: an id, fifteen int stat values, and nested objects for unique data,
 * edition, status points, skills, bonuses, creation values, present, skill-up, skill-learn and
 * awake values. Each nested class copies itself field by field through CopyTo. SIM_Monster.CopyTo
 * uses those methods to overwrite a destination monster, reusing the destination's nested objects
 * where they already exist. The two arrays are copied differently: skills reuses a same-length
 * array, while bonuses always gets a new one. In both cases the elements themselves are shared.
 */
using UnityEngine;

public class SIM_Monster
{
	public class UniqData
	{
		public long u_id;
		public int exp;
		public int exp_next;
		public int level;
		public int awake_exp;
		public int awake_level;
		public int hc;
		public float stamina;
		public float stamina_max;
		public int recovery_time;
		public int state;

		/// <summary>
		/// Copies all eleven fields, including the float stamina values, so afterwards dst matches
		/// this object; dst must not be null.
		/// </summary>
		public void CopyTo( UniqData dst )
		{
			dst.u_id = u_id;
			dst.exp = exp;
			dst.exp_next = exp_next;
			dst.level = level;
			dst.awake_exp = awake_exp;
			dst.awake_level = awake_level;
			dst.hc = hc;
			dst.stamina = stamina;
			dst.stamina_max = stamina_max;
			dst.recovery_time = recovery_time;
			dst.state = state;
		}
	}

	public class Edition
	{
		public int type;
		public int attack;
		public int defense;
		public int intelli;
		public int agility;
		public int siege;

		public void CopyTo( Edition dst )
		{
			dst.type = type;
			dst.attack = attack;
			dst.defense = defense;
			dst.intelli = intelli;
			dst.agility = agility;
			dst.siege = siege;
		}
	}

	public class StatusPoint
	{
		public int max;
		public int remain;
		public int attack;
		public int defense;
		public int intelli;
		public int agility;

		public void CopyTo( StatusPoint dst )
		{
			dst.max = max;
			dst.remain = remain;
			dst.attack = attack;
			dst.defense = defense;
			dst.intelli = intelli;
			dst.agility = agility;
		}
	}

	public class Skill
	{
		public int id;
		public int lv;
		public int exp;
		public int exp_next;
		public int exp_total;
		public int rate;

		public void CopyTo( Skill dst )
		{
			dst.id = id;
			dst.lv = lv;
			dst.exp = exp;
			dst.exp_next = exp_next;
			dst.exp_total = exp_total;
			dst.rate = rate;
		}
	}

	public class Bonus
	{
		public class Param
		{
			public int param;
			public int bonus_m100;

			public void CopyTo( Param dst )
			{
				dst.param = param;
				dst.bonus_m100 = bonus_m100;
			}
		}
		
		public int category;
		public int id;
		public int val;
		public string name = string.Empty;
		public Param[] params_;

		/// <summary>
		/// Unlike the other CopyTo methods, this one always allocates a new params_ array, even
		/// when dst already has one of the right length. Array.CopyTo then copies the Param
		/// references, so both Bonus objects point at the same Param instances, and a change to
		/// one's bonus_m100 shows through both.
		/// </summary>
		public void CopyTo( Bonus dst )
		{
			dst.category = category;
			dst.id = id;
			dst.val = val;
			dst.name = name;
			if( params_ != null )
			{
				dst.params_ = new Param[ params_.Length ];
				params_.CopyTo( dst.params_, 0 );
			}
			else
				dst.params_ = null;
		}
	}

	public class Create
	{
		public int stone_m1000;
		public int wood_m1000;
		public int iron_m1000;
		public int discount_rate_m1000;
		public int time_m1000;
		public int num;
		
		public void CopyTo( Create dst )
		{
			dst.stone_m1000 = stone_m1000;
			dst.wood_m1000 = wood_m1000;
			dst.iron_m1000 = iron_m1000;
			dst.discount_rate_m1000 = discount_rate_m1000;
			dst.time_m1000 = time_m1000;
			dst.num = num;
		}
	}

	public class Present
	{
		public long present_id;

		public void CopyTo( Present dst )
		{
			dst.present_id = present_id;
		}
	}

	public class SkillUp
	{
		public int cp;
		public int dp;
		public int add_exp;

		public void CopyTo( SkillUp dst )
		{
			dst.cp = cp;
			dst.dp = dp;
			dst.add_exp = add_exp;
		}
	}

	public class SkillLearn
	{
		public int cp;
		public int dp;
		public int rate_cp;
		public int rate_dp;

		public void CopyTo( SkillLearn dst )
		{
			dst.cp = cp;
			dst.dp = dp;
			dst.rate_cp = rate_cp;
			dst.rate_dp = rate_dp;
		}
	}

	public class Awake
	{
		public int add_exp;

		public void CopyTo( Awake dst )
		{
			dst.add_exp = add_exp;
		}
	}

	public int m_id;
	public int attack_m1000;
	public int defense_m1000;
	public int intelli_m1000;
	public int agility_m1000;
	public int siege_m1000;
	public int up_attack_m1000;
	public int up_defense_m1000;
	public int up_intelli_m1000;
	public int up_agility_m1000;
	public int up_siege_m1000;
	public int attack_bonus_m1000;
	public int defense_bonus_m1000;
	public int intelli_bonus_m1000;
	public int agility_bonus_m1000;
	public int siege_bonus_m1000;
	public UniqData uniqData;
	public Edition edition;
	public StatusPoint statusPoint;
	public Skill[] skills;
	public Bonus[] bonuses;
	public Create create;
	public Present present;
	public SkillUp skillup;
	public SkillLearn skilllearn;
	public Awake awake;

	/// <summary>
	/// The scalar fields are copied first, then each nested object. If this side is null, the
	/// destination field is set to null. Otherwise the destination object is created only when it
	/// is missing and is then filled in place, so outside references to dst.uniqData and the like
	/// keep pointing at current data. dst must not be null.
	/// </summary>
	public void CopyTo( SIM_Monster dst )
	{
		dst.m_id = m_id;
		dst.attack_m1000 = attack_m1000;
		dst.defense_m1000 = defense_m1000;
		dst.intelli_m1000 = intelli_m1000;
		dst.agility_m1000 = agility_m1000;
		dst.siege_m1000 = siege_m1000;
		dst.up_attack_m1000 = up_attack_m1000;
		dst.up_defense_m1000 = up_defense_m1000;
		dst.up_intelli_m1000 = up_intelli_m1000;
		dst.up_agility_m1000 = up_agility_m1000;
		dst.up_siege_m1000 = up_siege_m1000;
		dst.attack_bonus_m1000 = attack_bonus_m1000;
		dst.defense_bonus_m1000 = defense_bonus_m1000;
		dst.intelli_bonus_m1000 = intelli_bonus_m1000;
		dst.agility_bonus_m1000 = agility_bonus_m1000;
		dst.siege_bonus_m1000 = siege_bonus_m1000;

		// Example: if dst.uniqData is already an object that another holder also references, it is
		// overwritten in place, and that holder sees the new level and exp.
		if( uniqData != null )
		{
			if( dst.uniqData == null )
				dst.uniqData = new UniqData();
			uniqData.CopyTo( dst.uniqData );
		}
		else
			dst.uniqData = null;

		if( edition != null )
		{
			if( dst.edition == null )
				dst.edition = new Edition();
			edition.CopyTo( dst.edition );
		}
		else
			dst.edition = null;

		if( statusPoint != null )
		{
			if( dst.statusPoint == null )
				dst.statusPoint = new StatusPoint();
			statusPoint.CopyTo( dst.statusPoint );
		}
		else
			dst.statusPoint = null;

		// An existing dst.skills array of the same length is reused, not replaced. The Skill elements are shared
		// references, not cloned.
		if( skills != null )
		{
			if( dst.skills == null || dst.skills.Length != skills.Length )
				dst.skills = new Skill[ skills.Length ];
			skills.CopyTo( dst.skills, 0 );
		}
		else
			dst.skills = null;

		// bonuses always receives a fresh array, even when dst.bonuses has the same length, but
		// Array.CopyTo copies references, so the Bonus objects themselves are shared with this
		// monster and not cloned.
		if( bonuses != null )
		{
			dst.bonuses = new Bonus[ bonuses.Length ];
			bonuses.CopyTo( dst.bonuses, 0 );
		}
		else
			dst.bonuses = null;

		// Example: if this.create is null and dst.create holds values, dst.create becomes null and
		// the old Create object is dropped rather than cleared.
		if( create != null )
		{
			if( dst.create == null )
				dst.create = new Create();
			create.CopyTo( dst.create );
		}
		else
			dst.create = null;

		if( present != null )
		{
			if( dst.present == null )
				dst.present = new Present();
			present.CopyTo( dst.present );
		}
		else
			dst.present = null;

		if( skillup != null )
		{
			if( dst.skillup == null )
				dst.skillup = new SkillUp();
			skillup.CopyTo( dst.skillup );
		}
		else
			dst.skillup = null;

		if( skilllearn != null )
		{
			if( dst.skilllearn == null )
				dst.skilllearn = new SkillLearn();
			skilllearn.CopyTo( dst.skilllearn );
		}
		else
			dst.skilllearn = null;

		if( awake != null )
		{
			if( dst.awake == null )
				dst.awake = new Awake();
			awake.CopyTo( dst.awake );
		}
		else
			dst.awake = null;
	}
}
