namespace IxlaRia
{
    /// <summary>
    /// The made-up account the account-login cheats register and log in with.
    /// </summary>
    public static class DrateDorDebugConstants
    {
        public const string DRATEDOR_TEST_EMAIL = "social.test@example.com";
        public const string DRATEDOR_TEST_CODE = "000000";
        public const string DRATEDOR_TEST_PASSWORD = "test-password";
    }
}
