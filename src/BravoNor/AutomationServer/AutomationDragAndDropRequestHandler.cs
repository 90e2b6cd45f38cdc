/*
 * Turns an automation drag-and-drop request into a synthetic touch drag and builds the JSON
 * response for it. StartDragAndDrop resolves the start and end points from the request's render
 * info, attaches an AutomationDragAndDropBehavior to the first game object found, and hands it the
 * controller so the drag can finish over later frames. HandleRequest wraps a result and message in
 * a generic DragAndDrop response and converts it to a dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TouchScript;
using Debug = UnityEngine.Debug;

namespace BravoNor.AutomationServer
{
    public class AutomationDragAndDropRequestHandler
    {
        public AutomationDragAndDropRequestHandler()
        {
        }

        /// <summary>
        /// Reports "Fail" here only when the drag behaviour could not be started, for example when
        /// either point resolves to null or an exception is thrown. On success, the behaviour
        /// reports "Pass" later.
        /// </summary>
        public void StartDragAndDrop(AutomationDragAndDropRequest request, AutomationServerController controller)
        {
            // Stays false both when a point is missing and when an exception is thrown, so both
            // paths reach the single "Fail" report below.
            bool dragAndDropBehaviorAdded = false;
            // Stays empty when a point resolves to null, so that failure message is just "Unable
            // to process drag and drop " with a trailing space.
            string dragAndDropFailedResult = string.Empty;
            try
            {
                Vector2? pointNullableStart = AutomationGameObjectUtils.GetPoint(request.RenderInfo, request.StartX, request.StartY, request.StartZ);
                Vector2? pointNullableEnd = AutomationGameObjectUtils.GetPoint(request.RenderInfo, request.EndX, request.EndY, request.EndZ);
                if ((pointNullableStart != null) && (pointNullableEnd != null))
                {
                    GameObject applicationRootObject = AutomationGameObjectUtils.GetFirstGameObject();
                    // The drag runs as a component so its coroutine can span several frames, and
                    // the component destroys itself when done.
                    AutomationDragAndDropBehavior autoDragAndDrop = applicationRootObject.AddComponent<AutomationDragAndDropBehavior>();
                    // Both nullables were checked above, so these casts only unwrap them.
                    autoDragAndDrop.StartDragAndDrop(request, controller, (Vector2)pointNullableStart, (Vector2)pointNullableEnd);
                    dragAndDropBehaviorAdded = true;
                }
            }
            catch (Exception e)
            {
                dragAndDropFailedResult = e.Message;
            }
            if (!dragAndDropBehaviorAdded)
            {
                controller.HandleRequest(request, "Fail", "Unable to process drag and drop " + dragAndDropFailedResult);
            }
        }

        public IDictionary<string, object> HandleRequest(AutomationDragAndDropRequest request, string result = "Pass", string resultMessage = "")
        {
            // The response type is DragAndDrop whatever the result is.
            var responseContainer = new AutomationResponseContainerGeneric(new AutomationResponseMessageGeneric(AutomationRequestType.DragAndDrop));
            responseContainer.ResponseMessage.Result = result;
            responseContainer.ResponseMessage.ResultMessage = resultMessage;
            return ConvertResponse(responseContainer);
        }

        /// <summary>
        /// Returns null when no container is given.
        /// </summary>
        private IDictionary<string, object> ConvertResponse(AutomationResponseContainerGeneric responseMessage)
        {
            IDictionary<string, object> responseContainer = null;
            if (responseMessage != null)
            {
                responseContainer = AutomationObjectParser.ToJsonDictionary(responseMessage);
            }
            return responseContainer;
        }
    }
}
