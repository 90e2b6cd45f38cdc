/*
 * Holds the single email a code resend needs; unset, it is null.
 */
namespace IxlaRia
{
    public struct DrateDorRegistrationResendCodeData
    {
        public string UserEmail;
    }
}
