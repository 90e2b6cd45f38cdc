/*
 * The signal carries an InboxRecord, which the framework injects into the command; the command
 * then asks IxlaRiaWrapper to delete that message and ignores the status.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class InboxDeleteMessageSignal : Signal<InboxRecord>
    {
    }

    public class InboxDeleteMessageCommand : Command
    {
        [Inject]
        public InboxRecord InboxRecord { get; set; }

        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

        public override void Execute()
        {
            IxlaRiaWrapper.DeleteInboxMessage(InboxRecord,
                (NimbleCommands.NimbleCommandStatus args) =>
                {

                });
        }
    }
}
