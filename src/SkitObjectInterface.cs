/// <summary>
/// Marks the objects placed on the skit stage.
/// </summary>
public interface SkitObjectInterface
{
}
