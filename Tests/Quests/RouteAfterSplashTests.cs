/*
 * Drives the after-splash router one step at a time. Listeners on four show signals each record a
 * label for the screen the router picks. Each step then tags the player or records a win and
 * dispatches the router again. The step passes only if exactly that one label appears.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.DeckEditor;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.LandingScreen;
using BravoNor.Progression;
using BravoNor.PVE;
using BravoNor.SplashScreen;
using Xunit;

namespace BravoNor.Tests.Quests
{
    // After the splash screen the program routes a new player through the prologue, the three
    // FTUE battles (DataAssets/Progressions/FTUE) with a deck builder tutorial after each win, and
    // then to the landing screen, by the player's tags and wins.
    [Collection("EngineLoop")]
    public class RouteAfterSplashTests : IDisposable
    {
        private readonly App App = new App();
        /// <summary>
        /// Labels recorded by the signal listeners. AssertNext clears them before each dispatch, so
        /// only that dispatch's screens are compared.
        /// </summary>
        private readonly List<string> Shown = new List<string>();

        public void Dispose()
        {
            App.Dispose();
        }

        [Fact]
        public void EachWinAndTutorialLeadsToTheNextStepOfTheFirstRun()
        {
            App.Get<ShowPrologueNarrativeSignal>().AddListener(() => Shown.Add("prologue"));
            // The label reads NodeIndex from GameConfig at the moment the battle is shown. "battle
            // 1" therefore means the router had already set the config's progression node to index
            // 1.
            App.Get<ShowGameSignal>().AddListener(() => Shown.Add("battle " + App.Get<GameConfig>().ProgressionNode.NodeIndex));
            // The label is the progress value's ToString, which the loop's
            // "InDeckbuilderTutorialN" strings are compared against.
            App.Get<ShowDeckEditorFtueSignal>().AddListener(progress => Shown.Add(progress.ToString()));
            App.Get<LoadAssetsAndShowLandingScreenSignal>().AddListener(() => Shown.Add("landing"));
            var user = App.Get<UserService>();
            var wins = App.Get<PvEProgressTracker>();

            AssertNext("prologue");
            user.Tag(UserTag.ViewedPrologueNarrativeSequence);
            AssertNext("battle 0");
            Assert.Equal(PveMode.FTUE, App.Get<BravoNor.MatchType>().GetPveMode());
            // Trace for node 0: the win at node 0 leads to tutorial 1, and the Ftue1 tag then
            // leads to battle 1. For node 2, the win leads to tutorial 3, and the Ftue3 tag leads
            // to the landing screen.
            for (int node = 0; node < 3; node++)
            {
                wins.RecordWin(1, node);
                AssertNext("InDeckbuilderTutorial" + (node + 1));
                user.Tag(node == 0 ? UserTag.HasCompletedDeckbuilderFtue1 : node == 1 ? UserTag.HasCompletedDeckbuilderFtue2 : UserTag.HasCompletedDeckbuilderFtue3);
                AssertNext(node < 2 ? "battle " + (node + 1) : "landing");
            }
        }

        private void AssertNext(string step)
        {
            Shown.Clear();
            App.Get<ShowWhateverIsAfterTheSplashScreenSignal>().Dispatch();
            // Comparing against a one-element array fails if the dispatch shows nothing or shows
            // two screens.
            Assert.Equal(new[] { step }, Shown);
        }
    }
}
