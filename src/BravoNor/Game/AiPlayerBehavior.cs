/*
 * Lets a computer-controlled player respond when the game blocks on an effect that awaits its
 * input. Unless a play is already running, it schedules a coroutine that starts a play through the
 * shared PlayerBehaviorRunner and waits one frame. The coroutine then polls UpdatePlay once per
 * frame until it reports done, and finally schedules a game-state-updated signal. A mulligan phase
 * is ignored when the mulligan checker says this player cannot mulligan.
 */
using System.Collections;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Effects;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public class AiPlayerBehavior : PlayerBehavior
    {
        private readonly int PlayerId;

        [Inject] public global::BravoNor.Core.Services.PlayerBehaviorRunner PlayerBehaviorRunner { private get; set; }
        [Inject] public GameStateUpdatedSignal GameStateUpdatedSignal { private get; set; }
        [Inject] public AsyncScheduler Scheduler { private get; set; }
        [Inject] public MulliganChecker Checker { private get; set; }

        private bool IsSimulatingPlay;

        public AiPlayerBehavior(int playerId)
        {
            PlayerId = playerId;
        }

        public void RespondToBlockingEffect(Effect blockingEffect)
        {
            // While a play is in progress, further blocking effects are ignored, so two coroutines
            // never run plays at once.
            if (IsSimulatingPlay)
            {
                return;
            }

            if (blockingEffect is MulliganPhaseBlockingEffect)
            {
                bool ableToMulligan = Checker.CanPlayerMulligan(PlayerId);
                if (!ableToMulligan)
                {
                    return;
                }
            }

            Scheduler.ScheduleCoroutine(MainThreadCoroutine());
        }

        protected virtual IEnumerator MainThreadCoroutine()
        {
            StartPlay();

            // Yields once, so the first UpdatePlay call happens a frame after StartPlay.
            yield return null;

            while (!PlayerBehaviorRunner.UpdatePlay())
            {
                yield return null;
            }

            FinishPlay();
        }

        private void StartPlay()
        {
            IsSimulatingPlay = true;
            PlayerBehaviorRunner.StartPlay(PlayerId);
        }

        private void FinishPlay()
        {
            // The flag is cleared before the signal is scheduled, so a blocking effect raised in
            // response can start a new play.
            IsSimulatingPlay = false;
            Scheduler.ScheduleAction(() => GameStateUpdatedSignal.Dispatch());
        }
    }
}
