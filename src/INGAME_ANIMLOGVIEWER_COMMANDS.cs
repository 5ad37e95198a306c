/*
 * Each component adds its step to an AnimLog.SentenceContext when PushScript runs. The sequence
 * component forwards to its child commands in array order, so commands nest into trees that emit
 * their steps in order.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdSequenceScript : AnimLogViewerCmdBaseScript
{
	public AnimLogViewerCmdBaseScript[]	m_Commands;

	/// <summary>
	/// Null slots in m_Commands are skipped, so empty entries can stay in the array.
	/// </summary>
	public override void PushScript( AnimLog.SentenceContext context )
	{
		for( int i = 0; i < m_Commands.Length; ++ i )
		{
			if( m_Commands[i] == null )
			{
				continue;
			}
			m_Commands[i].PushScript( context );
		}
	}
}

[AddComponentMenu("")]
public class AnimLogViewerCmdTURNScript : AnimLogViewerCmdBaseScript
{
	public int	m_Turn;

	public override void PushScript( AnimLog.SentenceContext context )
	{
		// The turn number is set before TurnStart so that TurnStart can use it.
		context.m_CurrentTurn = m_Turn;
		context.TurnStart();
	}
}

[AddComponentMenu("")]
public class AnimLogViewerCmdSTARTScript : AnimLogViewerCmdBaseScript
{
	public override void PushScript( AnimLog.SentenceContext context )
	{
		// Battle start is pushed before startup, and that order is what the context receives.
		context.PushBattleStart();
		context.PushStartup();
	}
}

[AddComponentMenu("")]
public class AnimLogViewerCmdM_WAITScript : AnimLogViewerCmdBaseScript
{
	public AnimLogViewerMonsterScript	m_Monster;

	public override void PushScript( AnimLog.SentenceContext context )
	{
		// m_Monster must be assigned; its Character() is the target of the wait step.
		context.PushMWait( m_Monster.Character() );
	}
}

[AddComponentMenu("")]
public class AnimLogViewerCmdM_WSKL_BKScript : AnimLogViewerCmdBaseScript
{
	public AnimLogViewerMonsterScript	m_Monster;

	public override void PushScript( AnimLog.SentenceContext context )
	{
		context.PushWSklBk( m_Monster.Character() );
	}
}
