/*
 * Declares a parameterless signal and its command, which asks the screen loader to load a
 * NameEntryView from the NetworkUnavailable prefab key.
 */
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace IxlaRia
{
    public class ShowNetworkNotAvailableScreenSignal : Signal
    {
    }

    public class ShowNetworkNotAvailableScreenCommand : Command
    {
        [Inject]
        public IScreenLoader ScreenLoader { get; set; }

        public override void Execute()
        {
            ScreenLoader.LoadScreenView<NameEntryView>(PrefabPathConfigKey.NetworkUnavailable);
        }
    }

}
