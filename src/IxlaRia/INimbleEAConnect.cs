/*
 * Account contract: register, log in with a code or a password, resend the code and log out. Each
 * request reports through a RequestCallback, and GetLoginState reads the current state.
 */
namespace IxlaRia
{
    public interface INimbleEAConnect
    {
        void RegisterUser(string email, string dob, string languageCode, string countryCode, NimbleBridge_NexusDrateDorService.RequestCallback callback);
        void LoginUserWithCode(string email, string code, NimbleBridge_NexusDrateDorService.RequestCallback callback);
        void LoginUserWithPassword(string email, string password, NimbleBridge_NexusDrateDorService.RequestCallback callback);
        void ResendUserRegistrationCode(string email, NimbleBridge_NexusDrateDorService.RequestCallback callback);
        void Logout();
        NimbleBridge_NexusDrateDorService.State GetLoginState();
    }
}
