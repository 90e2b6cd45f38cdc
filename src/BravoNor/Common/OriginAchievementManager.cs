/*
 * Achievement manager that hands authentication checks, the achievement UI and unlocks to the
 * injected client. Each unlock reports a numeric ID, sent as a string, with a value of 1.
 */
using System.Collections.Generic;

namespace BravoNor.Common {
    public class OriginAchievementManager : IAchievementManager
    {
        /// <summary>
        /// Numbers 1 to 10 are the IDs sent on unlock, one per Achievement value.
        /// </summary>
        private readonly Dictionary<Achievement, int> AchievementMap = new Dictionary<Achievement, int>
        {
            { Achievement.OutOfTheShadows, 1 },
            { Achievement.SuperCoiffure, 2 },
            { Achievement.BackToTheGrave, 3 },
            { Achievement.MasterMulcher, 4 },
            { Achievement.VegetationDomination, 5 },
            { Achievement.FiendishFeat, 6 },
            { Achievement.MeVsYou, 7 },
            { Achievement.Winning, 8 },
            { Achievement.SoMuchDamage, 9 },
            { Achievement.BarrelingAlong, 10 }
        };

        [Inject]
        public BravoNor.Origin.IOriginClient OriginClient { get; set; }

        public bool VerifyUserAuthenticated()
        {
            return OriginClient.IsUserAuthenticated;
        }

        public void ShowAchievementUi()
        {
            OriginClient.ShowAchievementUI();
        }

        public void Unlock(Achievement achievement)
        {
            // An Achievement missing from the map throws KeyNotFoundException. Example: Winning
            // maps to 8 and is reported as "8" with value 1.
            OriginClient.ReportAchievement(AchievementMap[achievement].ToString(), 1);
        }
    }
}
