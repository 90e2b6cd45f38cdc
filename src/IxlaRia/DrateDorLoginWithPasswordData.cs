/*
 * Pairs an email with an account password in one struct value.
 */
namespace IxlaRia
{
    public struct DrateDorLoginWithPasswordData
    {
        public string UserEmail;
        public string AccountPassword;
    }
}
