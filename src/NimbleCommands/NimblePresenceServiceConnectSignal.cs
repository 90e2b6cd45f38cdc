using strange.extensions.signal.impl;

namespace NimbleCommands
{
    /// <summary>
    /// Command to connect to Nimble presence service
    /// </summary>
    public class NimblePresenceServiceConnectSignal : Signal<NimbleCommandDelegate> {}
}
