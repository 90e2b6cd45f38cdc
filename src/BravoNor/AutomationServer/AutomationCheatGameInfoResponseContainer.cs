/*
 * Models the JSON reply for cheat requests that return text. The container wraps one response
 * whose request type is set to the Cheat type at construction and whose ResultMessage starts
 * empty.
 */
namespace BravoNor.AutomationServer
{
    public class AutomationCheatGameInfoResponseContainer
    {
        public AutomationCheatGameInfoResponse ResponseMessage;
        
        public AutomationCheatGameInfoResponseContainer(AutomationCheatGameInfoResponse responseMessage)
        {
            ResponseMessage = responseMessage;
        }        
    }

    public class AutomationCheatGameInfoResponse
    {
        public string ResquestType;
        public string Result;        
        public string GameInfo;
        public string ResultMessage = string.Empty;
        
        public AutomationCheatGameInfoResponse()
        {
            ResquestType = AutomationRequestType.Cheat.ToString();
        }
    }
}
