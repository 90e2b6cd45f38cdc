/*
 * Clickable debug entry with no state; each click dispatches the parameterless Clicked signal to
 * its listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
    public class NotifierDebugEntryNode : ActionableEntryNode
    {
        public NotifierDebugEntryNode()
        {
            Clicked = new Signal();
        }

        public Signal Clicked { get; private set; }

        public override void HandleClicked()
        {
            Clicked.Dispatch();
        }
    }
}
