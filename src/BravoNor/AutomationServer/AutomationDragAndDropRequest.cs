/*
 * Holds a drag-and-drop automation request: start and end coordinates on three axes, a target Id,
 * render info text and a settable request type that GetRequestType returns.
 */
using System;

namespace BravoNor.AutomationServer
{
    public class AutomationDragAndDropRequest : AutomationRequest
    {
        public AutomationDragAndDropRequest()
        {
        }

        public Single StartX { get; set; }

        public Single StartY { get; set; }

        public Single StartZ { get; set; }

        public Single EndX { get; set; }

        public Single EndY { get; set; }

        public Single EndZ { get; set; }

        public String Id { get; set; }

        public String RenderInfo { get; set; }

        public AutomationRequestType Type { get; set; }

        public AutomationRequestType GetRequestType()
        {
            return Type;
        }
    }
}
