/*
 * Signal carrying an Action, the same type HandleClientChallengeOverrideRequestCommand injects as
 * its block callback.
 */
using System;
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class HandleClientChallengeOverrideRequestSignal : Signal<Action>
    {
    }
}
