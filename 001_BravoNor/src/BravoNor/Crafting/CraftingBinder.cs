using BravoNor.Application;
using strange.extensions.injector.api;

namespace BravoNor.Crafting
{
    /// <summary>
    /// Binds the craft broker that the card inspection overlay uses, and the signal it commits
    /// crafts through.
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
    }
}
