/*
 * Ordering keys for landing screen events, whose values rise in declaration order starting from
 * QuestUnlockTutorial at 0.
 */
namespace BravoNor.LandingScreen
{
	public enum LandingScreenEventSortOrder
	{
		QuestUnlockTutorial,
		KeepHudDisabled,
		OtherTutorials,
		StoreTutorial,
		ZombieHqUnlock,
		QuestPopups,
		ScheduledEventDisplay,
		DraperInterstitial
	}
}
