/*
 * Handler for one custom message type: dispatches received messages and reacts to connected
 * channels.
 */
namespace IxlaRia
{
    public interface INimbleMessagingBase
    {
        string MessageCustomType { get; }
        void DispatchMessageReceived(NimbleBridge_CustomMessage customMessage);
        void OnConnect(NimbleBridge_MessagingChannel[] channels);
    }
}
