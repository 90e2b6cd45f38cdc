using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace NimbleCommands
{
    /// <summary>
    /// Command to update the player's persona name on Nimble (assuming they don't have the same name as an
    /// existing persona
    /// </summary>
    public class NimblePersonaSetDisplayNameSignal : Signal<string, NimbleCommandDelegate> {}
}
