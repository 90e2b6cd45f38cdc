/*
 * A popup view whose button and device back press both raise the same click signal for its
 * mediator. The view closes itself by popping the top screen from the screen loader.
 */
using BravoNor.Common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class OnlineRequiredForSocialFeaturesView : View, ISocialNetworkBlockingPopup
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        public Signal ButtonClickedSignal = new Signal();

        public void HandleButtonClicked()
        {
            ButtonClickedSignal.Dispatch();
        }

        public void OnBackPressed()
        {
            HandleButtonClicked();
        }

        public void Close()
        {
            ScreenLoader.PopScreen();
        }
    }
}
