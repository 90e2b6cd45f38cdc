/*
 * Command that destroys the context's root game object, injected under the CONTEXT_VIEW key,
 * through the injected lifecycle manager.
 */
using UnityEngine;
using BravoNor.Application;

namespace BravoNor
{
    public class DestroyCurrentContextCommand : HeroesCommand
    {
        [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { private get; set; }

        [Inject]
        public ObjectLifecycleManager ObjectLifeManager { private get; set; }

        public override void Execute()
        {
            ObjectLifeManager.Destroy(ContextView);
        }
    }
}
