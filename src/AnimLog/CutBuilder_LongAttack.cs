/*
 * Builds the script cut for a ranged attack in two passes over the same command list. The first
 * pass adds a single shot and a single bullet flight, then a hit per damage, plus IN-kind buffers.
 * The second pass adds the text lines, damage reactions, other buffers, heals and fails.
 * m_bActStart links the passes: it records whether any bullet was fired, and that decides the
 * pauses and the skill effect in between.
 */
namespace AnimLog
{
	using System;
	using System.Text;
	using AnimLog.Script;
	
	public class CutBuilder_LongAttack : CutBuilder
	{
		protected Character		m_CurrentActor;
		/// <summary>
		/// Becomes true on the first AttackWhenIdle call, so at most one bullet is added per build.
		/// </summary>
		protected bool m_bActStart;
		protected int m_skillid;

		
		public CutBuilder_LongAttack(int skillid, int attack_type, Cut cut, UnityEngine.Color color, Character actor) :
			base(attack_type, cut, color)
		{
			m_CurrentActor = actor;
			m_skillid = skillid;
		}

		/// <summary>
		/// Only the first call adds a Bullet_Move from the actor to the given target, followed by a
		/// 0.4 second wait. Any later call returns at once. The first command's target therefore
		/// decides where the bullet goes.
		/// </summary>
		private void AttackWhenIdle(Character mns, float rate = 1.0f)
		{
			if ( m_bActStart ){
				return;
			}
			m_bActStart = true;

			Bullet_Move	mv = new Bullet_Move();
			m_CurrentCut.m_Actions.Add(mv);
			mv.m_From.m_Side = m_CurrentActor.m_Side;
			mv.m_From.m_Pos = m_CurrentActor.m_Pos;
			mv.m_To.m_Side = mns.m_Side;
			mv.m_To.m_Pos = mns.m_Pos;
			mv.m_Type = m_AttackType;
			mv.m_Rate = rate;

			PushWaitSecond(0.4f);
		}

		/// <summary>
		/// First pass: the bullet, if not yet fired, flies at this damage's rate, then the hit
		/// plays with the builder's attack type.
		/// </summary>
		public void BuildDamage_1(BaseDamage dam, bool normal)
		{
			AttackWhenIdle(dam.m_Mns, dam.m_DamageRate);

			DamageHit dh = new DamageHit();
			m_CurrentCut.m_Actions.Add(dh);
			dh.m_Who.m_Side = dam.m_Mns.m_Side;
			dh.m_Who.m_Pos = dam.m_Mns.m_Pos;
			dh.m_Type = m_AttackType;
			dh.m_Rate = dam.m_DamageRate;
		}

		/// <summary>
		/// Second pass: Damage uses text 3258 and RDamage uses 3259, and both fill in the target
		/// name and amount. The tie string wraps m_HC in parentheses, so 12 gives "(12)".
		/// </summary>
		public void BuildDamage_2(BaseDamage dam, bool normal)
		{
			if ( normal ){
				string	message = MLTable.GetString(3258);
				message = message.Replace("[MONSTER_01]", dam.m_Mns.GetName());
				message = message.Replace("[VALUE_01]", dam.m_Damage.ToString());
				string tie = string.Format("({0})", dam.m_HC);
				PushMessage(message, tie);
			}else{
				string	message = MLTable.GetString(3259);
				message = message.Replace("[MONSTER_01]", dam.m_Mns.GetName());
				message = message.Replace("[VALUE_01]", dam.m_Damage.ToString());
				string tie = string.Format("({0})", dam.m_HC);
				PushMessage(message, tie);
			}

			DamageReaction dh = new DamageReaction();
			m_CurrentCut.m_Actions.Add(dh);
			dh.m_Who.m_Side = dam.m_Mns.m_Side;
			dh.m_Who.m_Pos = dam.m_Mns.m_Pos;
			dh.m_Damage = dam.m_Damage;
			dh.m_HC = dam.m_HC;
		}

