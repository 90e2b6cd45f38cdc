/*
 * Signal carrying one parameterless Action callback to its listeners.
 */
using System;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class SocialChallengeAllowClientOverrideSignal : Signal<Action>
    {
    }
}
