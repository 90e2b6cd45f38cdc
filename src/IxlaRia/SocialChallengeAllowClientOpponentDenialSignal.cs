/*
 * Signal passing a FriendRecord and a parameterless Action callback.
 */
using System;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class SocialChallengeAllowClientOpponentDenialSignal : Signal<FriendRecord, Action>
    {
    }
}
