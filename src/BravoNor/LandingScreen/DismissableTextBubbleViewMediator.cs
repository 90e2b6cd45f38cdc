/*
 * Shows or hides the bubble's game object in response to the view's show and dismiss signals, and
 * applies the view's default visibility once at registration. Listeners are added in OnRegister
 * and removed in OnRemove, so a removed mediator stops reacting.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.LandingScreen
{
    public class DismissableTextBubbleViewMediator : Mediator
    {
        [Inject]
        public DismissableTextBubbleView View { private get; set; }

        public override void OnRegister()
        {
            base.OnRegister();

            View.DismissButtonClickedSignal.AddListener(HandleHideButton);
            View.ShowButtonClickedSignal.AddListener(HandleShowButton);

            // Runs the same handlers the buttons use, so the starting state matches the result of
            // a click.
            if (View.VisibleByDefault)
            {
                HandleShowButton();
            }
            else
            {
                HandleHideButton();
            }
        }

        public override void OnRemove()
        {
            base.OnRemove();

            View.DismissButtonClickedSignal.RemoveListener(HandleHideButton);
            View.ShowButtonClickedSignal.RemoveListener(HandleShowButton);
        }

        public void HandleHideButton()
        {
            // Deactivates the view's own game object, hiding everything beneath it.
            View.gameObject.SetActive(false);
        }

        public void HandleShowButton()
        {
            View.gameObject.SetActive(true);
        }
    }
}
