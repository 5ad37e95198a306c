/*
 * Turns a battle report, given as coded entries split into string arrays, into display lines with
 * an indentation level, a colour and the monster or commander involved. Each Sentence_* class
 * handles the code returned by Code() and needs NumArgument() values after arguments[0]. Accept
 * drops shorter entries and otherwise calls AcceptImp, which builds a localized message through
 * MLTable and Report and pushes it into the shared SentenceContext. The context tracks the turn,
 * the current actor (white or red) and the indentation column, and must be Setup first. Paragraph
 * sentences indent the lines after them until the next SetActor.
 */
using System;
using System.Collections.Generic;

namespace ReportParseBattleBase
{
	/// <summary>
	/// Pairs a code string with the number of arguments its entries carry.
	/// </summary>
	public class CodeDefine
	{
		public string	m_Code;
		public int		m_NumArg;

		public CodeDefine( string code ,int numArg )
		{
			m_Code = code;
			m_NumArg = numArg;
		}
	}
}

namespace ReportParseBattle
{
	/// <summary>
	/// One display line: layerLevel is the column when it was pushed, message2 is set only by the
	/// damage sentences here, and monster or commander stays null unless a sentence sets it.
	/// </summary>
	public class ParseResult
	{
		public string							message;
		public string							message2;
		public int								layerLevel;
		public ReportParse.Monster				monster;
		public ReportParse.Commander			commander;
		public UnityEngine.Color				col = UnityEngine.Color.white;
	}

	/// <summary>
	/// Shared state for one pass over a report; every sentence given the same Context writes into
	/// the same result list.
	/// </summary>
	public class SentenceContext
	{
		//----
		protected Report.BTL_SIDE_KIND		m_PlayerSide;
		protected int						m_CurrentTurn;
		protected bool						m_TurnStartUp;
		protected List<ParseResult>			m_Result;
		/// <summary>
		/// Decides the colour of new lines through GetColor; null means white.
		/// </summary>
		protected ReportParse.Character		m_CurrentActor;
		/// <summary>
		/// Indentation level for new lines; SetActor resets it to 0, and a paragraph sentence
		/// raises it after its own line.
		/// </summary>
		protected int						m_CurrentColum;

		//----
		public SentenceContext()
		{
		}

		/// <summary>
		/// Must run before any PushResult, because it creates the result list; side is the player's
		/// side that GetColor compares against.
		/// </summary>
		public void Setup( Report.BTL_SIDE_KIND side )
		{
			m_PlayerSide	= side;
			m_CurrentActor	= null;
			m_CurrentTurn	= 0;
			m_TurnStartUp	= true;
			m_CurrentColum	= 0;
			m_Result		= new List<ParseResult>();
		}

		/// <summary>
		/// Resets the same fields as Setup but sets the result list to null, so Setup must run
		/// again before anything is pushed.
		/// </summary>
		public void Clear()
		{
			m_CurrentActor	= null;
			m_CurrentTurn	= 0; 
			m_TurnStartUp	= true;
			m_CurrentColum	= 0; 
			m_Result		= null;
		}

		public List<ParseResult>		GetResult()
		{
			return m_Result;
		}

		public void			SetTurn( int turn )
		{
			m_CurrentTurn = turn;
		}

		public int			GetCurrentTurn()
		{
			return m_CurrentTurn;
		}

		public void			SetActor( ReportParse.Character actor )
		{
			m_CurrentActor	= actor;
			m_CurrentColum	= 0;
		}

		public void			AddColum()
		{
			m_CurrentColum++;
		}

		public int			GetCurrentColum()
		{
			return m_CurrentColum;
		}

		/// <summary>
		/// Lines with no actor and lines whose actor is on the player's side are white; lines from
		/// the other side are red.
		/// </summary>
		public UnityEngine.Color GetColor()
		{
			if( m_CurrentActor == null )
			{
				return UnityEngine.Color.white;
			}
			
			return ( m_CurrentActor.m_Side == m_PlayerSide ) ? UnityEngine.Color.white : UnityEngine.Color.red;
		}

		public	void		PushResult( ParseResult ret )
		{
			m_Result.Add( ret );
		}

