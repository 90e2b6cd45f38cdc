using System.Collections.Generic;
using System.Reflection;
using BravoNor.Application;
using BravoNor.Game;
using BravoNor.Launcher;
using TouchScript;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Boot
{
    // AppTestRoot's own start in a cheats build (its test game config reads the cheats menu's
    // signal, which only a cheats build binds), its scene holding the "GameConfig" object: the
    // test match that its last command shows puts the test game's root in the scene, and the game
    // screen begins the match. In a PC build, the player's mouse on the local hand in that match.
    [Collection("EngineLoop")]
    public class AppTestRootTests : BravoNor.Tests.Game.CheatsBuildScene
    {
        [Fact]
        public void TheTestSceneStartReachesItsTestMatch()
        {
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            Program.MakeMainCamera();
            Program.OpenFirstScene("AppTestRoot", typeof(AppTestRoot), true);

            GameContext game = Program.RunToTestMatch(3000);

            Assert.IsType<LocalPveGameTestContext>(game);
            // Each side drew the opening hand of the test data's player parameters from its simple deck.
            Assert.Equal(new[] { 4, 4 }, Program.HandSizes(game));
        }

        // A PC build (the build's defines: Windows, cheats on), whose game maps the local hand to
        // its PC mediator.
        private class PcBuildDefines : DefineReader
        {
            public override bool IsCheatsEnabled() { return true; }
            public override bool IsWindows(bool includeEditor = false) { return true; }
        }

        // The test match in a PC build, run until the dealt cards are laid out in the hand;
        // reported notes what the hand reports of a drag (CurrentlyDraggingSignal).
        private static GameContext StartPcTestMatch(List<bool> reported)
        {
            typeof(DefineReader).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new PcBuildDefines());
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            Program.MakeMainCamera();
            Program.OpenFirstScene("AppTestRoot", typeof(AppTestRoot), true);
            GameContext game = Program.RunToTestMatch(3000);
            game.injectionBinder.GetInstance<CurrentlyDraggingSignal>().AddListener(reported.Add);
            for (int frame = 0; frame < 600; frame++) EngineLoop.Step();
            return game;
        }

        // A touch (the left mouse button) going down at the world point, moved by the pixels
        // given, and let go, a frame for each.
        private static void Touch(Vector3 world, float moveBy)
        {
            var touches = TouchManagerInstance.Instance;
            Vector2 screen = Camera.main.WorldToScreenPoint(world);
            ITouch touch = touches.INTERNAL_BeginTouch(screen);
            EngineLoop.Step();
            if (moveBy > 0)
            {
                touches.INTERNAL_MoveTouch(touch.Id, screen + new Vector2(moveBy, moveBy));
                EngineLoop.Step();
            }
            touches.INTERNAL_EndTouch(touch.Id);
            EngineLoop.Step();
            EngineLoop.Step();
        }

        // A click on a part of the hand with no card under it picks nothing up: a card then
        // dragged from the hand is let go when the button comes up.
        [Fact]
        public void InAPcBuildAClickOnNoCardLeavesTheNextDragLetGoOnButtonUp()
        {
            var reported = new List<bool>();
            StartPcTestMatch(reported);
            var hand = Object.FindObjectOfType<LocalHandViewComponent>();
            Vector3 empty = hand.HandDragZone.bounds.min * 0.8f;
            Assert.Null(hand.GetCardTappedAt(empty));

            Touch(empty, 0);
            Touch(hand.transform.position, 60);

            Assert.Equal(new[] { true, false }, reported);
        }
    
        // A card picked up with a click is put back in the hand when the app is paused: a card
        // then dragged from the hand is let go when the button comes up.
        [Fact]
        public void InAPcBuildACardClickedUpAndPutBackOnPauseLeavesTheNextDragLetGoOnButtonUp()
        {
            var reported = new List<bool>();
            var paused = StartPcTestMatch(reported).injectionBinder.GetInstance<AppPauseStatusChangedSignal>();
            Vector3 card = Object.FindObjectOfType<LocalHandViewComponent>().transform.position;

            Touch(card, 0);
            paused.Dispatch(true);
            EngineLoop.Step();
            paused.Dispatch(false);
            Touch(card, 60);

            Assert.Equal(new[] { true, false, true, false }, reported);
        }
    }
}
