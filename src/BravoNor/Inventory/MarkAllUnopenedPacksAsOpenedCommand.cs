/*
 * Declares a parameterless signal and a command whose Execute asks the injected
 * UnopenedPacksService to mark every unopened pack as opened.
 */
using BravoNor.Application;
using BravoNor.Purchasing;

namespace BravoNor.Inventory
{
    public class MarkAllUnopenedPacksAsOpenedSignal : strange.extensions.signal.impl.Signal { }
    
    /// <summary>
    /// Command that marks all unopened packs as opened.
    /// </summary>
    public class MarkAllUnopenedPacksAsOpenedCommand : HeroesCommand
    {
        [Inject]
        public UnopenedPacksService UnopenedPacksService { private get; set; }
        
        public override void Execute()
        {
            UnopenedPacksService.MarkAllPacksAsOpened();
        }
    }
}
