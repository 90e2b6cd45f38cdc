/*
 * Carries the pressed message's record and its action to InboxMessageActionCommand.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class InboxMessageActionSignal : Signal<InboxRecord, InboxAction>
    {
    }
}
