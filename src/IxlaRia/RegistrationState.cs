/*
 * Holds one snapshot of a registration step for telemetry. The constructor sets all five values
 * once, and their setters are private, so a new state is built for each change.
 */
namespace IxlaRia
{
    /// <summary>
    /// One step of the account registration flow, as reported to telemetry.
    /// </summary>
    public class RegistrationState
    {
        public RegistrationStatus Status { get; private set; }
        public string Email { get; private set; }
        public string StatusCode { get; private set; }
        public string RegistrationSource { get; private set; }
        public string LevelProgression { get; private set; }

        public RegistrationState(RegistrationStatus status, string email, string statusCode, string registrationSource, string levelProgression)
        {
            Status = status;
            Email = email;
            StatusCode = statusCode;
            RegistrationSource = registrationSource;
            LevelProgression = levelProgression;
        }
    }
}
