using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Signals that the game over screen reward presentations
    /// have completed, and we can show the end of match screen
    /// </summary>
    public class ShowPostGameFinalScreenSignal : Signal<bool>
    {
    }
}
