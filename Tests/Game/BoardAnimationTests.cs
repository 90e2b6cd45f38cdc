using System.Collections.Generic;
using System.Linq;
using BravoNor.Game;
using BravoNor.Launcher;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Game
{
    // The board's replay of a PvE battle, as the launcher's automated game plays it in a build with
    // cheats on: a fighter's attack on the board (its avatar has no attack of its own, so the default
    // attack component's plays) runs to its end without a fault. The board, behind the rules, replays
    // the history as far as the engine stand-in's animators let it; battles are played until one had
    // an attack there.
    [Collection("EngineLoop")]
    public class BoardAnimationTests : CheatsBuildScene
    {
        [Fact]
        public void AFightersAttackOnTheBoardPlaysWithoutAFault()
        {
            var faults = new List<string>();
            UnityEngine.Application.LogCallback collect = (message, stack, type) => { if (type == LogType.Exception) faults.Add(message + "\n" + stack); };
            for (int battle = 0; battle < 10; battle++)
            {
                if (battle > 0)
                {
                    Close();
                    Open();
                }
                var app = AutomatedGame.StartApp();
                UnityEngine.Application.logMessageReceived += collect;
                try
                {
                    Assert.NotNull(AutomatedGame.Play(AutomatedGame.ShowGame(app), AutomatedGame.MaxFrames));
                    for (int frame = 0; frame < 2000; frame++) EngineLoop.Step();
                }
                finally
                {
                    UnityEngine.Application.logMessageReceived -= collect;
                }
                Assert.Empty(faults);
                // An attack sets its avatar's loop count before it plays.
                if (Object.FindObjectsOfType<CardAvatarViewComponent>().Any(avatar => avatar.GetAnimator().GetInteger(AnimatorParameters.LoopCount.Id) > 0)) return;
            }
            Assert.Fail("No battle of 10 had an attack on the board.");
        }

        // A turn timer that was ended (stopped) does not run out again when the timer above it on
        // the stack is taken off and it is resumed.
        [Fact]
        public void AStoppedTurnTimerDoesNotRunOutWhenTheTimerAboveItIsTakenOff()
        {
            var timers = new TurnTimerStack();
            var below = new GameObject("TurnTimer").AddComponent<TurnTimerComponent>();
            int ranOut = 0;
            below.OnComplete.AddListener(parameters => ranOut++);
            timers.Push(below);
            below.Stop();
            timers.Push(new GameObject("TurnTimer").AddComponent<TurnTimerComponent>());

            timers.Pop();

            Assert.Equal(0, ranOut);
        }
    }
}
