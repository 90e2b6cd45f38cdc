/*
 * Plays a hero's enter animation and finishes when the avatar leaves its Enter state. OnStarted
 * sets the Enter trigger and registers an exit action for that state. Until the action runs,
 * IsCompleted and CanYield both report false.
 */
using UnityEngine;
using BravoNor.Common;

namespace BravoNor.Game
{
    public class HeroIntroEffectAnimation : EffectAnimation
    {
        public PlayerView PlayerView;
        private bool Complete;

        public override bool IsCompleted()
        {
            return Complete;
        }

        public override bool CanYield()
        {
            return Complete;
        }

        protected override void OnStarted()
        {
            HeroAvatarView avatar = PlayerView.GetHeroView().GetAvatar();
            avatar.SetAnimationTrigger(AnimatorParameters.EnterTrigger.Id);
            avatar.RegisterForAnimationExitAction(AnimatorStates.EnterState.Id, HandleTimelineEnded);
        }

        private void HandleTimelineEnded(object unused, StateMachineBehaviourListener.AnimatorEventArgs args)
        {
            HeroAvatarView avatar = PlayerView.GetHeroView().GetAvatar();
            // The handler unregisters itself before marking completion, so a later exit from the
            // Enter state does not call it again.
            avatar.UnRegisterForAnimationExitAction(AnimatorStates.EnterState.Id, HandleTimelineEnded);

            Complete = true;

            CompleteSignal.Dispatch(this);
        }
    }
}
