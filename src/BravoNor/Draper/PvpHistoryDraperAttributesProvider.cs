/*
 * Reports the user's PvP history as a string-keyed attribute map, reading every value from
 * UserService tag counts each time GetAttributes is called.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Draper
{
    public class PvpHistoryDraperAttributesProvider : DraperAttributesProviderInterface
    {
        [Inject]
        public UserService UserService { private get; set; }

        public virtual Dictionary<string, string> GetAttributes()
        {
            // A new dictionary is built on every call, so the values match the tags at call time;
            // bool.ToString gives "True" or "False" and the counts become plain decimal text.
            var attributes = new Dictionary<string, string>
            {
                { "PvPPlayer", GetHasUserPlayedPvpBefore().ToString() },
                { "TotPvPPlayed", GetTotalPvpGamesPlayed().ToString() },
                { "TotPvPCasual", GetTotalCasualPvpGamesPlayed().ToString() }
            };
            return attributes;
        }

        private bool GetHasUserPlayedPvpBefore()
        {
            // A tag value of 3 gives true; 0 or anything below it gives false.
            return UserService.GetTagValue(UserTag.LifetimePvpGames) > 0;
        }

        private int GetTotalPvpGamesPlayed()
        {
            return UserService.GetTagValue(UserTag.LifetimePvpGames);
        }

        private int GetTotalCasualPvpGamesPlayed()
        {
            return UserService.GetTagValue(UserTag.LifetimePvpGames);
        }
    }
}
