/*
 * Chooses the screen name to return to after a PvE game. Daily battles go to "DailyBattle".
 * Progression games go to the plant or zombie progression screen, chosen by the player's faction.
 * FTUE and any unlisted mode go to "LandingScreen". Calling it for a PvP match throws.
 */
using System;
using BravoNor.Engine;
using BravoNor.PVE;

namespace BravoNor.GameOver
{
    public class PostPveGameScreenDecider
    {
        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public Game.GameConfig GameConfig { private get; set; }

        public virtual string GetScreenName()
        {
            if(MatchType.IsPvp())
            {
                throw new Exception("PostPveGameScreenDecider is being used to decide the destination screen for a PvP game!");
            }
            switch (MatchType.GetPveMode())
            {
                case PveMode.DailyBattle:
                    return "DailyBattle";
                case PveMode.Progression:
                    return GetScreenForProgression();
                case PveMode.FTUE:
                default:
                    return "LandingScreen";
            }
        }

        private string GetScreenForProgression()
        {
            // Any faction other than Plants maps to the zombie progression screen.
            return GameConfig.PlayerSelectionData.Faction == FactionType.Plants ?
                "PlantProgression" : "ZombieProgression";
        }
    }
}
