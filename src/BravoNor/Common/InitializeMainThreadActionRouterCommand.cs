/*
 * Calls Initialize on the injected IActionRouter when the command executes; with
 * MainThreadActionRouter this starts its per-frame dispatch coroutine.
 */
using BravoNor.Application;
using BravoNor.Engine.Utilities;

namespace BravoNor.Common
{
    public class InitializeMainThreadActionRouterCommand : HeroesCommand
    {
        [Inject] public IActionRouter MainThreadActionRouter { private get; set; }

        public override void Execute()
        {
            MainThreadActionRouter.Initialize();      
        }
    }
}
