namespace BravoNor.AutomationServer
{
    /// <summary>
    /// Asks for one cheat command; Parameter carries its argument as text, in the form each
    /// command reads it.
    /// </summary>
    public class AutomationCheatRequest : AutomationRequest
    {
        public string Id { get; set; }

        public AutomationCheatCommandType Command { get; set; }

        public string Parameter { get; set; }

        public AutomationRequestType Type { get; set; }

        public AutomationRequestType GetRequestType()
        {
            return AutomationRequestType.Cheat;
        }
    }
}
