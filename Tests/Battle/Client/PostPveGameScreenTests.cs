using System;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.GameOver;
using BravoNor.PVE;
using Xunit;

namespace BravoNor.Tests.Battle.Client
{
    // When the game over flow ends after a PvE game the player goes back to where the game was
    // started from: the map of the faction played, the daily battle, or the landing screen.
    public class PostPveGameScreenTests
    {
        private readonly MatchType MatchType = new MatchType();
        private readonly GameConfig Config = new GameConfig();
        private readonly PostPveGameScreenDecider Decider;

        public PostPveGameScreenTests()
        {
            Decider = new PostPveGameScreenDecider { MatchType = MatchType, GameConfig = Config };
        }

        [Fact]
        public void AProgressionGameReturnsToTheMapOfTheFactionPlayed()
        {
            MatchType.SetToPveMatch(PveMode.Progression);

            Config.PlayerSelectionData.Faction = FactionType.Plants;
            Assert.Equal("PlantProgression", Decider.GetScreenName());

            Config.PlayerSelectionData.Faction = FactionType.Zombies;
            Assert.Equal("ZombieProgression", Decider.GetScreenName());
        }

        [Fact]
        public void OtherPveModesReturnToTheirScreenAndPvpIsRefused()
        {
            MatchType.SetToPveMatch(PveMode.DailyBattle);
            Assert.Equal("DailyBattle", Decider.GetScreenName());

            MatchType.SetToPveMatch(PveMode.FTUE);
            Assert.Equal("LandingScreen", Decider.GetScreenName());

            MatchType.SetToPvpMatch();
            Assert.Throws<Exception>(() => Decider.GetScreenName());
        }
    }
}
