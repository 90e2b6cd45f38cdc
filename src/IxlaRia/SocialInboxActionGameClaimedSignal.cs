/*
 * Its string and InboxAction are injected into SocialInboxActionGameClaimedCommand.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class SocialInboxActionGameClaimedSignal : Signal<string, InboxAction>
    {
    }
}
