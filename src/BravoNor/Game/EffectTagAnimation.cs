/*
 * Instant animation: on start it dispatches ShowEffectTagSignal with its Data and then its own
 * CompleteSignal. It always reports complete and yieldable, so it never holds up a queue.
 */
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Game
{
    public class EffectTagAnimation : EffectAnimation
    {
        public EffectTagData Data;

        [Inject]
        public ShowEffectTagSignal ShowEffectTagSignal { private get; set; }

        public override bool IsCompleted()
        {
            return true;
        }

        public override bool CanYield()
        {
            return true;
        }

        protected override void OnStarted()
        {
            ShowEffectTagSignal.Dispatch(Data);
            CompleteSignal.Dispatch(this);
        }
    }
}
