/*
 * Sends the injected system message data through the base send path. After each successful send,
 * it dispatches a system chat record for the recipient and payload on
 * OnSentDirectChatMessageSignal.
 */
using IxlaRia;
using strange.extensions.injector.impl;

namespace NimbleCommands
{
    /// <summary>
    /// Send a system message to Nimble
    /// </summary>
    public class NimbleMessageSystemSendCommand : NimbleMessageSendCommand
    {
        public NimbleMessageSystemSendCommand() : base()
        {
        }

        [Inject]
        public IxlaRia.OnSentDirectChatMessageSignal OnSentDirectChatMessageSignal { private get; set; }

        [Inject]
        public NimbleMessageSystemData NimbleSystemMessageData { private get; set; }

        /// <summary>
        /// The base class reads this property, so the injected system data is what gets sent.
        /// </summary>
        protected override NimbleMessageData MessageData { get { return NimbleSystemMessageData; } }

        public override void OnSuccess()
        {
            IxlaRia.ChatEventRecord record = IxlaRia.ChatEventRecord.CreateSystemChatMsg(MessageData.GetRecipientPersonaId(), MessageData.GetMessageDataSerialized());
            OnSentDirectChatMessageSignal.Dispatch(record);
        }
    }
}
