/*
 * At the end of a reveal phase, queues an UnhideSunAnimation for the opponent's sun counter if
 * that counter still holds hidden sun. The counter is looked up through the non-entity view map;
 * when the hidden amount is zero or less, nothing is queued.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class RevealPhaseEndRecordProcessor
    {
        [Inject]
        public NonEntityViewMapper ViewMap { private get; set; }

        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }
        
        public void ProcessRecord(RevealPhaseEndRecord record)
        {
            var sunView = ViewMap.GetViewObject<SunCountView>(NonEntityViewId.OpponentSunCounter);

            int hiddenSunAmount = sunView.GetHiddenAvailableSun();
            // UnhideSunAnimation divides its time by the hidden amount and finishes only after its
            // last deduction, so it is queued only for a positive amount.
            if (hiddenSunAmount > 0)
            {
                var animation = AnimationFactory.CreateEffectAnimation<UnhideSunAnimation>();
                animation.View = sunView;
                AnimationQueue.AddAnimation(animation);
            }
        }
    }
}
