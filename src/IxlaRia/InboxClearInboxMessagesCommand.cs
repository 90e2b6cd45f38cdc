/*
 * Dispatching InboxClearInboxMessagesSignal runs this command, which asks IxlaRiaWrapper to clear
 * the inbox; the returned status is ignored.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class InboxClearInboxMessagesSignal : Signal
    {
    }

    public class InboxClearInboxMessagesCommand : Command
    {
        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

        public override void Execute()
        {
            // The command is not retained, so it ends once the request is issued rather than when
            // the callback arrives.
            IxlaRiaWrapper.ClearInboxMessages(
                (NimbleCommands.NimbleCommandStatus args) =>
                {
                
                });
        }
    }
}
