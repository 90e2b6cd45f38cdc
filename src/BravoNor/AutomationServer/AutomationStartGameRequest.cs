namespace BravoNor.AutomationServer
{
    /// <summary>
    /// Names the progression node an automated game is played on.
    /// </summary>
    public class AutomationStartGameRequest : AutomationRequest
    {
        public string Id { get; set; }

        public string NodeId { get; set; }

        public string ProgressionId { get; set; }

        public bool SkipHeroSelectScreen { get; set; }

        public AutomationRequestType GetRequestType()
        {
            return AutomationRequestType.StartGame;
        }
    }
}
