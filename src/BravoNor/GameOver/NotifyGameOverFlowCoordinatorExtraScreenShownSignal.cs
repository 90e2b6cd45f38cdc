/*
 * Parameterless signal named for the extra-screen-shown notice; it carries no data.
 */
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    public class NotifyGameOverFlowCoordinatorExtraScreenShownSignal : Signal
    {
    }
}
