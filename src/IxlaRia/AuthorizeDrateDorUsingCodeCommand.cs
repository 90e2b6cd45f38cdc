/*
 * Verifies a one-time login code for an email address. Execute retains the command and sends the
 * stored email and code through the wrapper, with AuthorizeAccountRequestCallback as the reply
 * handler. It then tells the login controller that it is waiting. The callback either passes an
 * error description to the controller, or dispatches the registration-complete and
 * secondary-login-success signals and records the email on the user.
 */
namespace IxlaRia
{

    using strange.extensions.command.impl;

    public class AuthorizeDrateDorUsingCodeCommand : Command
    {

        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        [Inject]
        public DrateDorLoginWithCodeData DrateDorLoginWithCodeData { private get; set; }

        [Inject]
        public DrateDorRegistrationCompleteSignal DrateDorRegistrationCompleteSignal { private get; set; }

        [Inject]
        public LoginToSecondaryAuthenticatorSuccessfulSignal LoginToSecondaryAuthenticatorSuccessfulSignal { private get; set; }

        [Inject]
        public IDrateDorLoginController DrateDorLoginController { private get; set; }

        [Inject]
        public IxlaRiaUser IxlaRiaUser { private get; set; }

        public override void Execute()
        {
            // Retain keeps the command alive after Execute returns so the callback can still run.
            // The Release at the end of the callback is the matching call.
            Retain();
            IxlaRiaWrapper.LoginToDrateDorWithCode(DrateDorLoginWithCodeData.UserEmail, DrateDorLoginWithCodeData.AuthCode,
                new NimbleBridge_NexusDrateDorService.RequestCallback(AuthorizeAccountRequestCallback));
            DrateDorLoginController.AwaitingVerficationResponse();
        }

        private void AuthorizeAccountRequestCallback(SimpleJSON.JSONNode data, NimbleBridge_Error response)
        {

            // Any non-success result takes this branch, and the user's email is left unchanged.
            if (!NimbleErrorUtilities.IsSuccess(response))
            {
                DrateDorLoginController.HandleErrorResponses(IxlaRiaUtilities.GetErrorDescriptionFromNimbleError(response));
            }
            else
            {
                DrateDorRegistrationCompleteSignal.Dispatch();
                LoginToSecondaryAuthenticatorSuccessfulSignal.Dispatch(AuthenticatorKeys.DRATEDOR);
                
                IxlaRiaUser.PlayerEAEmailId = DrateDorLoginWithCodeData.UserEmail;

            }

            // Release runs after both branches, so the command is freed whether the login failed
            // or succeeded.
            Release();

        }

    }

}
