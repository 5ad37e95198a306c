/*
 * Builds a healing cut. Build waits, lets a subclass add its cut-in action, waits again, then adds
 * a paragraph, text line and Heal action for each heal record, and ends with a 1.2 second pause.
 * The subclasses choose the message text and the cut-in action: a Hospital for one, an Officer for
 * the other.
 */
namespace AnimLog
{
	using System;
	using System.Text;
	using AnimLog.Script;
	
	public class AnimLogScriptBuilderCutBaseRecoverScript : CutBuilder
	{
				
		/// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="cut">カット名</param>
		public AnimLogScriptBuilderCutBaseRecoverScript(Cut cut) : 
			base(0, cut, UnityEngine.Color.white)
		{
		}
		
        /// <summary>
        /// The base returns an empty string, so the Replace calls find nothing and BuildHeal pushes
        /// an empty line.
        /// </summary>
        public virtual string GetRecoverMessage()
		{
			return string.Empty;
		}
		

		/// <summary>
		/// Each heal opens its own paragraph. The message template has [MONSTER_01] and [VALUE_01]
		/// filled in before the Heal action is added.
		/// </summary>
		public override void BuildHeal(Character mns, int recover)
		{
			PushParagraph();

			
			string	message = GetRecoverMessage();
			message = message.Replace("[MONSTER_01]", mns.GetName());
			message = message.Replace("[VALUE_01]", recover.ToString());
			PushMessage(message);

			AnimLog.Script.Heal hl = new AnimLog.Script.Heal();
			m_CurrentCut.m_Actions.Add(hl);
			hl.m_Who.m_Side = mns.m_Side;
			hl.m_Who.m_Pos = mns.m_Pos;
			hl.m_Recover = recover;

		}
		
		
		
		/// <summary>
		/// The base adds no cut-in action.
		/// </summary>
		public virtual void BuildCutIn()
		{
		}

		
		
		public override void Build()
		{
			PushWaitSecond(0.25f);
			
			BuildCutIn();

			PushWait();


			// Only the m_Heals list is read here; other command kinds are not built by this class.
			for ( int i = 0 ; i < m_Heals.Count ; i++ ){
				BuildHeal(m_Heals[i].m_Mns, m_Heals[i].m_Recover);
			}
		
			PushWaitSecond(1.2f);
			
			PushWait();
			
		}
	}
	
	
	public class AnimLogScriptBuilderCutMRecoverScript : AnimLogScriptBuilderCutBaseRecoverScript
	{
		public AnimLogScriptBuilderCutMRecoverScript(Cut cut) : base(cut)
		{
			
		}
		
		public override string GetRecoverMessage()
		{
			return MLTable.GetString(3341);
		}
		
		public override void BuildCutIn()
		{
			Hospital hp = new Hospital();
			m_CurrentCut.m_Actions.Add(hp);
		}
    }
	
	public class AnimLogScriptBuilderCutORecoverScript : AnimLogScriptBuilderCutBaseRecoverScript
	{
		public AnimLogScriptBuilderCutORecoverScript(Cut cut) : base(cut)
		{
			
		}
		
		public override string GetRecoverMessage()
		{
			return MLTable.GetString(3481);
		}
		
		public override void BuildCutIn()
		{
			Officer hp = new Officer();
			m_CurrentCut.m_Actions.Add(hp);
		}
    }
}
