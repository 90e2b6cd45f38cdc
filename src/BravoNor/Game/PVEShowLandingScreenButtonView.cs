/*
 * A stateless UI view whose button-press handler only dispatches the injected
 * ShowLandingScreenSignal.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using BravoNor.PVE;
using BravoNor.Game;
using BravoNor.Common;

namespace BravoNor.Game
{
    public class PVEShowLandingScreenButtonView : View
    {
        [Inject]
        public LandingScreen.ShowLandingScreenSignal ShowLandingScreenSignal { private get; set; }

        public void HandleButtonPressed()
        {
            ShowLandingScreenSignal.Dispatch();
        }
    }
}
