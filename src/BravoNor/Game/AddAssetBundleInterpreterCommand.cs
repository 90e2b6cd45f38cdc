/*
 * Timed command that appends an asset-bundle interpreter, built from the bundle manager and path
 * provider, at lowest priority to the main resource loader. It works only when the injected
 * ResourceLoader is an IdInterpreterLoader; otherwise it logs an error and adds nothing.
 */
using BravoNor.Application;
using BravoNor.Common;

using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public class AddAssetBundleInterpreterCommand : TimedCommand
    {
        [Inject]
        public AssetBundleManager AssetBundleManager { private get; set; }

        [Inject]
        public AssetPathProviderInterface PathProvider { private get; set; }

        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        [Inject]
        public BravoNor.Engine.ChannelLogger Log { private get; set; }

        protected override void OnExecute()
        {
            var mainInterpretationLoader = this.ResourceLoader as IdInterpreterLoader;
            if (mainInterpretationLoader == null)
            {
                Log.LogError("ASSET_TASK", "ResourceLoader is not an interpretation loader.");
                return;
            }

            var bundleInterpreter = new AssetBundleInterpreter(this.AssetBundleManager, this.PathProvider);
            // Each such call adds at the lowest priority, so the order in which these commands run
            // decides the interpreters' relative priority.
            mainInterpretationLoader.AddNewLowestPriorityInterpreter(bundleInterpreter);
        }
    }
}
