/*
 * Parses "MSG actor1 actor2 wait speed messageId" into five integers; wait and speed stay in
 * tenths of a second, and the context scales them.
 */
using UnityEngine;

public class SkitSentence_MSG : SkitSentence
{
	public SkitSentence_MSG () : base ("MSG", 5)
	{

	}

	protected override void acceptImpl (SkitContext skitContext, string[] arguments)
	{
		int actor1Id = int.Parse (arguments [1]);
		int actor2Id = int.Parse (arguments [2]);
		int messageWaitTime = int.Parse (arguments [3]);
		int messageSpeed = int.Parse (arguments [4]);
		int messageId = int.Parse (arguments [5]);
		skitContext.AddMessage (actor1Id, actor2Id, messageWaitTime, messageSpeed, messageId);
	}
}
