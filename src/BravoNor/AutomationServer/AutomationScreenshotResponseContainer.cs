/*
 * Holds a screenshot reply shaped like the generic one, with a Screenshot string added. The
 * constructor sets only the request type's enum name, so Result, Screenshot and ResultMessage
 * (which starts empty) are filled in afterwards.
 */
namespace BravoNor.AutomationServer
{
    /// <summary>
    /// Wraps a screenshot response so the parser serializes it under ResponseMessage.
    /// </summary>
    public class AutomationScreenshotResponseContainer
    {
        public AutomationScreenshotResponse ResponseMessage;

        public AutomationScreenshotResponseContainer(AutomationScreenshotResponse responseMessage)
        {
            ResponseMessage = responseMessage;
        }
    }

    public class AutomationScreenshotResponse
    {
        public string ResquestType;
        public string Result;
        public string ResultMessage = string.Empty;
        public string Screenshot;

        public AutomationScreenshotResponse(AutomationRequestType requestType)
        {
            ResquestType = requestType.ToString();
        }
    }
}
