using strange.extensions.signal.impl;

namespace NimbleCommands
{
    /// <summary>
    /// Receives command to decline an invitation request
    /// </summary>
    public class NimbleInvitationDeclineSignal : Signal<string, NimbleCommandDelegate> {}
}
