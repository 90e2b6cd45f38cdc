using System.Collections.Generic;

namespace BravoNor.AutomationServer
{
    /// <summary>
    /// Wraps a response that carries a tree of named values (objects of the scene, device facts).
    /// </summary>
    public class AutomationGetGameHierarchyResponseContainer
    {
        public AutomationGetGameHierarchyResponse ResponseMessage;

        public AutomationGetGameHierarchyResponseContainer(AutomationGetGameHierarchyResponse responseMessage)
        {
            ResponseMessage = responseMessage;
        }
    }

    public class AutomationGetGameHierarchyResponse
    {
        public string ResquestType;
        public string Result;
        public string ResultMessage = string.Empty;
        public List<AutomationJsonGameObject> JsonGameObjectList;

        public AutomationGetGameHierarchyResponse(AutomationRequestType requestType)
        {
            ResquestType = requestType.ToString();
        }
    }
}
