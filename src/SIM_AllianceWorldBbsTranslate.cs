/// <summary>
/// Holds the body text that the translate reply's Parse stores.
/// </summary>
public class SIM_AllianceWorldBbsTranslate
{
    public string body;
}
