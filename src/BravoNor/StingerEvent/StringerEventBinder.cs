/*
 * Registers the stinger event bindings with a context. IStingerEventUtils is bound to
 * StingerEventUtils, no commands are bound, and the headquarters view is paired with its mediator.
 * GetInstance returns a new binder on each call.
 */
namespace BravoNor.StingerEvent
{
    using global::BravoNor.Application;
    using global::strange.extensions.command.api;
    using global::strange.extensions.injector.api;
    using global::strange.extensions.mediation.api;

    public class StringerEventBinder : MvcsContextBinder
    {
        public static MvcsContextBinder GetInstance()
        {
            return new StringerEventBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            // CrossContext makes this binding available to other StrangeIoC contexts, not only the
            // one that binds it.
            injectionBinder.Bind<IStingerEventUtils>().To<StingerEventUtils>().CrossContext();
        }

        public override void BindCommands(ICommandBinder commandBinder)
        {
        }

        public override void BindMediators(IMediationBinder mediationBinder)
        {
            mediationBinder.Bind<LandingScreenStingerEventHqView>().To<LandingScreenStingerEventHqViewMediator>();
        }
    }
}
