/*
 * Parses "POSE actorId pose" into two integers; int.Parse throws on non-numeric text.
 */
using UnityEngine;

public class SkitSentence_POSE : SkitSentence
{
	public SkitSentence_POSE () : base ("POSE", 2)
	{

	}

	protected override void acceptImpl (SkitContext skitContext, string[] arguments)
	{
		int actorId = int.Parse (arguments [1]);
		int actorPose = int.Parse (arguments [2]);
		skitContext.AddPose (actorId, actorPose);
	}
}
