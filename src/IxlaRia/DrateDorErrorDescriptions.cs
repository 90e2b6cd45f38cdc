/*
 * String constants that IxlaRiaDrateDorLoginViewController.HandleErrorResponses compares by exact,
 * case-sensitive equality against an incoming error description to choose a localized message. The
 * values mix upper-case codes and human-readable sentences, so the exact text matters.
 */
namespace IxlaRia
{
    public class DrateDorErrorDescriptions
    {
        public const string EMAIL_ALREADY_SENT = "REQUIRE_CODE";
        public const string EMAIL_ALREADY_REGISTERED = "REQUIRE_PASSWORD_OR_CODE";
        public const string TOO_MANY_ATTEMPTS = "TOO_MANY_ATTEMPTS";
        public const string EMAIL_INVALID = "Invalid email format.";
        public const string USER_UNDERAGE = "USER_UNDERAGE";
        public const string INVALID_DATE = "Invalid date format.";
        public const string UNKNOWN_LANGUAGE_CODE = "UNKNOWN_LANGUAGE_CODE";
        public const string INVALID_COUNTRY = "INVALID_COUNTRY";
        public const string SIGNATURE_INVALID = "sig is invalid";
        /// <summary>
        /// Holds the same text as SIGNATURE_INVALID, so this description maps to the
        /// invalid-signature message in the switch.
        /// </summary>
        public const string SIGNATURE_PARAMETER_INVALID = "sig is invalid";
        public const string INVALID_CODE = "INVALID_CODE";
        public const string USER_STATUS_INVALID = "user_status is invalid";
        
        public const string INVALID_PASSWORD_FORMAT = "Invalid password.";
        public const string INVALID_PASSWORD = "code is invalid";
        public const string EMAIL_ADDRESS_NOT_REGISTERED = "INVALID_EMAIL_ADDRESS";
        public const string NIMBLE_ERROR = "NIMBLE_ERROR";
        public const string NETWORK_ERROR = "NETWORK_ERROR";
    }
}
