/*
 * Signal that carries an InitializePackOpeningSceneFromPlayerInventoryConfig to its listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.PackOpening
{
    public class InitializePackOpeningSceneFromPlayerInventorySignal : Signal<InitializePackOpeningSceneFromPlayerInventoryConfig>
    {
    }
}
