/// <summary>
/// Pairs a group id with message text for an outgoing broadcast; the constructor sets both fields.
/// </summary>
public struct NimbleBridge_OutgoingBroadcast
{
    public string groupId;
    public string messageContent;

    public NimbleBridge_OutgoingBroadcast(string groupId, string messageContent)
    {
        this.groupId = groupId;
        this.messageContent = messageContent;
    }
}
