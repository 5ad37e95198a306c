/*
 * Builds the cut for one actor's skill or commander command. PushSkill or PushCommand writes the
 * opening for m_CurrentActor. Results are then recorded with the inherited Push methods. Build
 * lays them out: a short pause, one area effect if anything took Damage, each result in recorded
 * order, a longer pause, and then skill breaks and deaths.
 */
using UnityEngine;
using System;

namespace AnimLog
{
	public class CutBuilder_CutIn : CutBuilder
	{
		protected Character				m_CurrentActor;

		public CutBuilder_CutIn( int attack_type, AnimLog.Script.Cut cut, Color color, Character actor ) : base( attack_type, cut, color )
		{
			m_CurrentActor = actor;
		}

		/// <summary>
		/// The order matters: flash and wait come before the caption, and the indent puts the
		/// result lines under that caption. The cut-in and a final wait follow.
		/// </summary>
		public void PushSkill( int skillid )
		{
			Script.ActorFlash flash = new Script.ActorFlash();
			m_CurrentCut.m_Actions.Add( flash );
			flash.m_Who.m_Side = m_CurrentActor.m_Side;
			flash.m_Who.m_Pos = m_CurrentActor.m_Pos;
			
			PushWait();
			PushParagraph();
			string str = MLTable.GetString( MessageID.MESSAGE_COMMAND_SKILL );
			str = str.Replace( STRING_COMMAND.MONSTER_01, m_CurrentActor.GetName() );
			str = str.Replace( STRING_COMMAND.SKILL_01, Report.GetSkillName( skillid ) );
			PushMessage( str );
			PushIndent();

			Script.CutIn_Monster action = new Script.CutIn_Monster();
			m_CurrentCut.m_Actions.Add( action );
			action.m_Who.m_Side = m_CurrentActor.m_Side;
			action.m_Who.m_Pos = m_CurrentActor.m_Pos;
			action.m_SkillID = skillid;

			PushWait();
		}

		public void PushCommand( int commandid )
		{
			PushParagraph();
			string str = MLTable.GetString( MessageID.MESSAGE_COMMAND_COMMAND );
			str = str.Replace( STRING_COMMAND.COMMANDER_01, m_CurrentActor.GetName() );
			str = str.Replace( STRING_COMMAND.COMMAND_01, Report.GetCommanderCommand( commandid ) );
			PushMessage( str );
			PushIndent();
			Script.CutIn_Commander action = new Script.CutIn_Commander();
			m_CurrentCut.m_Actions.Add( action );
			action.m_Side = m_CurrentActor.m_Side;
			action.m_CommandID = commandid;
			PushWait();
		}
		/// <summary>
		/// normal picks the plain damage sentence, otherwise the alternative one used for RDamage.
		/// The hit value goes in the second string, e.g. "(30)" for m_HC 30.
		/// </summary>
		public void BuildDamage( BaseDamage dam, Boolean normal )
		{
			Script.DamageHit hit = new Script.DamageHit();
			m_CurrentCut.m_Actions.Add( hit );
			hit.m_Who.m_Side	= dam.m_Mns.m_Side;
			hit.m_Who.m_Pos		= dam.m_Mns.m_Pos;
			hit.m_Type			= dam.m_Type;
			hit.m_Rate			= dam.m_DamageRate;
			
			if ( normal ) {
				string str	= MLTable.GetString( MessageID.MESSAGE_COMMAND_DAMAGE );
				str = str.Replace( STRING_COMMAND.MONSTER_01, dam.m_Mns.GetName() );
				str = str.Replace( STRING_COMMAND.VALUE_01, dam.m_Damage.ToString() );
				string hc	= String.Format( "({0})", dam.m_HC );
				PushMessage( str, hc );
			}
			else {
				string str	= MLTable.GetString( MessageID.MESSAGE_COMMAND_DAMAGE_ESP );
				str = str.Replace( STRING_COMMAND.MONSTER_01, dam.m_Mns.GetName() );
				str = str.Replace( STRING_COMMAND.VALUE_01, dam.m_Damage.ToString() );
				string hc	= String.Format( "({0})", dam.m_HC );
				PushMessage( str, hc );
			}

			// Queued after the message, carrying the same damage and m_HC values.
			Script.DamageReaction reaction = new Script.DamageReaction();
			m_CurrentCut.m_Actions.Add( reaction );
			reaction.m_Who.m_Side	= dam.m_Mns.m_Side;
			reaction.m_Who.m_Pos	= dam.m_Mns.m_Pos;
			reaction.m_Damage		= dam.m_Damage;
			reaction.m_HC			= dam.m_HC;
		}

		override public void Build()
		{
			PushWaitSecond( 0.25f );
			// The area effect is queued once, before any single hits, and only when at least one
			// Damage was pushed; RDamage alone adds none.
			if( 1 <= m_Damages.Count ) { BuildSkillEffect(); PushWait(); }
		
			for( int i=0;i<m_Commands.Count;i++ )
			{
				BaseCmd cmd = m_Commands[i];
				// Damage and RDamage are sibling types, so each test matches only its own kind.
				// WSklBk and Die records fall through here and are built after the pause.
				if( cmd is Damage ) {
					BuildDamage( cmd as Damage, true );
				}
				else if( cmd is RDamage ) {
					BuildDamage( cmd as RDamage, false );
				}
				else if( cmd is Buffer ) {
					BuildBuffer( cmd as Buffer );
				}
				else if( cmd is Heal ) {
					Heal heal = cmd as Heal;
					BuildHeal( heal.m_Mns, heal.m_Recover );
				}
				else if( cmd is Fail ) {
					Fail fail = cmd as Fail;
					BuildFail( fail.m_Mns );
				}
				else if( cmd is Message ) {
					Message msg = cmd as Message;
					PushMessage( msg.message );
				}
			}
			
			// Skill breaks and then deaths come last, each in its own list order, after a 1.2
			// second pause.
			PushWaitSecond( 1.2f );
			for ( int i=0;i<m_WSKLBk.Count;i++ ) { BuildWSKLBk( m_WSKLBk[i].m_Mns ); }
			for ( int i=0;i<m_Dies.Count;i++ ) { BuildDie( m_Dies[i].m_Mns ); }

			PushWait();
		}
	};
};
