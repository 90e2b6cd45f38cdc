/*
 * Deletes the inbox messages for one record key. It finds all elements stored under the injected
 * key in the wrapper's inbox database and dispatches InboxDeleteMessageSignal once for each of
 * them.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;

namespace IxlaRia
{
    public class SocialInboxActionGameClaimedCommand : Command
    {
        [Inject]
        public InboxDeleteMessageSignal InboxDeleteMessageSignal { get; set; }

        [Inject]
        public string RecordKey { private get; set; }

        [Inject]
        public InboxAction Action { private get; set; }

        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

        public override void Execute()
        {
            var inboxDatabase = IxlaRiaWrapper.GetInboxDatabase();
            List<ICarrotDatabaseElement> records = inboxDatabase.Find(RecordKey);

            // The foreach casts each element to InboxRecord, so an element of any other type
            // throws InvalidCastException; an empty result dispatches nothing.
            foreach (InboxRecord record in records)
            {
                InboxDeleteMessageSignal.Dispatch(record);
            }
        }
    }
}
