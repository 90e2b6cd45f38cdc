/*
 * Connects the screen-space scrim view to the game's signals. Clicks on the cut-out are forwarded
 * to ScrimHoleObjectClickedSignal, and ScrimHoleInvokeObjectClickActionSignal makes the view press
 * the cut-out's button. OnRemove detaches the listeners that OnRegister added.
 */
using BravoNor.Common;
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
    public class ScreenSpaceScrimViewMediator : Mediator
    {
        [Inject]
        public ScreenSpaceScrimView View { private get; set; }

        [Inject]
        public ScrimHoleObjectClickedSignal ScrimHoleObjectClickedSignal { private get; set; }

        [Inject]
        public ScrimHoleInvokeObjectClickActionSignal ScrimHoleInvokeObjectClickActionSignal { private get; set; }
        
        public override void OnRegister()
        {
            View.CutoutObjectClickedSignal.AddListener(ScrimHoleObjectClickedSignal.Dispatch);
            ScrimHoleInvokeObjectClickActionSignal.AddListener(View.ClickOnCutoutObject);
        }

        public override void OnRemove()
        {
            // Method-group delegates with the same target and method compare equal, so these calls
            // remove the exact listeners registered in OnRegister.
            View.CutoutObjectClickedSignal.RemoveListener(ScrimHoleObjectClickedSignal.Dispatch);
            ScrimHoleInvokeObjectClickActionSignal.RemoveListener(View.ClickOnCutoutObject);
        }
    }
}
