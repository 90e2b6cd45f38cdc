/*
 * Describes a tutorial that always fires, has no trigger count, and is shown once per user under
 * the HasCompletedDeckbuilderFtue1 tag. The view path it opens is fixed at construction.
 */
using BravoNor.Engine.Data;
using BravoNor.Tutorial;

namespace BravoNor.DeckEditor
{
	public class DeckEditorFtueTutorialTrigger : TutorialTrigger
	{
		private readonly string TutorialViewPath;
		
		public DeckEditorFtueTutorialTrigger(string tutorialViewPath)
		{
			this.TutorialViewPath = tutorialViewPath;
		}

		public string GetTutorialViewPath()
		{
			return TutorialViewPath;
		}
		
		public bool ShouldTrigger()
		{
			return true;
		}
		
		public int GetTriggerCount()
		{
			return 0;
		}

		public UserTag GetTutorialTag()
		{
			return UserTag.HasCompletedDeckbuilderFtue1;
		}
		
		public TutorialSeenLimit GetSeenLimit()
		{
			return TutorialSeenLimit.OncePerUser;
		}
	}
}
