// Stand-in for the Unity engine: Social, the platform's game services (none here: nothing is shown).
namespace UnityEngine
{
	public static class Social
	{
		public static void ShowAchievementsUI() { }
	}
}
