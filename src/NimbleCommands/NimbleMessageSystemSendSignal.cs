using strange.extensions.signal.impl;

namespace NimbleCommands
{
    /// <summary>
    /// Send a system message to Nimble
    /// </summary>
    public class NimbleMessageSystemSendSignal : Signal<NimbleMessageSystemData, NimbleCommandDelegate> {}
}
