/*
 * Parameterless signal the toast mediator dispatches when continue is pressed.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Quests
{
    public class FeatureUnlockToastScreenDismissedSignal : Signal
    {
    }
}
