/*
 * A view whose button handler only dispatches the injected signal that shows whatever follows the
 * splash screen; it holds no state of its own.
 */
using BravoNor.Application;
using BravoNor.Common;
using strange.extensions.mediation.impl;

namespace BravoNor.Progression
{
    public class PVEPretendItsRealButtonView : View
    {
        [Inject] 
        public ShowWhateverIsAfterTheSplashScreenSignal ShowWhateverIsAfterTheSplashScreenSignal { private get; set; }
        
        
        public void HandleButtonPressed()
        {
            ShowWhateverIsAfterTheSplashScreenSignal.Dispatch();
        }
    }
}
