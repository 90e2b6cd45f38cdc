/*
 * Adds a debug action that replays the quest moment. It clears three user tags and then restarts
 * the landing screen.
 */
using BravoNor.LandingScreen;
using BravoNor.Utilities;
using BravoNor.Identity;
using BravoNor.Engine.Data;

namespace BravoNor.Utilities
{
	public class CrazyDaveDebugEntrySetBuilder : DebugEntrySetBuilder
	{
		public CrazyDaveDebugEntrySetBuilder() {}

		[Inject]
		public LandingScreenStartSignal LandingScreenStartSignal { private get; set; }

		[Inject]
		public UserService UserService { private get; set; }

		public void AddEntries(DebugMenuEntrySet entrySet)
		{
			entrySet.AddActionEntry("Crazy Dave/Quest Moment", LaunchQuestMoment);
		}

		private void LaunchQuestMoment()
		{
			// The tags are cleared before the dispatch so the landing screen starts with none of
			// them set.
			UserService.CheatClearTag(UserTag.QUEST_MOMENT);
			UserService.CheatClearTag(UserTag.FIRST_TIME_AT_LANDING_SCREEN);
			UserService.CheatClearTag(UserTag.COMING_FROM_QUEST_MOMENT);
			LandingScreenStartSignal.Dispatch();
		}
	}
}
