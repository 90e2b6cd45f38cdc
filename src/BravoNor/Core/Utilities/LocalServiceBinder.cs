/*
 * Registers the local implementations of the game's services with a StrangeIoC injector.
 * ServiceFactory is bound unnamed as a singleton. Each service interface is bound to its local
 * class under the name PvpContextKey.LocalService, also as a singleton, so each injector shares
 * one instance per service.
 */
using BravoNor.Core.Services;
using strange.extensions.injector.api;

namespace BravoNor.Core.Utilities
{
    public class LocalServiceBinder
    {
        public static void AddBindings(IInjector injector)
        {
            injector.binder.Bind<ServiceFactory>().ToSingleton();

            // The name lets other implementations of the same interface be bound alongside this
            // one; code that needs the local version must request it by
            // PvpContextKey.LocalService.
            injector.binder.Bind<StartGameService>()
                .To<LocalStartGameService>().ToName(PvpContextKey.LocalService).ToSingleton();
            injector.binder.Bind<PlayCardService>()
                .To<LocalPlayCardService>().ToName(PvpContextKey.LocalService).ToSingleton();
            injector.binder.Bind<EndTurnService>()
                .To<LocalEndTurnService>().ToName(PvpContextKey.LocalService).ToSingleton();
            injector.binder.Bind<SelectTargetService>()
                .To<LocalSelectTargetService>().ToName(PvpContextKey.LocalService).ToSingleton();
            injector.binder.Bind<EndSuperblockService>()
                .To<LocalEndSuperblockService>().ToName(PvpContextKey.LocalService).ToSingleton();
            injector.binder.Bind<PlaySuperblockCardService>()
                .To<LocalPlaySuperblockCardService>().ToName(PvpContextKey.LocalService).ToSingleton();
            injector.binder.Bind<EndMulliganService>()
                .To<LocalEndMulliganService>().ToName(PvpContextKey.LocalService).ToSingleton();
            injector.binder.Bind<MulliganService>()
                .To<LocalMulliganService>().ToName(PvpContextKey.LocalService).ToSingleton();
            injector.binder.Bind<ConcedeService>()
                .To<LocalConcedeService>().ToName(PvpContextKey.LocalService).ToSingleton();
            // SelectRandomTargetService is bound to its own type rather than to a Local class.
            injector.binder.Bind<SelectRandomTargetService>()
                .To<SelectRandomTargetService>().ToName(PvpContextKey.LocalService).ToSingleton();
            injector.binder.Bind<ForceEndTurnService>().
                To<LocalForceEndTurnService>().ToName(PvpContextKey.LocalService).ToSingleton();
            injector.binder.Bind<HorribleFailureService>().
                To<LocalHorribleFailureServie>().ToName(PvpContextKey.LocalService).ToSingleton();
        }
    }
}