		/// <summary>
		/// Takes indentation and colour from the current state, adds the line and also returns it
		/// so callers can attach a monster or commander.
		/// </summary>
		public ParseResult	PushResult( string message )
		{
			ParseResult ret = new ParseResult();
			ret.message			= message;
			ret.layerLevel		= m_CurrentColum;
			ret.col	= GetColor();

			PushResult( ret );

			return ret;
		}

		/// <summary>
		/// Same as the overload above, but the caller picks the colour instead of GetColor.
		/// </summary>
		public ParseResult	PushResult( string message, UnityEngine.Color color )
		{
			ParseResult ret = new ParseResult();
			ret.message			= message;
			ret.layerLevel		= m_CurrentColum;
			ret.col	= color;

			PushResult( ret );

			return ret;
		}

		/// <summary>
		/// Clears the actor so the heading starts at column 0. It then pushes a blank line, the
		/// turn heading in yellow and another blank line; at turn 3, [VALUE_01] becomes "3".
		/// </summary>
		public void	ToTurnStart()
		{
			m_TurnStartUp	= true;
			SetActor( null ); 
			PushResult( " " );
			string msg = MLTable.GetString( 3297 );
			msg = msg.Replace( "[VALUE_01]", m_CurrentTurn.ToString() );
			PushResult( msg, UnityEngine.Color.yellow );
			PushResult( " " );
		}

		public void ActMonster()
		{
		}
	}


	/// <summary>
	/// Base for one report code; Context must be assigned before Accept is called.
	/// </summary>
	public class SentenceBase
	{
		public SentenceContext	Context;


		//----
		public SentenceBase()
		{
		}

		public virtual string	Code()
		{
			return "NULL";
		}

		public virtual int		NumArgument()
		{
			return 0;
		}

		public virtual bool		Paragraph()
		{
			return false;
		}

		/// <summary>
		/// arguments[0] is not counted in NumArgument, so an entry needs NumArgument()+1 elements.
		/// With NumArgument 3, an array of length 3 is dropped silently and one of length 4 or more
		/// is handled.
		/// </summary>
		public void				Accept( string[] arguments )
		{
			if( arguments.Length < NumArgument() + 1 )
			{
				return;
			}

			AcceptImp( arguments );
		}

		/// <summary>
		/// The default pushes arguments[0] as the text.
		/// </summary>
		public virtual void		AcceptImp( string[] arguments )
		{
			PushResult( arguments[0] );
		}
	
		/// <summary>
		/// After pushing, a paragraph sentence raises the column so the following lines sit one
		/// level deeper.
		/// </summary>
		protected ParseResult	PushResult( string message)
		{
			ParseResult result = Context.PushResult( message );

			if( Paragraph() )
			{
				Context.AddColum();
			}

			return result;
		}

		protected ParseResult	PushResult( string message, UnityEngine.Color color )
		{
			ParseResult result = Context.PushResult( message, color );

			if( Paragraph() )
			{
				Context.AddColum();
			}

			return result;
		}
	}


	public class Sentence_STRING : SentenceBase
	{
		public Sentence_STRING() {}

		public override string	Code()
		{
			return "STRING";
		}
		
		public override int		NumArgument()
		{
			return 1;
		}
	
		/// <summary>
		/// Joins every argument after the code, removing "&lt;BR&gt;" and adding a space after
		/// each; {"STRING", "a&lt;BR&gt;", "b"} gives "a b ".
		/// </summary>
		public override void		AcceptImp( string[] arguments )
		{
			string message = string.Empty;
			
			for( int i = 1; i < arguments.Length; ++i )
			{
				string tmp = arguments[i];
				tmp = tmp.Replace( "<BR>", string.Empty );
				
				message += tmp + " ";
			}

			PushResult( message );
		}
	}


	public class Sentence_TURN : SentenceBase
	{
		public Sentence_TURN() {}

		public override string	Code()
		{
			return "TURN";
		}
		
		public override int		NumArgument()
		{
			return 2;
		}
	
