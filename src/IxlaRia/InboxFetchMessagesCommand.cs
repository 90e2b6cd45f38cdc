/*
 * Dispatching InboxFetchMessagesSignal runs this command, which asks IxlaRiaWrapper to fetch inbox
 * messages; the returned status is ignored.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class InboxFetchMessagesSignal : Signal
    {
    }

    public class InboxFetchMessagesCommand : Command
    {
        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

        public override void Execute()
        {
            // Not retained, so the command ends without waiting for the fetch result.
            IxlaRiaWrapper.FetchInboxMessages(
                (NimbleCommands.NimbleCommandStatus args) =>
                {
                
                });
        }
    }
}
