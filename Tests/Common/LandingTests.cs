using System.Collections.Generic;
using System.Threading.Tasks;
using BravoNor.AgeGate;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.LandingScreen;
using BravoNor.Progression;
using BravoNor.Tests.GameServer;
using BravoNor.UI;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Common
{
    // Landing and navigation, after the real boot against the servers' stand-in: for a
    // player through the first run, the boot goes on past the age gate to the landing screen, which
    // replaces the boot's screens, opens with its views and records the first landing as the
    // funnel's step. Its headquarters button then takes the player to the plant campaign with the
    // last deck played.
    [Collection("EngineLoop")]
    public class LandingTests : System.IDisposable
    {
        private readonly StandIn StandIn = new StandIn();
        private readonly LoggedExceptions Exceptions = new LoggedExceptions();

        public void Dispose()
        {
            Exceptions.Dispose();
            StandIn.Dispose();
        }

        // A player through the first run (the prologue, the FTUE battles and their deck builder
        // tutorials, the login offer and the landing screen's quest tutorials seen) answers the
        // boot's age gate, and the boot runs on to the landing screen; its plant HQ view once the
        // screen has opened and started (its events fired).
        internal static LandingScreenPlantHqView Land(GameServer.Program program)
        {
            PlayerPrefs.SetInt("SeenLoginPrompt", 1);
            var user = program.Get<UserService>();
            foreach (UserTag tag in new[] { UserTag.ViewedPrologueNarrativeSequence, UserTag.HasCompletedDeckbuilderFtue1, UserTag.HasCompletedDeckbuilderFtue2,
                UserTag.HasCompletedDeckbuilderFtue3, UserTag.TimedQuestsUsed, UserTag.HasSeenQuestsTutorial2, UserTag.SeenQuestUnlockTutorial3 })
                user.Tag(tag);
            for (int node = 0; node < 3; node++) program.Get<PvEProgressTracker>().RecordWin(1, node);
            bool started = false;
            program.Get<LandingScreenStartSignal>().AddListener(() => started = true);
            var ageGate = Object.FindObjectOfType<AgeGateScreenView>();
            ageGate.AgeInput.text = "30";
            ageGate.HandleConfirmClicked();
            var loader = program.Get<ScreenLoader>();
            var queue = program.Get<ScreenTransitionQueue>();
            StandIn.RunFramesUntil(() => started && ScreenOpened.View<LandingScreenPlantHqView>(loader, queue, "LandingScreen") != null);
            return !started ? null : ScreenOpened.View<LandingScreenPlantHqView>(loader, queue, "LandingScreen");
        }

        [Fact]
        public void AfterTheBootTheLandingScreenReplacesItsScreensAndLeadsToThePlantHeadquarters()
        {
            using (var player = new GameServer.Program(StandIn, "alice"))
            {
                PlayerDeck deck = player.Get<PlayerDeckProvider>().CreateNewCustomDeck("Penelopea");
                player.Get<RecentDeckHelper>().SaveRecentDeck(FactionType.Plants, "Penelopea", deck.Id);
                var loader = player.Get<ScreenLoader>();

                Assert.NotNull(Land(player));

                Assert.Empty(Exceptions.All);
                Assert.Equal(1, loader.GetScreenGrid().GetNumberOfActiveLayers());
                Assert.Equal((int)CopernicusFunnelEventsVersionThree.LandingScreenAppears, player.Get<FunnelProgressPersister>().LoadOrCreate().LastCompletedFunnelEvent);

                player.Get<NavigateToScreenSignal>().Dispatch(NavigationType.PlantHq);

                Assert.Equal("PlantProgression", loader.GetTopScreen().Name);
                Assert.NotNull(loader.GetScreenGrid().FindScreen("LandingScreen"));
                Assert.Equal(FactionType.Plants, player.Get<GameConfig>().PlayerSelectionData.Faction);
                Assert.Equal(deck.Id, player.Get<PreGamePlayerSelectionModel>().DeckId);
            }
        }

        // The top HUD's collection icon bumps through a looping scale animator whose curve holds one
        // key (a constant scale): the animator's next frame ends, at that scale. Its Update runs on a
        // worker, so a frame that never ends fails the case.
        [Fact]
        public void TheHudCollectionIconsLoopingBumpOnAOneKeyCurveEndsItsFrame()
        {
            var icon = new GameObject("HudCollectionIcon");
            icon.SetActive(false);
            var animator = icon.AddComponent<ScalePropertyAnimator>();
            animator.Animation = new AnimationCurve(new Keyframe(0f, 2f));
            animator.OnEnd = SimplePropertyAnimator.EndBehaviour.Loop;
            animator.enabled = false;
            icon.AddComponent<HudCollectionIconView>().Animator = animator;
            icon.SetActive(true);

            icon.GetComponent<HudCollectionIconView>().Bump();
            EngineLoop.Step();

            Assert.True(Task.Run(() => animator.Update()).Wait(System.TimeSpan.FromSeconds(10)));
            Assert.Equal(new Vector3(2f, 2f, 2f), icon.transform.localScale);
        }
    }
}
