/*
 * Controls the game-over rewards screen's show and hide animations and turns the animator's
 * arrival in its shown or hidden state into a signal. StartShowingScreen and StartHidingScreen
 * only set animator triggers. The view's state machine listener later calls OnFullyShown or
 * OnFullyHidden, which dispatch the matching signal.
 */
using static BravoNor.Common.StateMachineBehaviourListener;

namespace BravoNor.GameOver
{
    public class GameOverRewardsScreenController
    {
        public strange.extensions.signal.impl.Signal OnScreenFullyShownSignal = new strange.extensions.signal.impl.Signal();
        public strange.extensions.signal.impl.Signal OnScreenFullyHiddenSignal = new strange.extensions.signal.impl.Signal();

        private readonly GameOverRewardsView View;

        /// <summary>
        /// The enter actions are keyed by the Id of the view's shown and hidden animation
        /// parameters, so each signal fires only when the animator enters that state.
        /// </summary>
        public GameOverRewardsScreenController(GameOverRewardsView view)
        {
            View = view;

            //register anims to indicate when we are fully shown or fully hidden
            AnimationParameter animationParameter = View.ShownStateName;
            View.StateMachineBehaviourListener.RegisterEnterAction(animationParameter.Id, OnFullyShown);

            animationParameter = View.HiddenStateName;
            View.StateMachineBehaviourListener.RegisterEnterAction(animationParameter.Id, OnFullyHidden);
        }

        public void StartShowingScreen()
        {
            // Returns at once. Listeners should be on OnScreenFullyShownSignal before this call,
            // because the signal fires later from the animator.
            View.ScreenAnimator.SetTrigger(View.ShowAnim);
        }

        private void OnFullyShown(object sender, AnimatorEventArgs e)
        {
            OnScreenFullyShownSignal.Dispatch();
        }

        public void StartHidingScreen()
        {
            View.ScreenAnimator.SetTrigger(View.HideAnim);
        }

        private void OnFullyHidden(object sender, AnimatorEventArgs e)
        {
            OnScreenFullyHiddenSignal.Dispatch();
        }
    }
}
