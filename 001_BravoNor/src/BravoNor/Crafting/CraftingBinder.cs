using BravoNor.Application;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace BravoNor.Crafting
{
    /// <summary>
    /// Binds the craft broker that the card inspection overlay uses, and the signal it commits
    /// crafts through, which runs CraftCardCommand.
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
        }

        public override void BindCommands(ICommandBinder commandBinder)
        {
            commandBinder.Bind<CraftCardSignal>().To<CraftCardCommand>();
        }
    }
}
