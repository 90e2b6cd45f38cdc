/*
 * Base command for sending a custom message. Execute wraps the subclass's MessageData (recipient,
 * type and payload) in a custom message and sends it through the messaging service wrapper
 * singleton. On a successful response it calls the subclass's OnSuccess first and then reports
 * Success; on failure it reports Fail without calling OnSuccess.
 */
using IxlaRia;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace NimbleCommands
{
    /// <summary>
    /// Send a dynamic message to nimble
    /// </summary>
    public abstract class NimbleMessageSendCommand : NimbleCommand
    {
        protected abstract NimbleMessageData MessageData { get; }
        public abstract void OnSuccess();

        protected NimbleMessageSendCommand() : base() { }

        public override void Execute()
        {
            SendMessage();
        }

        protected void SendMessage()
        {
            NimbleBridge_CustomMessage message = new NimbleBridge_CustomMessage(
                                                            MessageData.GetRecipientPersonaId(),
                                                            MessageData.GetMessageType(),
                                                            MessageData.GetMessageDataSerialized());
            IxlaRiaWrapper.Instance.NimbleMessagingServiceWrapper.SendMessage(message, OnSendMessageDirect);
        }

        private void OnSendMessageDirect(NimbleBridge_Error response)
        {
            if (response.IsSuccess())
            {
                // OnSuccess runs before the delegate, so its signals fire before the caller learns
                // the send finished.
                OnSuccess();
                NimbleCommandDelegate(NimbleCommandStatus.Success);
            }
            else
            {
                NimbleCommandDelegate(NimbleCommandStatus.Fail);
            }
        }
    }
}
