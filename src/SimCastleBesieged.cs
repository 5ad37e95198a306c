/// <summary>
/// Declares a type with no fields or methods beyond a parameterless constructor.
/// </summary>
public class SimCastleBesieged
{
	public SimCastleBesieged() {}
}
