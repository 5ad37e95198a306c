/// <summary>
/// City tutorial modes (City.TutorialMode).
/// </summary>
public class SimUITutorial
{
	public const int TUTORIAL_FUNDATION = 1;	// 施設建設
}
