/*
 * Holds the reply for requests answered without a handler of their own. It carries the request
 * type's enum name, a Result, and a ResultMessage that starts empty. Callers set Result and
 * ResultMessage after construction.
 */
namespace BravoNor.AutomationServer
{
    /// <summary>
    /// Wraps a plain response so the parser serializes it under ResponseMessage.
    /// </summary>
    public class AutomationResponseContainerGeneric
    {
        public AutomationResponseMessageGeneric ResponseMessage;

        public AutomationResponseContainerGeneric(AutomationResponseMessageGeneric responseMessage)
        {
            ResponseMessage = responseMessage;
        }
    }

    public class AutomationResponseMessageGeneric
    {
        public string ResquestType;
        public string Result;
        public string ResultMessage = string.Empty;

        public AutomationResponseMessageGeneric(AutomationRequestType requestType)
        {
            ResquestType = requestType.ToString();
        }
    }
}
