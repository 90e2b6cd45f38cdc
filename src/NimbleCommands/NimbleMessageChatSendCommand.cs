/*
 * Sends the injected NimbleMessageData through the base send path. After a successful send of a
 * message whose type is "chat", it builds an outgoing direct chat record for the recipient and
 * payload and dispatches it on OnSentDirectChatMessageSignal.
 */
using IxlaRia;
using strange.extensions.injector.impl;

namespace NimbleCommands
{
    /// <summary>
    /// Send a dynamic message to nimble
    /// </summary>
    public class NimbleMessageChatSendCommand : NimbleMessageSendCommand
    {
        public NimbleMessageChatSendCommand() : base()
        {
        }

        [Inject]
        public IxlaRia.OnSentDirectChatMessageSignal OnSentDirectChatMessageSignal { private get; set; }

        [Inject]
        public NimbleMessageData NimbleMessageDataInjected { private get; set; }

        protected override NimbleMessageData MessageData { get { return NimbleMessageDataInjected; } }

        public override void OnSuccess()
        {
            // Messages of other types, such as "challenge" or "system", are still sent but produce
            // no chat record.
            if(MessageData.GetMessageType() == "chat")
            {
                IxlaRia.ChatEventRecord record =
                        IxlaRia.ChatEventRecord.CreateOutgoingDirectMsg(MessageData.GetRecipientPersonaId(), MessageData.GetMessageDataSerialized(), 0);
                OnSentDirectChatMessageSignal.Dispatch(record);
            }
        }
    }
}
