using System;
using System.Collections.Generic;
using BravoNor.AgeGate;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.ProgressionScreen;
using BravoNor.Tests.Common;
using BravoNor.Tests.GameServer;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Quests
{
    // The HQ screens after the real boot against the servers' stand-in: the player enters an age at
    // the gate, the landing screen is shown, and each HQ screen opens through the program's own signal.
    [Collection("EngineLoop")]
    public class HeadQuartersTests : IDisposable
    {
        private readonly StandIn StandIn = new StandIn();
        private readonly List<string> Exceptions = new List<string>();

        public HeadQuartersTests()
        {
            UnityEngine.Application.logMessageReceived += RecordException;
        }

        public void Dispose()
        {
            UnityEngine.Application.logMessageReceived -= RecordException;
            StandIn.Dispose();
        }

        private void RecordException(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Exception) Exceptions.Add(condition + "\n" + stackTrace);
        }

        // The boot's age gate answered as a player would, and the boot run on to the landing screen.
        internal static void Land(GameServer.Program program)
        {
            var ageGate = UnityEngine.Object.FindObjectOfType<AgeGateScreenView>();
            ageGate.AgeInput.text = "30";
            ageGate.HandleConfirmClicked();
            var loader = program.Get<ScreenLoader>();
            var queue = program.Get<ScreenTransitionQueue>();
            StandIn.RunFramesUntil(() => !queue.IsTransitionActive() && loader.GetTopScreen()?.Name == "LandingScreen");
        }

        [Theory]
        [InlineData(NavigationType.PlantHq, "PlantProgression")]
        [InlineData(NavigationType.ZombieHq, "ZombieProgression")]
        public void TheHeadQuartersScreenOpensFromTheLandingScreen(NavigationType hq, string name)
        {
            using (var player = new GameServer.Program(StandIn, "alice"))
            {
                Land(player);
                var loader = player.Get<ScreenLoader>();
                var queue = player.Get<ScreenTransitionQueue>();

                player.Get<NavigateToScreenSignal>().Dispatch(hq);
                StandIn.RunFramesUntil(() => ScreenOpened.View<ProgressionScreenView>(loader, queue, name) != null);

                Assert.NotNull(ScreenOpened.View<ProgressionScreenView>(loader, queue, name));
                Assert.Empty(Exceptions);
            }
        }
    }
}