		/// <summary>
		/// arguments[2] becomes the current turn before the check. Turn 0 pushes a yellow heading
		/// and leaves the actor alone. For later turns, the turn heading appears only when
		/// arguments[1] parses to 0. int.Parse throws on non-numeric text.
		/// </summary>
		public override void		AcceptImp( string[] arguments )
		{
			Context.SetTurn( int.Parse( arguments[2] ) );

			if( Context.GetCurrentTurn() == 0 )
			{
				string message = MLTable.GetString( 3294 );
				PushResult( message, UnityEngine.Color.yellow );
			}
			else
			{
				if( int.Parse( arguments[1] ) == 0 )
				{
					Context.ToTurnStart();
				}
			}
		}
	}

	public class Sentence_M_SMN : SentenceBase
	{
		public Sentence_M_SMN() {}

		public override string	Code()
		{
			return "M-SMN";
		}
		
		public override int		NumArgument()
		{
			return 4;
		}
		
		/// <summary>
		/// The summoned monster becomes the actor even when no line is pushed after turn 0.
		/// </summary>
		public override void		AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon = new ReportParse.Monster();
			mon.ID			= arguments[1];
			mon.Side		= arguments[2];
			mon.Position	= arguments[3];
			Context.SetActor( mon );

			if( Context.GetCurrentTurn() == 0 )
			{
				string message = MLTable.GetString( 3254 );
				message = message.Replace( "[MONSTER_01]", mon.GetString() );
				PushResult( message );
			}
			else
			{//スキル発動時に通知
			}
		}
	}

	public class Sentence_C_SKL : SentenceBase
	{
		public Sentence_C_SKL() {}

		public override string	Code()
		{
			return "C-SKL";
		}
		
		public override int		NumArgument()
		{
			return 3;
		}

		public override bool Paragraph() { return true; }

		private void				PushEffect( int commandid )
		{
			PushResult( Report.GetCommanderCommandMessage( commandid ) );
		}
	
		/// <summary>
		/// The commander becomes the actor and, as a paragraph, indents the lines that follow. The
		/// parsed command number fills [COMMAND_01] through Report.GetCommanderCommand.
		/// </summary>
		public override void		AcceptImp( string[] arguments )
		{
			ReportParse.Commander commander = new ReportParse.Commander();
			commander.ID = arguments[1];
			commander.Side = arguments[2];
			int command = int.Parse( arguments[3] );
			Context.SetActor( commander );

			string message = MLTable.GetString( 3255 );
			message = message.Replace( "[COMMANDER_01]", commander.GetString() );
			message = message.Replace( "[COMMAND_01]", Report.GetCommanderCommand( command ) );
			ParseResult res = PushResult( message );
			res.commander = commander;
		}
	}
	
	public class Sentence_M_SKL : SentenceBase
	{
		public Sentence_M_SKL() {}

		public override string	Code()
		{
			return "M-SKL";
		}
		
		public override int		NumArgument()
		{
			return 4;
		}

		public override bool Paragraph() { return true; }

		/// <summary>
		/// The monster becomes the actor, and as a paragraph its skill line indents what follows
		/// until the next SetActor.
		/// </summary>
		public override void		AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon = new ReportParse.Monster();
			mon.ID			= arguments[1];
			mon.Side		= arguments[2];
			mon.Position	= arguments[3];
			Context.SetActor( mon );

			int skill = int.Parse( arguments[4] );

			string message;
			// Skill 0 and skill 1 have their own templates with only the monster name; any other
			// value also fills [SKILL_01] from Report.GetSkillName.
			if( skill == 0 )
			{
				message = MLTable.GetString( 3256 );
				message = message.Replace( "[MONSTER_01]", mon.GetString() );
			}
			else if( skill == 1 ) //1:移動
			{
			    message = MLTable.GetString( 3428 );
			    message = message.Replace( "[MONSTER_01]", mon.GetString() );
			}
			else
			{
				message = MLTable.GetString( 3257 );
				message = message.Replace( "[MONSTER_01]", mon.GetString() );
				message = message.Replace( "[SKILL_01]", Report.GetSkillName( skill ) );
			}
			ParseResult res = PushResult( message );
			res.monster = mon;
		}
	}

	public class Sentence_M_DMG : SentenceBase
	{
		public Sentence_M_DMG() {}

		public override string	Code()
		{
			return "M-DMG";
		}
		
		public override int		NumArgument()
		{
			return 5;
		}
		
		/// <summary>
		/// Does not change the actor, so colour and indentation follow the line that started the
		/// group. arguments[4] fills [VALUE_01], and arguments[5] goes to message2 in parentheses,
		/// e.g. "(120)".
		/// </summary>
		public override void		AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon	= new ReportParse.Monster();
			mon.ID					= arguments[1];
			mon.Side				= arguments[2];
			mon.Position			= arguments[3];
		
			string message = MLTable.GetString( 3258 );
			message = message.Replace( "[MONSTER_01]", mon.GetString() );
			message = message.Replace( "[VALUE_01]", arguments[4] );
			ParseResult res = PushResult( message );
			res.message2 = string.Format( "({0})", arguments[5] );
			res.monster = mon;
		}
	}

	public class Sentence_M_RDMG : SentenceBase
	{
		public Sentence_M_RDMG() {}

		public override string	Code()
		{
			return "M-RDMG";
		}
		
		public override int		NumArgument()
		{
			return 5;
		}
		
		/// <summary>
		/// Same shape as M-DMG with a different template; the actor is left unchanged.
		/// </summary>
		public override void		AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon	= new ReportParse.Monster();
			mon.ID					= arguments[1];
			mon.Side				= arguments[2];
			mon.Position			= arguments[3];
		
			string message = MLTable.GetString( 3259 );
			message = message.Replace( "[MONSTER_01]", mon.GetString() );
			message = message.Replace( "[VALUE_01]", arguments[4] );
			ParseResult res = PushResult( message );
			res.message2 = string.Format( "({0})", arguments[5] );
			res.monster = mon;
		}
	}
	
	public class Sentence_M_HEL : SentenceBase
	{
		public Sentence_M_HEL() {}

		public override string	Code()
		{
			return "M-HEL";
		}
		
		public override int		NumArgument()
		{
			return 4;
		}
		
		/// <summary>
		/// Like the damage lines, keeps the current actor and indentation; arguments[4] is inserted
		/// as given.
		/// </summary>
		public override void		AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon	= new ReportParse.Monster();
			mon.ID					= arguments[1];
			mon.Side				= arguments[2];
			mon.Position			= arguments[3];
		
			string message = MLTable.GetString( 3260 );
			message = message.Replace( "[MONSTER_01]", mon.GetString() );
			message = message.Replace( "[VALUE_01]", arguments[4] );
			ParseResult res = PushResult( message );
			res.monster = mon;
		}
	}

	public class Sentence_M_BUFF : SentenceBase
	{
		public Sentence_M_BUFF()
		{
		}

		public override string Code()
		{
			return "M-BUFF";
		}

		public override int NumArgument()
		{
			return 6;
		}

		/// <summary>
		/// Clamps type to 0..46 and kind to 0..8 so every table index is in range; kind 7 or 8
		/// gives an empty string. For type below 7 with kind 1 or 6, the value is printed as its
		/// absolute value divided by 1000, so val -2500 gives "2.5". Every other combination uses a
		/// template with only the monster name and the effect name.
		/// </summary>
		private string EffectString( string monstername, int type, int kind, int val )
		{
			type = Math.Max( type, 0 );
			type = Math.Min( type, 46 );

			ushort[] stateString = 
			{
				3261, 3262, 3263, 3264, 3265, 3266, 3267, 3268, 3269, 3270, 3271, 3429,
				3421, 3422, 3423, 3424, 3425, 3426, 3427, 3430, 3431, 3432, 3433, 3434,
				3435, 3436, 3437, 3438, 3439, 3440, 3441, 3442, 3443, 3444, 3445, 3446,
				3447, 3448, 3449, 3450, 3451, 3452, 3453, 3454, 3455, 3456, 3457,
            };
			string ret = MLTable.GetString( stateString[ type ] );

			kind	= Math.Max( kind, 0 );
			kind	= Math.Min( kind, 8 );
			
			if( kind == 7 || kind == 8 )
			{
				return string.Empty;
			}

			if( type < 7 )
			{
				ushort[]  DefParsonalString = 
				{
					3273, 3273, 3281, 3282, 3283, 3284, 3273, 3273, 3273,
				};
			
				if( kind == 1 || kind == 6 )
				{
					float valFloat = Math.Abs( val );
					valFloat /= 1000.0f;
					string temp;
				
					if( kind == 1 )
					{
						temp = MLTable.GetString( 3279 );
					}
					else
					{
						temp = MLTable.GetString( 3280 );
					}
					
					temp = temp.Replace( "[MONSTER_01]", monstername );
					temp = temp.Replace( "[KIND_01]", ret );
					temp = temp.Replace( "[VALUE_01]", valFloat.ToString() );
					ret = temp;
					
					return ret;
				}
				string retMod = MLTable.GetString( DefParsonalString[ kind ] );
				retMod = retMod.Replace( "[MONSTER_01]", monstername );
				retMod = retMod.Replace( "[KIND_01]", ret );
		
				return retMod;
			}
		
			ushort[]  valString = 
			{
				3273, 3274, 3275, 3276, 3277, 3278, 3273, 3273, 3273,
			};
			string retVal = MLTable.GetString( valString[ kind ] );
			retVal = retVal.Replace( "[MONSTER_01]", monstername );
			retVal = retVal.Replace( "[KIND_01]", ret );
			return retVal;
		}

		public override void AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon = new ReportParse.Monster();
			mon.ID = arguments[1];
			mon.Side = arguments[2];
			mon.Position = arguments[3];
			int kind = int.Parse( arguments[4] );
			int type = int.Parse( arguments[5] );
			int val = int.Parse( arguments[6] );

			// An empty text means no line is pushed for this entry.
			string message = EffectString( mon.GetString(), type, kind, val );

			if( message.Length <= 0 )
			{
				return;
			}
			ParseResult result = PushResult( message );
			result.monster = mon;
		}
	}

		public class Sentence_M_WSKL_BK : SentenceBase
		{
				public Sentence_M_WSKL_BK() { }

				public override string Code()
				{
						return "M-WSKL_BK";
				}

				public override int NumArgument()
				{
						return 3;
				}

		/// <summary>
		/// Pushes a line for the monster without changing the actor.
		/// </summary>
		public override void AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon	= new ReportParse.Monster();
			mon.ID					= arguments[1];
			mon.Side				= arguments[2];
			mon.Position			= arguments[3];
			
			string message = MLTable.GetString( 3285 );
			message = message.Replace( "[MONSTER_01]", mon.GetString() );
			ParseResult res = PushResult( message );
			res.monster	= mon;
		}
	}

	public class Sentence_M_MISS : SentenceBase
	{
		public Sentence_M_MISS() {}

		public override string	Code()
		{
			return "M-MISS";
		}
		
		public override int		NumArgument()
		{
			return 3;
		}
		
		public override void		AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon	= new ReportParse.Monster();
			mon.ID					= arguments[1];
			mon.Side				= arguments[2];
			mon.Position			= arguments[3];
			// The missing monster becomes the actor, so this line and the ones after it take its
			// side's colour and start at column 0.
			Context.SetActor( mon );
		
			string message = MLTable.GetString( 3286 );
			message = message.Replace( "[MONSTER_01]", mon.GetString() );
			ParseResult res = PushResult( message );
			res.monster = mon;
		}
	}

	public class Sentence_M_KILL : SentenceBase
	{
		public Sentence_M_KILL() {}

		public override string	Code()
		{
			return "M-KILL";
		}
		
		public override int		NumArgument()
		{
			return 3;
		}
		
		/// <summary>
		/// Keeps the current actor, so the line stays under the action that caused it.
		/// </summary>
		public override void		AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon	= new ReportParse.Monster();
			mon.ID					= arguments[1];
			mon.Side				= arguments[2];
			mon.Position			= arguments[3];
		
			string message = MLTable.GetString( 3287 );
			message = message.Replace( "[MONSTER_01]", mon.GetString() );
			ParseResult res = PushResult( message );
			res.monster = mon;
		}
	}

	public class Sentence_M_WAIT : SentenceBase
	{
		public Sentence_M_WAIT() {}

		public override string	Code()
		{
			return "M-WAIT";
		}
		
		public override int		NumArgument()
		{
			return 3;
		}
		
		/// <summary>
		/// The waiting monster becomes the actor and resets the indentation.
		/// </summary>
		public override void		AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon	= new ReportParse.Monster();
			mon.ID					= arguments[1];
			mon.Side				= arguments[2];
			mon.Position			= arguments[3];
			Context.SetActor( mon );
		
			string message = MLTable.GetString( 3288 );
			message = message.Replace( "[MONSTER_01]", mon.GetString() );
			ParseResult res = PushResult( message );
			res.monster = mon;
		}
	}

	public class Sentence_M_FAIL : SentenceBase
	{
		public Sentence_M_FAIL() {}

		public override string	Code()
		{
			return "M-FAIL";
		}
		
		public override int		NumArgument()
		{
			return 3;
		}
		
		/// <summary>
		/// Keeps the current actor and indentation.
		/// </summary>
		public override void		AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon	= new ReportParse.Monster();
			mon.ID					= arguments[1];
			mon.Side				= arguments[2];
			mon.Position			= arguments[3];
		
			string message = MLTable.GetString( 3289 );
			message = message.Replace( "[MONSTER_01]", mon.GetString() );
			ParseResult res = PushResult( message );
			res.monster = mon;
		}
	}

	public class Sentence_M_STN : SentenceBase
	{
		public Sentence_M_STN() {}

		public override string	Code()
		{
			return "M-STN";
		}
		
		public override int		NumArgument()
		{
			return 3;
		}
		
		/// <summary>
		/// The monster becomes the actor before its line is pushed, so the colour follows its own
		/// side.
		/// </summary>
		public override void		AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon	= new ReportParse.Monster();
			mon.ID					= arguments[1];
			mon.Side				= arguments[2];
			mon.Position			= arguments[3];
			Context.SetActor( mon );
		
			string message = MLTable.GetString( 3290 );
			message = message.Replace( "[MONSTER_01]", mon.GetString() );
			ParseResult res = PushResult( message );
			res.monster = mon;
		}
	}


	public class Sentence_BTL_END : SentenceBase
	{
		public Sentence_BTL_END() {}

		public override string	Code()
		{
			return "BTL_END";
		}
		
		public override int		NumArgument()
		{
			return 1;
		}

		/// <summary>
		/// Pushes an empty line with the current indentation and colour.
		/// </summary>
		public override void		AcceptImp( string[] arguments )
		{
			PushResult( string.Empty );
		}
	}

	public class Sentence_STRING_SMN : SentenceBase
	{
		public Sentence_STRING_SMN() {}

		public override string	Code()
		{
			return "STRING_SMN";
		}
		
		public override int		NumArgument()
		{
			return 4;
		}

		public override void		AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon	= new ReportParse.Monster();
			mon.ID					= arguments[1];
			mon.Side				= arguments[2];
			mon.Position			= arguments[3];

			// Text is every argument from index 4 on, with "<BR>" removed and a space after each.
			string message = string.Empty;
			for( int i = 4; i < arguments.Length; ++i )
			{
				string tmp = arguments[i];
				tmp = tmp.Replace( "<BR>", string.Empty );
				
				message += tmp + " ";
			}

			// The monster becomes the actor only at column 0, so inside an indented paragraph the
			// line keeps the paragraph's indentation and colour.
			if( Context.GetCurrentColum() == 0 )
			{
				Context.SetActor( mon ); 
			}
			
			ParseResult res = PushResult( message );
			res.monster = mon;
		}
	}

	public class Sentence_M_REC : SentenceBase
	{
		public Sentence_M_REC() {}

		public override string	Code()
		{
			return "M-REC";
		}
		
		public override int		NumArgument()
		{
			return 4;
		}
	
		/// <summary>
		/// Sets the actor and fills [VALUE_01] with arguments[4] as text, without parsing it.
		/// </summary>
		public override void		AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon	= new ReportParse.Monster();
			mon.ID					= arguments[ 1 ];
			mon.Side				= arguments[ 2 ];
			mon.Position			= arguments[ 3 ];
			Context.SetActor( mon );
		
			string message = MLTable.GetString( 3341 );
			message = message.Replace( "[MONSTER_01]", mon.GetString() );
			message = message.Replace( "[VALUE_01]", arguments[ 4 ] );
			ParseResult res = PushResult( message );
			res.monster = mon;
		}
	}

	public class Sentence_M_REC_OF : SentenceBase
	{
		public Sentence_M_REC_OF() {}

		public override string	Code()
		{
			return "M-REC-OF";
		}
		
		public override int		NumArgument()
		{
			return 4;
		}
	
		/// <summary>
		/// Same as M-REC except for the template id.
		/// </summary>
		public override void		AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon	= new ReportParse.Monster();
			mon.ID					= arguments[ 1 ];
			mon.Side				= arguments[ 2 ];
			mon.Position			= arguments[ 3 ];
			Context.SetActor( mon );
		
			string message = MLTable.GetString( 3481 );
			message = message.Replace( "[MONSTER_01]", mon.GetString() );
			message = message.Replace( "[VALUE_01]", arguments[ 4 ] );
			ParseResult res = PushResult( message );
			res.monster = mon;
		}
	}

	public class Sentence_MAP_WEAPON : SentenceBase
	{
		public Sentence_MAP_WEAPON() {}

		public override string	Code()
		{
			return "MAP_WEAPON";
		}
		
		public override int		NumArgument()
		{
			return 2;
		}

		public override bool Paragraph() { return true; }

		/// <summary>
		/// A new Ballista becomes the actor, so the colour follows its side, and as a paragraph it
		/// indents the lines that follow. Type and damage are parsed as integers.
		/// </summary>
		public override void		AcceptImp( string[] arguments )
		{
			ReportParse.Ballista mon	= new ReportParse.Ballista();
			Context.SetActor( mon );
		
			int type		= int.Parse( arguments[1] );
			int damage		= int.Parse( arguments[2] );

			string message = MLTable.GetString( 3345 );
			message = message.Replace( "[WEAPON_01]", Report.WeaponName( type ) );
			message = message.Replace( "[VALUE_01]", damage.ToString() );
			PushResult( message );
		}
	}

	public class Sentence_M_SKL_AF : SentenceBase
	{
		public Sentence_M_SKL_AF() {}

		public override string Code()
		{
			return "M-SKL-AF";
		}

		public override int NumArgument()
		{
			return 3;
		}

		/// <summary>
		/// M-SKL-AF, M-SKL-PR and M-SKL-IV differ only in the template id; each one sets the
		/// monster as the actor.
		/// </summary>
		public override void AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon = new ReportParse.Monster();
			mon.ID = arguments[1];
			mon.Side = arguments[2];
			mon.Position = arguments[3];
			Context.SetActor( mon );

			string message = MLTable.GetString( 3385 );
			message = message.Replace( "[MONSTER_01]", mon.GetString() );
			ParseResult res = PushResult( message );
			res.monster = mon;
		}
	}

	public class Sentence_M_SKL_PR : SentenceBase
	{
		public Sentence_M_SKL_PR() {}

		public override string Code()
		{
			return "M-SKL-PR";
		}

		public override int NumArgument()
		{
			return 3;
		}

		public override void AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon = new ReportParse.Monster();
			mon.ID = arguments[1];
			mon.Side = arguments[2];
			mon.Position = arguments[3];
			Context.SetActor( mon );

			string message = MLTable.GetString( 3386 );
			message = message.Replace( "[MONSTER_01]", mon.GetString() );
			ParseResult res = PushResult( message );
			res.monster = mon;
		}
	}

	public class Sentence_M_SKL_IV : SentenceBase
	{
		public Sentence_M_SKL_IV() {}

		public override string Code()
		{
			return "M-SKL-IV";
		}

		public override int NumArgument()
		{
			return 3;
		}

		public override void AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon = new ReportParse.Monster();
			mon.ID = arguments[1];
			mon.Side = arguments[2];
			mon.Position = arguments[3];
			Context.SetActor( mon );

			string message = MLTable.GetString( 3387 );
			message = message.Replace( "[MONSTER_01]", mon.GetString() );
			ParseResult res = PushResult( message );
			res.monster = mon;
		}
	}

	public class Sentence_M_SKL_BUFF : SentenceBase
	{
		public Sentence_M_SKL_BUFF()
		{
		}

		public override string Code()
		{
			return "M-SKL-BUFF";
		}

		public override int NumArgument()
		{
			return 6;
		}

		/// <summary>
		/// Same layout as the M-BUFF version, but type is clamped to 0..22 and the branch depends
		/// on val instead of type, with val 0 using a template without a value. For kind 1 or 6
		/// with a nonzero val, WAIT_TURN and EFFECTIVE_TURN print the absolute value as a whole
		/// number. Other types print it divided by 10 inside a template, so val -150 gives "15".
		/// </summary>
		private string EffectString( string monstername, int type, int kind, int val )
		{
			type = Math.Max( type, 0 );
			type = Math.Min( type, 22 );

			ushort[] stateString = 
			{
				3388, 3389, 3390, 3391, 3392, 3393, 3394, 3395, 3396, 3397, 3398, 3399,
				3400, 3401, 3402, 3403, 3404, 3405, 3458, 3459, 3460, 3461, 3462,
            };
			string ret = MLTable.GetString( stateString[ type ] );
			
			kind	= Math.Max( kind, 0 );
			kind	= Math.Min( kind, 8 );
			
			if( kind == 7 || kind == 8 )
			{
				return string.Empty;
			}

			if( val != 0 ) //変化する
			{
				ushort[]  DefParsonalString = 
				{
					3406, 3406, 3414, 3415, 3416, 3417, 3406, 3406, 3406,
				};

				if( kind == 1 || kind == 6 )
				{
					float valFloat = Math.Abs( val );

					string valString;
					// The clamped table index is read as a Report.BTL_SKL_BUF_TYPE value.
					switch ( (Report.BTL_SKL_BUF_TYPE)type )
					{
						case Report.BTL_SKL_BUF_TYPE.WAIT_TURN:
						case Report.BTL_SKL_BUF_TYPE.EFFECTIVE_TURN:
							valString = ((int)valFloat).ToString();
							break;
						default:
							string text = MLTable.GetString( 3418 );
							text = text.Replace( "[VALUE_01]", ( valFloat / 10.0f ).ToString() );
							valString = text;
							break;
					}

					string temp;
					if( kind == 1 )
					{
						temp = MLTable.GetString( 3412 );
					}
					else
					{
						temp = MLTable.GetString( 3413 );
					}
					
					temp = temp.Replace( "[MONSTER_01]", monstername );
					temp = temp.Replace( "[KIND_01]", ret );
					temp = temp.Replace( "[VALUE_01]", valString );
					ret = temp;
					
					return ret;
				}
				string retMod = MLTable.GetString( DefParsonalString[ kind ] );
				retMod = retMod.Replace( "[MONSTER_01]", monstername );
				retMod = retMod.Replace( "[KIND_01]", ret );
		
				return retMod;
			}
		
			ushort[]  valStringTable = 
			{
				3406, 3407, 3408, 3409, 3410, 3411, 3406, 3406, 3406,
			};
			string retVal = MLTable.GetString( valStringTable[ kind ] );
			retVal = retVal.Replace( "[MONSTER_01]", monstername );
			retVal = retVal.Replace( "[KIND_01]", ret );
			return retVal;
		}
	
		public override void AcceptImp( string[] arguments )
		{
			ReportParse.Monster mon = new ReportParse.Monster();
			mon.ID = arguments[ 1 ];
			mon.Side = arguments[ 2 ];
			mon.Position = arguments[ 3 ];
			int kind = int.Parse( arguments[ 4 ] );
			int type = int.Parse( arguments[ 5 ] );
			int val = int.Parse( arguments[ 6 ] );
			//Parse完了
		
			string message = EffectString( mon.GetString(), type, kind, val );

			// Kind 7 or 8 gives empty text, and then no line is pushed.
			if( message.Length <= 0 )
			{
				return;
			}
			ParseResult result = PushResult( message );
			result.monster = mon;
		}
	}
}
