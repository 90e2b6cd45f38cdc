/*
 * Signal passing a FriendRecord and a string-taking Action callback.
 */
using System;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class SocialChallengeGetClientOpponentDenialReasonSignal : Signal<FriendRecord, Action<string>>
    {
    }
}
