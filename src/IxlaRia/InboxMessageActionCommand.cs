/*
 * Runs when an inbox action button is pressed, receiving the record and action dispatched with
 * InboxMessageActionSignal by injection. An open-URL action opens its Data as a link, and every
 * other type is forwarded to the game together with the message id.
 */
using strange.extensions.command.impl;
using BravoNor.Utilities;

namespace IxlaRia
{
    public class InboxMessageActionCommand : Command
    {
        [Inject]
        public SocialInboxActionPassToGameSignal SocialInboxActionPassToGameSignal { private get; set; }

        [Inject]
        public InboxRecord Record { private get; set; }
        [Inject]
        public InboxAction Action { private get; set; }

        public override void Execute()
        {
            if (Action.Type == InboxMessageActionTypes.ActionOpenURL)
            {
                WebUtils.OpenURL(Action.Data);
            }
            else
            {
                SocialInboxActionPassToGameSignal.Dispatch(Record.MessageId, Action);
            }
        }
    }
}
