/*
 * Contract for the account sign-up and code-login flow: showing the sign-up view, starting
 * registration or code verification, resending the code and handling error text.
 * CheatSetRegistrationResponse takes an error string directly, and GetRegistrationError reads one
 * back.
 */
namespace IxlaRia
{
    public interface IDrateDorLoginController
    {
        void LoadAndShowSignUpView();
        void AwaitingVerficationResponse();
        void EmailSignUpSuccess();
        void DrateDorRegistrationComplete();
        void ResendAuthCode();
        void ResendAuthCodeSuccess();
        void InitiateEmailRegistration(DrateDorRegistrationData registrationData);
        void InitiateCodeVerification(DrateDorLoginWithCodeData codeData);
        void HandleErrorResponses(string errorDescription);
        void CheatSetRegistrationResponse(string cheatErrorResponse);
        string GetRegistrationError();
    }
}
