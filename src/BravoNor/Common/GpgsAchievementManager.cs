/*
 * Achievement manager for Google Play Games. It checks Unity's Social local user before each
 * action, maps an Achievement value to a platform ID string, and passes that ID to the social
 * service to unlock it, or asks the service to open its achievements menu. An unmapped achievement
 * logs an error and yields an empty ID, which Unlock treats as a quiet no-op. The logger and
 * social service come from injection and must be set before any method is called.
 */
using System;
using BravoNor.Engine;
using BravoNor.Social;
using strange.extensions.injector.api;

namespace BravoNor.Common {
    public class GpgsAchievementManager : IAchievementManager
    {
        [Inject]
        public SocialService SocialService { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        /// <summary>
        /// Ten achievements have cases; any new Achievement value needs its own case here before it
        /// can be unlocked on this platform.
        /// </summary>
        private string GetPlatformConstantForAchievement(Achievement achievement)
        {
            switch(achievement)
            {
                case Achievement.OutOfTheShadows:
                    return "<GPGS_ACHIEVEMENT_ID_1>";
                case Achievement.SuperCoiffure:
                    return "<GPGS_ACHIEVEMENT_ID_2>";
                case Achievement.BackToTheGrave:
                    return "<GPGS_ACHIEVEMENT_ID_3>";
                case Achievement.MasterMulcher:
                    return "<GPGS_ACHIEVEMENT_ID_4>";
                case Achievement.VegetationDomination:
                    return "<GPGS_ACHIEVEMENT_ID_5>";
                case Achievement.FiendishFeat:
                    return "<GPGS_ACHIEVEMENT_ID_6>";
                case Achievement.MeVsYou:
                    return "<GPGS_ACHIEVEMENT_ID_7>";
                case Achievement.Winning:
                    return "<GPGS_ACHIEVEMENT_ID_8>";
                case Achievement.SoMuchDamage:
                    return "<GPGS_ACHIEVEMENT_ID_9>";
                case Achievement.BarrelingAlong:
                    return "<GPGS_ACHIEVEMENT_ID_10>";
                default:
                    Logger.LogError("SOCIAL", string.Format("No platform ID for achievement '{0}'", achievement));
                    // The empty string is the no-ID result that Unlock checks for.
                    return string.Empty;
            }
        }

        public bool VerifyUserAuthenticated()
        {
            // Reads Unity's Social API directly rather than going through the injected social
            // service.
            return UnityEngine.Social.localUser.authenticated;
        }

        public void ShowAchievementUi()
        {
            // When the player is not authenticated, only a warning is logged and the menu is not
            // shown.
            if (!VerifyUserAuthenticated())
            {
                Logger.LogWarning("SOCIAL", "AchievementManager called when the player is not logged in to a service. Ignoring.");
            }
            else
            {
                SocialService.GoogleShowAchievementsMenu();
            }
        }

        public void Unlock(Achievement achievement)
        {
            // Authentication is checked first, so an unauthenticated player with an unmapped
            // achievement gets the warning, not the mapping error.
            if (!VerifyUserAuthenticated())
            {
                Logger.LogWarning("SOCIAL", "AchievementManager called when the player is not logged in to a service. Ignoring.");
                return;
            }

            var achievementId = this.GetPlatformConstantForAchievement(achievement);

            if (String.IsNullOrEmpty(achievementId))
            {
                return;
            }

            Logger.LogVerbose("SOCIAL", String.Format("Unlocking achievement {0} with id {1}", achievement, achievementId));

            SocialService.GoogleUnlockAchievement(achievementId);
        }
    }
}
