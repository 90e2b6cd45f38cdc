/*
 * Hides the top HUD using the hidden config, then dispatches SetupVersusScreenSignal, the signal
 * type the versus-screen mediator listens to so it can build its heroes, names and avatars.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.VersusScreen
{
    public class ShowVersusScreenCommand : HeroesCommand
    {
        [Inject]
        public SetupVersusScreenSignal StartAnimationSignal { private get; set; }
        [Inject]
        public ApplyTopHudConfigSignal ApplyTopHudConfigSignal { private get; set; }

        public override void Execute ()
        {
            ApplyTopHudConfigSignal.Dispatch (TopHudConfig.HiddenConfig);
            StartAnimationSignal.Dispatch ();
        }
    }
}
