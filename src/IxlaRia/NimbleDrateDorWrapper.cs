/*
 * Adapts the account service component to the INimbleEAConnect interface. The constructor fetches
 * the component once. Each method forwards its arguments unchanged to the matching service call.
 * Registration, code login, password login and code resend report their outcome through the
 * caller's RequestCallback, while Logout and GetLoginState act on the component directly.
 */
namespace IxlaRia
{
    public class NimbleDrateDorWrapper : INimbleEAConnect
    {
        /// <summary>
        /// This field is fetched in the constructor and never replaced, so every call on one
        /// wrapper goes to the same component instance.
        /// </summary>
        private readonly NimbleBridge_NexusDrateDorService NexusDrateDorService;

        public NimbleDrateDorWrapper()
        {
            NexusDrateDorService = NimbleBridge_NexusDrateDorService.GetComponent();
        }

        public void RegisterUser(string email, string dob, string languageCode, string countryCode,
            NimbleBridge_NexusDrateDorService.RequestCallback callback)
        {
            NexusDrateDorService.RegisterEmail(email, dob, languageCode, countryCode, callback);
        }

        public void LoginUserWithCode(string email, string code, NimbleBridge_NexusDrateDorService.RequestCallback callback)
        {
            NexusDrateDorService.LoginWithCode(email, code, callback);
        }

        public void LoginUserWithPassword(string email, string password, NimbleBridge_NexusDrateDorService.RequestCallback callback)
        {
            NexusDrateDorService.LoginWithPassword(email, password, callback);
        }

        public void ResendUserRegistrationCode(string email, NimbleBridge_NexusDrateDorService.RequestCallback callback)
        {
            NexusDrateDorService.ResendRegistrationCode(email, callback);
        }

        public void Logout()
        {
            NexusDrateDorService.Logout();
        }

        public NimbleBridge_NexusDrateDorService.State GetLoginState()
        {
            return NexusDrateDorService.GetState();
        }
    }
}
