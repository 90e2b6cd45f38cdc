/*
 * Button view holding a navigation destination set on the object and raising a signal when
 * pressed.
 */
using BravoNor.Application;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Common
{
    public class NavigationButtonView : View
    {
        public NavigationType Destination;

        public readonly Signal PressedSignal = new Signal();
        
        public void HandleButtonPressed()
        {
            PressedSignal.Dispatch();
        }
    }
}
