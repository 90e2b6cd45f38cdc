/*
 * Carries the screen config when pack opening finishes.
 */
using strange.extensions.signal.impl;

namespace BravoNor.PackOpening
{
    public class PackOpeningFinishedSignal : Signal<PackOpeningScreenConfig>
    {
    }
}
