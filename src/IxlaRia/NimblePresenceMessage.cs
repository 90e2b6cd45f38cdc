namespace IxlaRia
{
    /// <summary>
    /// A presence update received from the presence service: whose, the status text, and when.
    /// </summary>
    public class NimblePresenceMessage
    {
        public string PersonaId { get; private set; }
        public string Status { get; private set; }
        public long Timestamp { get; private set; }

        public NimblePresenceMessage(NimbleBridge_PresenceService.PresenceStatusUpdate update)
        {
            PersonaId = update.personaId;
            Status = update.status;
            Timestamp = update.timestamp;
        }
    }
}
