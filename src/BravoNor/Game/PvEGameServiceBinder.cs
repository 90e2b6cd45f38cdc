/*
 * Binds each gameplay service interface to a local implementation as a singleton. A PvE game
 * therefore handles turns, mulligans, card plays, concession and failures without a server. Player
 * data comes from a hard-coded Unity service and difficulty data from JSON.
 */
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
	public static class PvEGameServiceBinder
	{
		public static void AddBindings(IInjectionBinder binder)
		{
            binder.Bind<GameInitializerService>().To<LocalGameInitializerService>().ToSingleton();
            binder.Bind<StartGameService>().To<LocalStartGameService>().ToSingleton();
            binder.Bind<PlayCardService>().To<LocalPlayCardService>().ToSingleton();
            binder.Bind<EndTurnService>().To<LocalEndTurnService>().ToSingleton();
            binder.Bind<PlaySuperblockCardService>().To<LocalPlaySuperblockCardService>().ToSingleton();
            binder.Bind<EndSuperblockService>().To<LocalEndSuperblockService>().ToSingleton();
            binder.Bind<SelectTargetService>().To<LocalSelectTargetService>().ToSingleton();
            binder.Bind<EndMulliganService>().To<LocalEndMulliganService>().ToSingleton();
            binder.Bind<MulliganService>().To<LocalMulliganService>().ToSingleton();
            binder.Bind<ConcedeService>().To<LocalConcedeService>().ToSingleton();
            // ConcedeService is bound twice: once unnamed for ordinary injection, and once under
            // the PvpContextKey.LocalService name. Code that asks for that named instance
            // therefore also gets the local implementation.
            binder.Bind<ConcedeService>().To<LocalConcedeService>().ToName(PvpContextKey.LocalService).ToSingleton();
            binder.Bind<ForceEndTurnService>().To<LocalForceEndTurnService>().ToSingleton();
            binder.Bind<HorribleFailureService>().To<LocalHorribleFailureServie>().ToSingleton();
            // Unlike the PvP binder, PvE binds a real dynamic difficulty service, along with a
            // singleton DynamicDifficultyConfigMap.
            binder.Bind<DynamicDifficultyService>().To<PveDynamicDifficultyService>().ToSingleton();
            binder.Bind<DynamicDifficultyConfigMap>().ToSingleton();
            
            binder.Bind<PlayerDataService>().To<UnityHardCodedPlayerDataService>().ToSingleton();
            binder.Bind<DynamicDifficultyDataService>().To<JsonDynamicDifficultyDataService>().ToSingleton();
        }
	}
}
