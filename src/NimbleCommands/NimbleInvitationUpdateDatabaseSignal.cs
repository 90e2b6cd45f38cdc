using strange.extensions.signal.impl;

namespace NimbleCommands
{
    /// <summary>
    /// This command will check Nimble for the list of accounts in the current user's Invitation Request
    /// list and update the Unity database accordingly
    /// </summary>
    public class NimbleInvitationUpdateDatabaseSignal : Signal<NimbleCommandDelegate> {}
}
