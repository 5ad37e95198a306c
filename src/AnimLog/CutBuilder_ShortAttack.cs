/*
 * Builds the cut for a close attack in two passes over the command list, like the ranged builder.
 * Here the first pass adds one charge toward the first target, followed by one blow, then a hit
 * per damage. After the second pass adds text, reactions, other buffers, heals and fails, the
 * actor moves back to its own side and position. Then WSKLBk and die entries are built.
 */
namespace AnimLog
{
	using System;
	using System.Text;
	using AnimLog.Script;
	
	public class CutBuilder_ShortAttack : CutBuilder
	{
		protected Character		m_CurrentActor;
		/// <summary>
		/// Becomes true after the first charge, so the charge and blow happen once per build.
		/// </summary>
		protected bool m_bActStart;
		protected int m_skillid;


		public CutBuilder_ShortAttack(int skillid, int attack_type, Cut cut, UnityEngine.Color color, Character actor) :
			base(attack_type, cut, color)
		{
			m_CurrentActor = actor;
			m_skillid = skillid;
		}

		/// <summary>
		/// Only the first call adds the charge toward the target at the given rate, a wait, and the
		/// blow, then pauses 0.15 seconds. Damage passes its own rate; buffers, heals and fails
		/// pass 1.0.
		/// </summary>
		private void AttackWhenIdle(Character mns, float rate)
		{
			if ( m_bActStart ){
				return;
			}
			m_bActStart = true;

			Charge	cg = new Charge();
			cg.m_Who.m_Side = m_CurrentActor.m_Side;
			cg.m_Who.m_Pos = m_CurrentActor.m_Pos;
			cg.m_To.m_Side = mns.m_Side;
			cg.m_To.m_Pos = mns.m_Pos;
			cg.m_Rate = rate;

			m_CurrentCut.m_Actions.Add(cg);

			PushWait();

			{
				Attack_Blow	ab = new Attack_Blow();
				m_CurrentCut.m_Actions.Add(ab);
				ab.m_Who.m_Side = m_CurrentActor.m_Side;
				ab.m_Who.m_Pos = m_CurrentActor.m_Pos;
			}

			PushWaitSecond(0.15f);
		}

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
		/// Damage uses text 3258 and RDamage uses 3259; the tie is m_HC in parentheses, such as
		/// "(7)".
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
		/// IN-kind buffers are built in the first pass; the other kinds are built in BuildBuffer_2
		/// in the second pass.
		/// </summary>
		public void	BuildBuffer_1(Buffer buff)
		{
			AttackWhenIdle(buff.m_Mns, 1.0f);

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
			AttackWhenIdle(mns, 1.0f);
		}

		public void BuildHeal_2(Character mns, int recover)
		{
			BuildHeal(mns, recover);
		}

		public void BuildFail_1(Character mns)
		{
			AttackWhenIdle(mns, 1.0f);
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

			// 全ての回避判定を実施
			m_bActStart = false;
			// The flag is reset just above, so each Build call can charge again. Message commands
			// are not handled in this pass.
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

			// The pauses and the skill effect need a charge to have happened. The skill effect
			// also needs two or more entries in m_Damages.
			if ( m_bActStart ){
				PushWaitSecond(0.20f);

				if(m_Damages.Count >= 2){
					BuildSkillEffect();
				}
				
				PushWaitSecond(0.10f);
			}


			// 回避判定後、ダメージ等を実施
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
            PushWaitSecond(0.5f);

			// Moves the actor back to its own side and position after the charge, between two
			// half-second waits.
			PushMoveTo(m_CurrentActor, m_CurrentActor.m_Side, m_CurrentActor.m_Pos);
            PushWaitSecond(0.5f);

            // Each WSKLBk entry is built before any die entry.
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
