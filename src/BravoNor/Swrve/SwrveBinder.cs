using BravoNor.Application;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace BravoNor.Swrve
{
    /// <summary>
    /// Binds the A/B test client and its campaign groups. The component itself is bound by
    /// AppContext.BindComponents when the root view carries one.
    /// </summary>
    public class SwrveBinder : MvcsContextBinder
    {
        public SwrveBinder() { }

        public static SwrveBinder GetInstance()
        {
            return new SwrveBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<IHeroesSwrveClient>().To<HeroesSwrveClient>().ToSingleton().CrossContext();
            injectionBinder.Bind<SwrveCampaignGroupHolder>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdateSwrveCampaignsSignal>().ToSingleton().CrossContext();
        }

        public override void BindCommands(ICommandBinder commandBinder)
        {
            commandBinder.Bind<UpdateSwrveCampaignsSignal>().To<UpdateSwrveCampaignsCommand>();
        }
    }
}
