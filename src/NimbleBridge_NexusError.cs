/// <summary>
/// Error codes for ERROR_DOMAIN; numbers must match the native side, grouped by hundreds: 1xx
/// general, 2xx display name, 3xx argument and registration.
/// </summary>
public class NimbleBridge_NexusError
{
    public const string ERROR_DOMAIN = "NexusError";

    public enum Code
    {
        // Something unexpected happened on the client. Most likely an app
        // error.
        SERVICE_NOT_READY = 100,

        // The client could not verify that the parameters in the request
        // were valid.
        INVALID_SERVER_REQUEST = 101,

        // The client could not verify that the response was valid.
        INVALID_SERVER_RESPONSE = 102,

        // The server understood the request, but is refusing to authorize it.
        // The credentials available to the server do not provide sufficient
        // privileges to perform the request.
        ACCESS_DENIED = 103,


        // Display name already exists.
        DISPLAY_NAME_DUPLICATE = 200 + 1,

        // Display name is too long.
        DISPLAY_NAME_TOO_LONG = 200 + 2,

        // Display name is too short.
        DISPLAY_NAME_TOO_SHORT = 200 + 3,

        // The provided display name is not allowed by the system.
        // This happens during display name verification with the Exhibit.
        DISPLAY_NAME_NOT_ALLOWED = 200 + 4,


        // The client could not verify that the parameters in the request
        // were valid.
        // This happens most frequently as a result of invalid URL parameter
        // values.
        INVALID_ARGUMENT = 300 + 1,

        // Invalid Date format of dob.
        INVALID_DATE_FORMAT = 300 + 2,

        // Invalid Email format.
        INVALID_EMAIL_FORMAT = 300 + 3,

        // Invalid or missing Date of Birth (dob).
        INVALID_DOB = 300 + 4,

        // User age is below the supported limit.
        USER_UNDERAGE = 300 + 5,

        // Failed to send a code to the given email.
        SEND_CODE_FAILED = 300 + 6,

        // Content has been changed too many times.
        // It happens after attempt to change it again.
        TOO_MANY_ATTEMPTS = 300 + 7
    }
}
