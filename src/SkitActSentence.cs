/*
 * Turns the numeric arguments of parsed skit script lines into calls on a SkitContext. Each class
 * hands its keyword and argument count to the SkitSentence base, and every class but END overrides
 * acceptImpl to read arguments from index 1 upward and pass them to one Add method of the context.
 * Text that is not a whole number makes int.Parse or uint.Parse throw before anything is added.
 */
using UnityEngine ;

public class SkitSentence_MOVE : SkitSentence
{
	/// <summary>
	/// The count 3 matches the three values read, arguments[1] to arguments[3]; arguments[0] is not
	/// read in acceptImpl.
	/// </summary>
	public SkitSentence_MOVE()
		: base("MOVE", 3)
	{
	}

	protected override void acceptImpl(SkitContext skitContext, string[] arguments)
	{
		int actor_id = int.Parse(arguments[1]) ;
		int from_position = int.Parse(arguments[2]) ;
		int to_position = int.Parse(arguments[3]) ;

		skitContext.AddMove(actor_id, from_position, to_position) ;
	}
}


public class SkitSentence_SHAKE : SkitSentence
{
	public SkitSentence_SHAKE()
		: base("SHAKE", 2)
	{
	}

	protected override void acceptImpl(SkitContext skitContext, string[] arguments)
	{
		int swing = int.Parse(arguments[1]) ;
		int frame = int.Parse(arguments[2]) ;

		skitContext.AddShake(swing, frame) ;
	}
}


public class SkitSentence_FLASH : SkitSentence
{
	public SkitSentence_FLASH()
		: base("FLASH", 3)
	{
	}

	protected override void acceptImpl(SkitContext skitContext, string[] arguments)
	{
		// uint.Parse with its default styles accepts decimal digits only, so a hexadecimal form
		// containing letters throws a FormatException.
		uint color = uint.Parse(arguments[1]) ;
		int fadein_frame = int.Parse(arguments[2]) ;
		int fadeout_frame = int.Parse(arguments[3]) ;

		skitContext.AddFlash(color, fadein_frame, fadeout_frame) ;
	}
}


/// <summary>
/// Parses an ITEM line as slot first, then item id, and hands them on in the stage's PushItem
/// order.
/// </summary>
public class SkitSentence_ITEM : SkitSentence
{
	public SkitSentence_ITEM()
		: base("ITEM", 2)
	{
	}

	protected override void acceptImpl(SkitContext skitContext, string[] arguments)
	{
		int position = int.Parse(arguments[1]) ;
		int item_id = int.Parse(arguments[2]) ;

		skitContext.AddItem(item_id, position) ;
	}
}


public class SkitSentence_WAIT : SkitSentence
{
	public SkitSentence_WAIT()
		: base("WAIT", 1)
	{
	}

	protected override void acceptImpl(SkitContext skitContext, string[] arguments)
	{
		int timer = int.Parse(arguments[1]) ;

		skitContext.AddWait(timer) ;
	}
}


public class SkitSentence_END : SkitSentence
{
	public SkitSentence_END()
		: base("END", 0)
	{
	}
}
