/*
 * Pops the screen named "OutOfCurrencyStore" through the screen loader.
 */
namespace BravoNor.Store
{
    using global::BravoNor.Application;

    using global::BravoNor.Common;

    public class HideGemStoreCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        public override void Execute()
        {
            ScreenLoader.PopScreenByName("OutOfCurrencyStore");
        }
    }
}