		/// <summary>
		/// BuildBuffer_1 builds IN-kind buffers and BuildBuffer_2 builds all other kinds, so each
		/// buffer is built once, in one of the two passes.
		/// </summary>
		public void	BuildBuffer_1(Buffer buff)
		{
			AttackWhenIdle(buff.m_Mns);

			if ( buff.m_Data.m_Kind == Report.BTL_BUF_ACT_KIND.IN ){
				BuildBuffer(buff);
			}
		}
		public void	BuildBuffer_2(Buffer buff)
		{
			if ( buff.m_Data.m_Kind != Report.BTL_BUF_ACT_KIND.IN ){
				BuildBuffer(buff);
			}
		}

		public void BuildHeal_1(Character mns, int recover)
		{
			AttackWhenIdle(mns);
		}

		public void BuildHeal_2(Character mns, int recover)
		{
			BuildHeal(mns, recover);
		}

		/// <summary>
		/// A fail fires the bullet with rate 0.0.
		/// </summary>
		public void BuildFail_1(Character mns)
		{
			AttackWhenIdle(mns, 0.0f);
		}
		public void BuildFail_2(Character mns)
		{
			BuildFail(mns);
		}


		public override void Build()
		{
			PushParagraph();

			{
				string	message;
				// Skill id 0 uses text 3256; any other id uses 3428.
				if(m_skillid == 0){
					message = MLTable.GetString(3256);
				}else{
					message = MLTable.GetString(3428);
				}
				message = message.Replace("[MONSTER_01]", m_CurrentActor.GetName());
				PushMessage(message);
			}

			PushIndent();

			{
				Attack_Shoot at = new Attack_Shoot();
				m_CurrentCut.m_Actions.Add(at);
				at.m_Who.m_Side = m_CurrentActor.m_Side;
				at.m_Who.m_Pos = m_CurrentActor.m_Pos;
				at.m_Type = m_AttackType;
			}

			PushWaitSecond(0.37f);

			// The first pass skips Message commands; they are only pushed in the second pass.
			for ( int i = 0; i < m_Commands.Count ; i++ ){
				BaseCmd cmd = m_Commands[i];

				if ( cmd is Damage ){
					BuildDamage_1(cmd as Damage, true);
				}else if ( cmd is RDamage ){
					BuildDamage_1(cmd as RDamage, false);
				}else if ( cmd is Buffer ){
					BuildBuffer_1(cmd as Buffer);
				}else if ( cmd is Heal ){
					Heal h = cmd as Heal;
					BuildHeal_1(h.m_Mns, h.m_Recover);
				}else if ( cmd is Fail ){
					Fail f = cmd as Fail;
					BuildFail_1(f.m_Mns);
				}
			}

			// The pauses and the skill effect happen only if some command fired the bullet. The
			// skill effect needs at least two entries in m_Damages.
			if ( m_bActStart ){
				PushWaitSecond(0.20f);

				if(m_Damages.Count >= 2){
					BuildSkillEffect();
				}
				
				PushWaitSecond(0.10f);
			}


			for ( int i = 0; i < m_Commands.Count ; i++ ){
				BaseCmd cmd = m_Commands[i];

				if ( cmd is Damage ){
					BuildDamage_2(cmd as Damage, true);
				}else if ( cmd is RDamage ){
					BuildDamage_2(cmd as RDamage, false);
				}else if ( cmd is Buffer ){
					BuildBuffer_2(cmd as Buffer);
				}else if ( cmd is Heal ){
					Heal h = cmd as Heal;
					BuildHeal_2(h.m_Mns, h.m_Recover);
				}else if ( cmd is Fail ){
					Fail f = cmd as Fail;
					BuildFail_2(f.m_Mns);
				}else if ( cmd is Message ){
					Message m = cmd as Message;
					PushMessage(m.message);
				}
			}

			// After a one-second wait, each entry in m_WSKLBk is built, then each entry in m_Dies,
			// in that order.
			PushWaitSecond(1.0f);
			for ( int ix = 0 ; ix < m_WSKLBk.Count ; ix++ ){
				BuildWSKLBk(m_WSKLBk[ix].m_Mns);
			}

			for ( int ix = 0 ; ix < m_Dies.Count ; ix++ ){
				BuildDie(m_Dies[ix].m_Mns);
			}

			PushWait();
		}
	}
}
