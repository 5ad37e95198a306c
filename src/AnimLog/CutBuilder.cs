/*
 * Base class that turns one step of a battle into a cut; the abstract Build writes Script actions
 * into the cut's m_Actions list in play order. Callers first record results with the virtual Push
 * methods for damage, buffs, heals, failures, deaths and plain text. Each of these appends to a
 * typed list and to m_Commands, which keeps the order they arrived in. Build then reads those
 * lists. It uses the Push helpers for waits, paragraphs and messages, and the Build helpers that
 * pair a localized message with its matching action.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static Report;

namespace AnimLog
{
	public abstract class CutBuilder
	{
		/// <summary>
		/// Effect style handed to the AttackEffect action. It starts at 1 and each PushDamage
		/// overwrites it, so the last damage pushed decides it.
		/// </summary>
		protected int			m_EffectType;
		protected int			m_AttackType;
		/// <summary>
		/// The cut that every Push and Build helper appends to; the builder never replaces it.
		/// </summary>
		protected AnimLog.Script.Cut m_CurrentCut;
		/// <summary>
		/// Color for messages pushed without an explicit color.
		/// </summary>
		protected Color			m_Color;

		/// <summary>
		/// Recorded results subclass BaseCmd so Build can walk m_Commands in order and dispatch by
		/// type tests.
		/// </summary>
		public class BaseCmd
		{
		};
		public class BaseDamage : BaseCmd
		{
			public Character	m_Mns;
			public int			m_Damage;
			public int			m_HC;
			public int			m_Type;
			public float		m_DamageRate;
		};
		/// <summary>
		/// Damage and RDamage hold the same fields but are separate types, so Build can pick a
		/// different message for each.
		/// </summary>
		public class Damage : BaseDamage
		{
		};
		public class RDamage : BaseDamage
		{
		};
		public class Buffer : BaseCmd
		{
			public Character	m_Mns;
			public BufferData	m_Data;
		};
		public class CharaAct : BaseCmd
		{
			public Character	m_Mns;
		};
		/// <summary>
		/// Marker subclasses of CharaAct, told apart only by their type.
		/// </summary>
		public class WSklBk : CharaAct
		{};
		public class Die : CharaAct
		{};
		public class Fail : CharaAct
		{};
		public class Heal : BaseCmd
		{
			public Character		m_Mns;
			public int				m_Recover;
		};
		public class Message : BaseCmd
		{
			public string			message;
		};

		/// <summary>
		/// Each Push command adds its record to m_Commands in arrival order and also to one typed
		/// list below, except PushString, whose Message goes only into m_Commands.
		/// </summary>
		protected List<BaseCmd>				m_Commands		= new List<BaseCmd>();
		protected List<Damage>				m_Damages		= new List<Damage>();
		protected List<RDamage>				m_RDamages		= new List<RDamage>();
		protected List<WSklBk>				m_WSKLBk		= new List<WSklBk>();
		protected List<Die>					m_Dies			= new List<Die>();
		protected List<Fail>				m_Fail			= new List<Fail>();
		protected List<Buffer>				m_Buffers		= new List<Buffer>();
		protected List<Heal>				m_Heals			= new List<Heal>();

		/// <summary>
		/// m_EffectType starts at 1 whatever the attack type, until PushDamage replaces it.
		/// </summary>
		public CutBuilder( int attack_type, AnimLog.Script.Cut cut, Color color)
		{
			m_EffectType = 1;
			m_AttackType = attack_type;
			m_CurrentCut = cut;
			m_Color = color;
		}

		public void PushWaitSecond( float second )
		{
			Script.Wait_Second act = new Script.Wait_Second();
			act.m_Second = second;
			m_CurrentCut.m_Actions.Add( act );
		}

		public void PushWait()
		{
			Script.Wait_Action act = new Script.Wait_Action();
			m_CurrentCut.m_Actions.Add( act );
		}

		public void PushMoveTo( Character who, BTL_SIDE_KIND side, int pos )
		{
			// Side and position are copied out of who into the action's own StagePosition.
			Script.MoveTo act = new Script.MoveTo();
			act.m_Who.m_Side = who.m_Side;
			act.m_Who.m_Pos = who.m_Pos;
			act.m_To.m_Side = side;
			act.m_To.m_Pos = pos;
			m_CurrentCut.m_Actions.Add( act );
		}

		public void PushParagraph()
		{
			Script.Paragraph act = new Script.Paragraph();
			m_CurrentCut.m_Actions.Add( act );
		}

		public void PushIndent()
		{
			Script.Indent act = new Script.Indent();
			m_CurrentCut.m_Actions.Add( act );
		}

		public void PushMessage( string message )
		{
			// Takes the builder's m_Color; derived builders add overloads that take a color.
			Script.Message act = new Script.Message();
			act.m_String = message;
			act.m_Color = m_Color;
			m_CurrentCut.m_Actions.Add( act );
		}
		public void PushMessage( string message, string message2 )
		{
			// message2 fills the second string slot; CutBuilder_CutIn puts a bracketed hit value
			// there.
			Script.Message act = new Script.Message();
			act.m_String = message;
			act.m_String2 = message2;
			act.m_Color = m_Color;
			m_CurrentCut.m_Actions.Add( act );
		}

		public abstract void Build();

		//- Command
		public virtual void PushDamage( Character mns, int damage, int hc, float damagerate, int type )
		{
			// The type argument does not go into the record: it sets the builder-wide
			// m_EffectType, while the record's m_Type comes from the attack type given to the
			// constructor.
			Damage dam		= new Damage();
			dam.m_Mns		= mns;
			dam.m_Damage	= damage;
			dam.m_HC		= hc;
			dam.m_Type		= m_AttackType;
			dam.m_DamageRate = damagerate;
			m_EffectType	= type;
			m_Damages.Add( dam );
			m_Commands.Add( dam );
		}
		/// <summary>
		/// Same as PushDamage except that m_EffectType is left alone; the rate defaults to 1.
		/// </summary>
		public virtual void PushRDamage( Character mns, int damage, int hc, float damagerate = 1 )
		{
			RDamage dam		= new RDamage();
			dam.m_Mns		= mns;
			dam.m_Damage	= damage;
			dam.m_HC		= hc;
			dam.m_Type		= m_AttackType;
			dam.m_DamageRate= damagerate;
			m_RDamages.Add( dam );
			m_Commands.Add( dam );
		}
		public virtual void PushBuff( Character mns, BufferData data )
		{
			Buffer b		= new Buffer();
			b.m_Mns			= mns;
			b.m_Data		= data;
			m_Buffers.Add( b );
			m_Commands.Add( b );
		}
		public virtual void PushDie( Character mns )
		{
			Die die			= new Die();
			die.m_Mns		= mns;
			m_Dies.Add( die );
			m_Commands.Add( die );
		}
		public virtual void PushWSklBk( Character mns )
		{
			WSklBk wsk		= new WSklBk();
			wsk.m_Mns		= mns;
			m_WSKLBk.Add( wsk );
			m_Commands.Add( wsk );
		}
		public virtual void PushMFail( Character mns )
		{
			Fail mfail		= new Fail();
			mfail.m_Mns		= mns;
			m_Fail.Add( mfail );
			m_Commands.Add( mfail );
		}
		public virtual void PushMHel( Character mns, int recover )
		{
			Heal heal		= new Heal();
			heal.m_Mns		= mns;
			heal.m_Recover	= recover;
			m_Heals.Add( heal );
			m_Commands.Add( heal );
		}
		public virtual void PushString( string message )
		{
			// Plain text is kept only in m_Commands, so it keeps its place between the other
			// results.
			Message msg		= new Message();
			msg.message		= message;
			m_Commands.Add( msg );
		}

		//- BuildFunc
		public virtual void BuildFail( Character mns )
		{
			// Each Build helper pushes the localized message first, with the character's name put
			// in for MONSTER_01, and then queues the matching action.
			string szMessage = MLTable.GetString( MessageID.MESSAGE_COMMAND_FAIL );
			szMessage = szMessage.Replace( STRING_COMMAND.MONSTER_01, mns.GetName() );
			PushMessage( szMessage );
			// The action is a reference, so filling m_Who after Add still sets the queued object.
			Script.Fail fail = new Script.Fail();
			m_CurrentCut.m_Actions.Add( fail );
			fail.m_Who.m_Side	= mns.m_Side;
			fail.m_Who.m_Pos	= mns.m_Pos;
		}
		public virtual void BuildWSKLBk( Character mns )
		{
			string szMessage = MLTable.GetString( MessageID.MESSAGE_COMMAND_WSKLBK );
			szMessage = szMessage.Replace( STRING_COMMAND.MONSTER_01, mns.GetName() );
			PushMessage( szMessage );
			Script.WSklBk wsk = new Script.WSklBk();
			m_CurrentCut.m_Actions.Add( wsk );
			wsk.m_Who.m_Side	= mns.m_Side;
			wsk.m_Who.m_Pos		= mns.m_Pos;
		}
		public virtual void BuildDie( Character mns )
		{
			string szMessage = MLTable.GetString( MessageID.MESSAGE_COMMAND_DIE );
			szMessage = szMessage.Replace( STRING_COMMAND.MONSTER_01, mns.GetName() );
			PushMessage( szMessage );
			Script.Die die = new Script.Die();
			m_CurrentCut.m_Actions.Add( die );
			die.m_Who.m_Side	= mns.m_Side;
			die.m_Who.m_Pos		= mns.m_Pos;
		}
		public virtual void BuildHeal( Character mns, int recover )
		{
			string szMessage = MLTable.GetString( MessageID.MESSAGE_COMMAND_HEAL2 );
			szMessage = szMessage.Replace( STRING_COMMAND.MONSTER_01, mns.GetName() );
			// recover fills both the message text and the Heal action, so the number shown and the
			// effect agree.
			szMessage = szMessage.Replace( STRING_COMMAND.VALUE_01, recover.ToString() );
			PushMessage( szMessage );
			Script.Heal heal = new Script.Heal();
			m_CurrentCut.m_Actions.Add( heal );
			heal.m_Who.m_Side	= mns.m_Side;
			heal.m_Who.m_Pos	= mns.m_Pos;
			heal.m_Recover		= recover;
		}
		public virtual void BuildBuffer( Buffer buff )
		{
			// EffectString returns an empty string for kinds 7 and 8, which skips the message but
			// still queues the MBuffer action.
			string str = EffectString( buff.m_Mns.GetName(), (int)buff.m_Data.m_Type, (int)buff.m_Data.m_Kind, buff.m_Data.m_Val );
			if ( 0 < str.Length ) { PushMessage( str ); }
			Script.MBuffer mb = new Script.MBuffer();
			m_CurrentCut.m_Actions.Add( mb );
			mb.m_Who.m_Side	= buff.m_Mns.m_Side;
			mb.m_Who.m_Pos	= buff.m_Mns.m_Pos;
			mb.m_Data		= buff.m_Data;
		}
		/// <summary>
		/// Builds the buff description. type picks a localized type name, and kind picks the
		/// sentence that wraps it. The name and type name replace MONSTER_01 and KIND_01.
		/// </summary>
		public string EffectString( string monstername, int type, int kind, int val )
		{
			// Clamping keeps type inside the 47-entry table below, e.g. -1 becomes 0 and 60
			// becomes 46.
			type = Math.Max( type, 0 );
			type = Math.Min( type, 46 );
			ushort[] effmsg_type =
			{
				3261,	3262,	3263,	3264,	3265,	3266,	3267,	3268,
				3269,	3270,	3271,	3429,	3421,
				3422,	3423,	3424,	3425,
				3426,	3427,	3430,	3431,	3432,
				3433,	3434,	3435,	3436,	3437,
				3438,	3439,	3440,	3441,
				3442,	3443,	3444,	3445,
				3446,	3447,	3448,	3449,	3450,
				3451,	3452,	3453,	3454,	3455,
				3456,	3457,
			};
			string typename = MLTable.GetString( effmsg_type[type] );

			kind = Math.Max( kind, 0 );
			// kind is clamped to 0..8, and 7 and 8 return early, so the seven-entry tables below
			// are only indexed with 0..6.
			kind = Math.Min( kind, 8 );
			if ( kind == 7 || kind == 8 ) { return string.Empty; }
			string str;
			// Types below 7 use their own sentence table, and there kinds 1 and 6 also put a value
			// into the sentence.
			if ( type < 7 )
			{
				ushort[] str_kind =
				{
					3273,	3273,	3281,	3282,
					3283,	3284,	3273,
				};
				if ( kind == 1 || kind == 6 )
				{
					// The value is shown as its absolute value divided by 1000, e.g. -2500 becomes
					// 2.5. Kind 1 takes the heal sentence and kind 6 the damage-buff one.
					float fval = (float)Math.Abs(val);	//!< 値を得る
					fval /= 1000f;
					string msg = MLTable.GetString( kind == 1 ? MessageID.EFFECT_HEAL_STR : MessageID.EFFECT_DAMAGE_BUFF_STR );
					msg = msg.Replace( STRING_COMMAND.MONSTER_01, monstername );
					msg = msg.Replace( STRING_COMMAND.KIND_01, typename );
					msg = msg.Replace( STRING_COMMAND.VALUE_01, fval.ToString() );
					str = msg;
				}
				else
				{
					string msg = MLTable.GetString( str_kind[kind] );
					msg = msg.Replace( STRING_COMMAND.MONSTER_01, monstername );
					msg = msg.Replace( STRING_COMMAND.KIND_01, typename );
					str = msg;
				}
			}
			else
			{
				ushort[] str_kind =
				{
					3273,	3274,
					3275,	3276,	3277,
					3278,	3274,
				};
				string msg = MLTable.GetString( str_kind[kind] );
				msg = msg.Replace( STRING_COMMAND.MONSTER_01, monstername );
				msg = msg.Replace( STRING_COMMAND.KIND_01, typename );
				str = msg;
			}
			return str;
		}

		//! @brief スキルのエフェクトを演出に含める
		//! 射程制御とかはここで行う
		public void BuildSkillEffect()
		{
			// Only damages in the last run of one side count, because a change of side resets
			// count and mods. E.g. one hit on ATTACK at position 1, then two on another side at
			// positions 2 and 4, gives that other side with mods 6 and count 2. With no damages it
			// queues ATTACK, mods 0 and count 0.
			BTL_SIDE_KIND side = BTL_SIDE_KIND.ATTACK;
			int mods = 0;
			int count = 0;
			for ( int i=0;i<m_Damages.Count;i++ )
			{
				if ( side != m_Damages[i].m_Mns.m_Side ) { count = 0; mods = 0; } //!< リセットキー
				side = m_Damages[i].m_Mns.m_Side;
				mods |= m_Damages[i].m_Mns.m_Pos;
				count++;
			}

			Script.AttackEffect se = new Script.AttackEffect();
			m_CurrentCut.m_Actions.Add( se );
			se.m_Count		= count;
			se.m_Pos.m_Side	= side;
			se.m_Pos.m_Pos	= mods;
			se.m_EffectType = m_EffectType;
		}
	};
};
