/*
 * Turns a battle-end report into script actions for one cut. It queues an optional telop, then a
 * yellow medal line, then the colored lines that ReportParseResult.Parser derives from the report.
 * Unlike the base builder, its PushMessage overloads take each line's color instead of using the
 * builder's single color.
 */
using UnityEngine;

namespace AnimLog
{
	public class AnimLogScriptBuilderCutBattleEndScript : CutBuilder
	{
		protected SIM_ReportBattleDetail	m_SimData;

		/// <summary>
		/// Attack type 0 and white are fixed here, because Build gives every line its own color.
		/// </summary>
		public AnimLogScriptBuilderCutBattleEndScript( SIM_ReportBattleDetail detail, Script.Cut cut ) : base( 0 , cut, Color.white )
		{
			m_SimData = detail;
		}
		new public void PushMessage( string message, Color color )
		{
			Script.Message msg	= new Script.Message();
			msg.m_String = message;
			msg.m_Color = color;
			m_CurrentCut.m_Actions.Add( msg );
		}
		new public void PushMessage( string message, string message2, Color color )
		{
			Script.Message msg	= new Script.Message();
			msg.m_String	= message;
			msg.m_String2	= message2;
			msg.m_Color	= color;
			m_CurrentCut.m_Actions.Add( msg );
		}
		public override void Build()
		{
			if ( m_SimData.telop != null && m_SimData.telop.Length > 0 ) {
				Script.Telop telop	= new Script.Telop();
				telop.m_String	= m_SimData.telop;
				m_CurrentCut.m_Actions.Add( telop );
			}
			PushParagraph();
			PushMessage( MLTable.GetString( MessageID.MESSAGE_OTHER_MEDALWEALTH ), Color.yellow );

			ReportParseResult.Parser	parser = new ReportParseResult.Parser();	//!< メッセージ変換機作成
			ReportParseResult.ColorMessage[] toMessage = parser.Parse( m_SimData );
			parser = null;
			if ( toMessage == null ) { return; }	//!< 結果が無ければ終了
			for (int i=0; i<toMessage.Length; i++) {
				if ( toMessage[i] == null ) { continue; }

				// A white line opens a paragraph and then indents, so the colored lines after it
				// sit under it until the next white line.
				if ( toMessage[i].col == Color.white ) {
					PushParagraph();
					PushMessage( toMessage[i].message, toMessage[i].col );
					PushIndent();
				}
				else {
					PushMessage( toMessage[i].message, toMessage[i].col );
				}
			}
		}
	};
};
