/*
 * Parameterless signal named for the extra-screen-closed notice; it carries no data.
 */
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    public class NotifyGameOverFlowCoordinatorExtraScreenClosedSignal : Signal
    {
    }
}
