using BravoNor.Application;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace BravoNor.Crafting
{
    /// <summary>
    /// Binds the craft broker that the card inspection overlay uses, the request sender each
    /// overlay commits through (one for each, as it holds that overlay's request), and the
    /// signal crafts are committed through, which runs CraftCardCommand.
    /// </summary>
    public class CraftingBinder : MvcsContextBinder
    {
        public CraftingBinder() { }

        public static CraftingBinder GetInstance()
        {
            return new CraftingBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<CraftBroker>().ToSingleton().CrossContext();
            injectionBinder.Bind<CraftCardSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CardInspection.CraftingRequestSender>().To<CardInspection.CraftingRequestSender>().CrossContext();
        }

        public override void BindCommands(ICommandBinder commandBinder)
        {
            commandBinder.Bind<CraftCardSignal>().To<CraftCardCommand>();
        }
    }
}
