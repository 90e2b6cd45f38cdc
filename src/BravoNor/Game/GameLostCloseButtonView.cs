/*
 * Dispatches ShowPreviousLevelSignal whenever HandleButtonPressed is called, and does nothing
 * else.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
    class GameLostCloseButtonView : View
    {
        [Inject]
        public ShowPreviousLevelSignal CloseSignal { private get; set; }

        public void HandleButtonPressed()
        {
            CloseSignal.Dispatch();
        }
    }
}
