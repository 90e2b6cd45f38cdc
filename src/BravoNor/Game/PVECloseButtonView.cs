/*
 * A UI view whose button-press handler dispatches the injected ShowPreviousLevelSignal.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Game
{
    public class PVECloseButtonView : View
    {
        [Inject]
        public ShowPreviousLevelSignal CloseSignal { private get; set; }

        public void HandleButtonPressed()
        {
            CloseSignal.Dispatch();
        }
    }
}
