/*
 * Timed command that wraps the injected Unity resource loader in an interpreter and appends it at
 * lowest priority to the main resource loader. The main loader must be an IdInterpreterLoader;
 * otherwise the command logs an error and does nothing.
 */
using BravoNor.Application;
using BravoNor.Common;

using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public class AddUnityResourceLoaderInterpreterCommand : TimedCommand
    {
        [Inject]
        public UnityResourceLoader UnityResourceLoader { private get; set; }

        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        [Inject]
        public BravoNor.Engine.ChannelLogger Log { private get; set; }

        protected override void OnExecute()
        {
            var mainInterpretationLoader = this.ResourceLoader as IdInterpreterLoader;
            if (mainInterpretationLoader == null)
            {
                Log.LogError("ASSET_TASK", "Main ResourceLoader is not an interpretation loader.");
                return;
            }

            // Whether this runs before or after the asset-bundle command decides which of the two
            // interpreters ranks higher.
            var unityInterpreter = new ResourceLoaderInterpreter(this.UnityResourceLoader);
            mainInterpretationLoader.AddNewLowestPriorityInterpreter(unityInterpreter);
        }
    }
}
