/*
 * Receives the key and InboxAction from the game-done signal through injection.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
    public class SocialInboxActionGameDoneCommand : Command
    {
        [Inject]
        public string RecordKey { private get; set; }

        [Inject]
        public InboxAction Action { private get; set; }
    }
}
