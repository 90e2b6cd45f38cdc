/*
 * Pairs an email with an auth code, the form InitiateCodeVerification takes.
 */
namespace IxlaRia
{
    public struct DrateDorLoginWithCodeData
    {
        public string UserEmail;
        public string AuthCode;
    }
}
