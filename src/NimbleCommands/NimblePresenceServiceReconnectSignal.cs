using strange.extensions.signal.impl;

namespace NimbleCommands
{
    /// <summary>
    /// Command to reconnect to Nimble presence service
    /// </summary>
    public class NimblePresenceServiceReconnectSignal : Signal<NimbleCommandDelegate> {}
}
