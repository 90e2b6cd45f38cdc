/*
 * Parameterless signal type, kept distinct so it can be bound and injected on its own.
 */
using BravoNor.SettingsScreen;
using strange.extensions.signal.impl;

namespace BravoNor.SettingsScreen
{
    public class CloseSettingsScreenSignal : Signal
    {
    }
}
