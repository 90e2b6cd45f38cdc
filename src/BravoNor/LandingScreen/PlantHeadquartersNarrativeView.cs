/*
 * Holds the Plant HQ narrative animator and dispatches ShowPlantHeadQuartersSignal when the
 * animation calls back on completion.
 */
using BravoNor.Common;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.LandingScreen
{
    public class PlantHeadquartersNarrativeView : View
    {
        /// <summary>
        /// Nothing in this class reads the field, and UsedImplicitly marks it as set from outside
        /// code.
        /// </summary>
        [UsedImplicitly]
        public Animator Animator;

        [Inject]
        public ShowPlantHeadQuartersSignal ShowPlantHeadQuartersSignal { private get; set; }

        // Registered in the animator for the Plant HQ narrative
        public void OnPlantHeadquartersNarrativeAnimationComplete()
        {
            ShowPlantHeadQuartersSignal.Dispatch();
        }
    }
}
