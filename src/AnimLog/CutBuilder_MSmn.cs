/*
 * Builds a cut from the command list in a single pass, with no actor animation. Each damage adds
 * its hit, text line and reaction together. It then waits, builds entries from m_WSKLBk and the
 * dies, and returns without output when there are no commands.
 */
namespace AnimLog
{
	using System;
	using System.Text;
	using AnimLog.Script;
	
	public class CutBuilder_MSmn : CutBuilder
	{
		protected Character		m_CurrentActor;
		
		/// <summary>
		/// Passes -1 as the attack type; BuildDamage reads each damage's own m_Type instead.
		/// </summary>
		public CutBuilder_MSmn(Cut cut, UnityEngine.Color color, Character actor) :
			base(-1, cut, color)
		{
			m_CurrentActor = actor;
		}
	
		/// <summary>
		/// Hit, message and reaction are added back to back in this order. Damage uses text 3258
		/// and RDamage uses 3259, with the tie written as m_HC in parentheses.
		/// </summary>
		public void BuildDamage(BaseDamage dam, bool normal)
		{
			DamageHit dh = new DamageHit();
			m_CurrentCut.m_Actions.Add(dh);
			dh.m_Who.m_Side = dam.m_Mns.m_Side;
			dh.m_Who.m_Pos = dam.m_Mns.m_Pos;
			dh.m_Type = dam.m_Type;
			dh.m_Rate = dam.m_DamageRate;
			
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

			DamageReaction dr = new DamageReaction();
			m_CurrentCut.m_Actions.Add(dr);
			dr.m_Who.m_Side = dam.m_Mns.m_Side;
			dr.m_Who.m_Pos = dam.m_Mns.m_Pos;
			dr.m_Damage = dam.m_Damage;
			dr.m_HC = dam.m_HC;
		}

		private bool	ExistAction()
		{
			if ( m_Commands.Count > 0 ){
				return true;
			}
			return false;
		}

		/// <summary>
		/// An empty m_Commands list returns before any paragraph or wait is pushed, so the cut gets
		/// nothing.
		/// </summary>
		public override void Build()
		{
			if ( !ExistAction() ){
				return;
			}

			PushParagraph();

			PushWaitSecond(0.25f);

			for ( int i = 0; i < m_Commands.Count ; i++ ){
				BaseCmd cmd = m_Commands[i];

				if ( cmd is Damage ){
					BuildDamage(cmd as Damage, true);
				}else if ( cmd is RDamage ){
					BuildDamage(cmd as RDamage, false);
				}else if ( cmd is Buffer ){
					BuildBuffer(cmd as Buffer);
				}else if ( cmd is Heal ){
					Heal h = cmd as Heal;
					BuildHeal(h.m_Mns, h.m_Recover);
				}else if ( cmd is Fail ){
					Fail f = cmd as Fail;
					BuildFail(f.m_Mns);
				}else if ( cmd is Message ){
					Message m = cmd as Message;
					PushMessage(m.message);
				}
			}


			// The 1.2 second pause comes after every command's output and before the WSKLBk and
			// die entries.
			PushWaitSecond(1.2f);
			for ( int i = 0 ; i < m_WSKLBk.Count ; i++ ){
				BuildWSKLBk(m_WSKLBk[i].m_Mns);
			}

			for ( int i = 0 ; i < m_Dies.Count ; i++ ){
				BuildDie(m_Dies[i].m_Mns);
			}
			PushWait();
		}
	}
}
