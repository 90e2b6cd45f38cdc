/*
 * Timed command that sets up exception handling. In debug builds running outside the editor, it
 * instantiates the exception message UI under the ApplicationRoot object, starts that view
 * listening with build and identity info, and starts the Slack poster. The Copernicus poster is
 * started in every build, whatever the defines.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Identity;
using BravoNor.Multiplayer.Config;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class DebugGlobalExceptionHandlerCommand : TimedCommand
    {
        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject]
        public BuildInfoProvider BuildInfoProvider { private get; set; }

        [Inject]
        public IdentityProvider IdentityProvider { private get; set; }

        [Inject]
        public SlackCrashPoster SlackCrashPoster { private get; set; }

        [Inject]
        public CopernicusCrashPoster CopernicusCrashPoster { private get; set; }

        protected override void OnExecute()
        {
            DefineReader defineReader = DefineReader.GetInstance();
            if (!defineReader.IsEditor() && defineReader.IsDebug())
            {
                GameObject uiObject = ResourceInstantiator.InstantiatePrefabWithoutContextAdd("Bootstrap/ExceptionHandlerMessageUI", GameObject.Find("ApplicationRoot"));
                // Takes the first matching view, including inactive children; indexing throws if
                // the prefab contains none.
                DebugGlobalExceptionHandlerView debugGlobalExceptionHandlerView = uiObject.GetComponentsInChildren<DebugGlobalExceptionHandlerView>(true)[0];
                debugGlobalExceptionHandlerView.StartListening(BuildInfoProvider, IdentityProvider);

                SlackCrashPoster.StartListening();
            }
            CopernicusCrashPoster.StartListening();
        }
    }
}
