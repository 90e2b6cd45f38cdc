/*
 * A timed startup step that starts the social service and holds the command open until
 * initialization reports back. On success it dismisses the OnlineRequiredForIdentity screen if
 * that screen is on top, then releases the command. On failure without identity it only dispatches
 * the online-required signal.
 */
using BravoNor.Common;
using BravoNor.Application;
using BravoNor.Identity;

namespace BravoNor.Social
{
    public class SetupIxlaRiaAndInitiateIdentityCommand : TimedCommand
    {
        [Inject]
        public SocialService SocialService { private get; set; }

        [Inject]
        public OnlineRequiredForIdentitySignal OnlineRequiredSignal { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        protected override void OnExecute()
        {
            // Keeps the command alive across the asynchronous start; it is paired with Release in
            // the success callback.
            Retain();
            SocialService.Start(OnNimbleInitializeInvoked, OnNimbleInitializeFailedWithoutIdentity);
        }

        private void OnNimbleInitializeInvoked()
        {
            ScreenRequest topScreen = ScreenLoader.GetTopScreen();

            if (topScreen != null)
            {
                string name = topScreen.Name;
                if (!string.IsNullOrEmpty(name) && string.Equals("OnlineRequiredForIdentity", name))
                {
                    ScreenLoader.PopScreen();
                }
            }

            Release();
        }

        private void OnNimbleInitializeFailedWithoutIdentity()
        {
            OnlineRequiredSignal.Dispatch();
        }
    }
}
