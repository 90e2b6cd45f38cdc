using System;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Queues the pause that the game pace settings give a record's type, so the board holds still
    /// for that long before the next record's animations.
    /// </summary>
    public class RecordDelayProcessor
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public EffectAnimationQueue EffectAnimationQueue { private get; set; }

        public void ProcessRecord(Record record)
        {
            GamePaceConfig pace = GameConfig.GamePaceConfig;
            Func<float> delay;
            if (pace == null || pace.RecordDelayMap == null || !pace.RecordDelayMap.TryGetValue(record.GetType(), out delay))
            {
                return;
            }
            float seconds = delay();
            if (seconds > 0f)
            {
                EffectAnimationQueue.AddAnimation(new RecordDelayAnimation(seconds));
            }
        }

        /// <summary>
        /// Holds the queue for a number of seconds.
        /// </summary>
        private class RecordDelayAnimation : EffectAnimation
        {
            private float TimeLeft;
            private bool IsComplete;

            public RecordDelayAnimation(float seconds)
            {
                TimeLeft = seconds;
            }

            public override bool IsCompleted()
            {
                return IsComplete;
            }

            public override bool CanYield()
            {
                return IsComplete;
            }

            protected override void OnStarted()
            {
            }

            public override void Update()
            {
                if (IsComplete)
                {
                    return;
                }
                TimeLeft -= Time.deltaTime;
                if (TimeLeft <= 0f)
                {
                    IsComplete = true;
                    FinishAnimation();
                }
            }
        }
    }
}
