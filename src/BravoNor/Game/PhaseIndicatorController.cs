/*
 * Queues turn-phase visuals on the effect animation queue instead of changing the view directly.
 * SetPhase queues a label update bound to View, with a wait time of 1 and no immediate yield.
 * ChangeActiveHero queues a hero-active animation whose IsLocal flag is set when the phase belongs
 * to the local player.
 */
using Assets.Scripts.Game;
using BravoNor.Core.Data;

namespace BravoNor.Game
{
    public class PhaseIndicatorController
    {
        [Inject]
        public EffectAnimationFactory EffectAnimationFactory { private get; set; }
        [Inject]
        public EffectAnimationQueue EffectAnimationQueue { private get; set; }
        [Inject]
        public VisualTurnPhaseModel VisualTurnPhaseModel { private get; set; }

        /// <summary>
        /// Unlike the injected members, View must be assigned before SetPhase is called, because
        /// each queued animation captures it.
        /// </summary>
        public PhaseIndicatorViewComponent View { private get; set; }

        public void SetPhase(Turn newPhase)
        {
            StartLabelChangeAnimation(newPhase, false);
        }

        private void StartLabelChangeAnimation(Turn newPhase, bool immediateYield)
        {
            UpdatePhaseIndicatorEffectAnimation animation =
                EffectAnimationFactory.CreateEffectAnimation<UpdatePhaseIndicatorEffectAnimation>();
            animation.NewPhase = newPhase;
            animation.PhaseView = View;
            animation.WaitAnimationTime = 1;
            animation.CanYieldNow = immediateYield;
            EffectAnimationQueue.AddAnimation(animation);
        }

        public void ChangeActiveHero(Turn newPhase)
        {
            bool isLocalPhase = VisualTurnPhaseModel.IsLocalPlayerPhase(newPhase);
            HeroActivePhaseEffectAnimation animation = EffectAnimationFactory.CreateEffectAnimation<HeroActivePhaseEffectAnimation>();
            animation.IsLocal = isLocalPhase;
            EffectAnimationQueue.AddAnimation(animation);
        }
    }
}
