/*
 * Unity view that keeps the phase shown by the indicator and pushes it to the Animator's integer
 * "Phase" parameter as the Turn's numeric value. It also shows a cover sprite whenever surprises
 * are disabled.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class PhaseIndicatorViewComponent : strange.extensions.mediation.impl.View, PhaseIndicatorView
    {
        [Tooltip("This sprite will be set active if the Surprise phase is disabled.")]
        public SpriteRenderer SurpriseCover;

        Turn CurrentPhase = Turn.ZombieMainPhase;
        Animator Animator;
        bool SurprisesCurrentlyDisabled;


        public bool SurprisesDisabled
        {
            get
            { return SurprisesCurrentlyDisabled; }
            set
            {
                SurprisesCurrentlyDisabled = value;
                // Setting the flag also toggles the cover, so SurpriseCover must be assigned
                // before the first set.
                SurpriseCover.gameObject.SetActive(SurprisesCurrentlyDisabled);
            }
        }

        public void SetPhase(Turn newPhase)
        {
            CurrentPhase = newPhase;
            Animator.SetInteger("Phase", (int) newPhase);
        }

        public Turn GetCurrentPhase()
        {
            return CurrentPhase;
        }

        protected override void Start()
        {
            base.Start();
            // The Animator is looked up only here, so SetPhase and DoIntro depend on Start having
            // run.
            Animator = GetComponent<Animator>();
        }

        public void DoIntro()
        { 
            Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
        }
    }
}
