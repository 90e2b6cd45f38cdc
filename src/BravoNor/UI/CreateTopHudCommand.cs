/*
 * Loads the top HUD prefab asynchronously under the context view and registers it with
 * TopHudProvider. Retain keeps the command from completing before the load callback, and Release
 * in that callback completes it.
 */
using BravoNor.Application;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.UI
{
    public class CreateTopHudCommand : TimedCommand
    {
        [Inject] public ResourceInstantiator ResourceInstantiator { private get; set; }
        [Inject(ContextKeys.CONTEXT_VIEW)] public GameObject ContextView { private get; set; }
        [Inject] public TopHudProvider TopHudProvider { private get; set; }

        private const string HUD_PATH = "Prefabs/UI/TopHUD";

        protected override void OnExecute()
        {
            Retain();
            ResourceInstantiator.InstantiatePrefabAsync<HudView>(HUD_PATH, HandleHudCreated, ContextView);
        }

        private void HandleHudCreated(HudView obj)
        {
            TopHudProvider.SetTopHud(obj);
            Release();
        }
    }
}
