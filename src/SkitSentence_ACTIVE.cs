/*
 * Parses "ACTIVE actorId active" into two integers and passes them to the context unchanged.
 */
using UnityEngine;

public class SkitSentence_ACTIVE : SkitSentence
{
	public SkitSentence_ACTIVE () : base ("ACTIVE", 2)
	{

	}

	protected override void acceptImpl (SkitContext skitContext, string[] arguments)
	{
		int actorId = int.Parse (arguments [1]);
		int actorActive = int.Parse (arguments [2]);
		skitContext.AddActive (actorId, actorActive);
	}
}
