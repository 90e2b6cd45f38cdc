/*
 * Tutorial trigger tied to the Prefabs/FTUE/QuestUnlockTutorial prefab and the
 * SeenQuestUnlockTutorial tag. Its TimedQuestsUsed check is the opposite of
 * QuestUnlockTutorial3Trigger's, which fires once that tag is above zero.
 */
using BravoNor.Identity;
using BravoNor.Tutorial;

namespace BravoNor.LandingScreen
{
    public class QuestUnlockTutorialTrigger : TutorialTrigger
    {
        private readonly UserService UserService;

        public QuestUnlockTutorialTrigger(
            UserService userService)
        {
            UserService = userService;
        }

        public bool ShouldTrigger()
        {
            // show this tutorial only while the timer has never been used
            return UserService.GetTagValue(Engine.Data.UserTag.TimedQuestsUsed) == 0;
        }

        public int GetTriggerCount()
        {
            return 0;
        }

        public string GetTutorialViewPath()
        {
            return "Prefabs/FTUE/QuestUnlockTutorial";
        }

        public Engine.Data.UserTag GetTutorialTag()
        {
            return Engine.Data.UserTag.SeenQuestUnlockTutorial;
        }

        public TutorialSeenLimit GetSeenLimit()
        {
            // Returns OncePerSession, where the version-3 trigger returns OncePerUser.
            return TutorialSeenLimit.OncePerSession;
        }
    }
}
