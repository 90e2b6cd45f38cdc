/*
 * Opens the inbox screen when InboxShowViewSignal is dispatched; repeated dispatches while the
 * screen is open do nothing.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
    public class InboxShowViewCommand : Command
    {
        [Inject]
        public InboxController InboxController { private get; set; }

        public override void Execute()
        {
            InboxController.ShowInboxView();
        }
    }
}
