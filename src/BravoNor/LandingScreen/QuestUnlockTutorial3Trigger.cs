using BravoNor.Identity;
using BravoNor.Tutorial;

namespace BravoNor.LandingScreen
{
    /// <summary>
    /// Follow-up tutorial for players who have used timed quests at least once, shown once per
    /// user. Its condition is the complement of QuestUnlockTutorialTrigger's, so only one of them
    /// can qualify for a given tag value.
    /// </summary>
    public class QuestUnlockTutorial3Trigger : TutorialTrigger
    {
        private readonly UserService UserService;

        public QuestUnlockTutorial3Trigger(
            UserService userService)
        {
            UserService = userService;
        }

        public bool ShouldTrigger()
        {
            // if the timer has been used at least once, show the new tutorial 
            // if NOT, then the code for this trigger shouldnt run
            return UserService.GetTagValue(Engine.Data.UserTag.TimedQuestsUsed) > 0;
        }

        public int GetTriggerCount()
        {
            return 0;
        }

        public string GetTutorialViewPath()
        {
            return "Prefabs/FTUE/QuestUnlockTutorial3";
        }

        public Engine.Data.UserTag GetTutorialTag()
        {
            return Engine.Data.UserTag.SeenQuestUnlockTutorial3;
        }

        public TutorialSeenLimit GetSeenLimit()
        {
            return TutorialSeenLimit.OncePerUser;
        }
    }
}
