using strange.extensions.signal.impl;

namespace NimbleCommands
{
    /// <summary>
    /// Command to Broadcast our presence to Nimble's presence service
    /// </summary>
    public class NimblePresenceServiceBroadcastSignal : Signal<string, NimbleCommandDelegate> {}
}
