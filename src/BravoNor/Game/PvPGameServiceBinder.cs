/*
 * Binds PvP game services. The networked ones come from PvpClientBinder. Game initialization,
 * player data and difficulty data stay local, and dynamic difficulty is turned off through a null
 * service.
 */
using BravoNor.Core.Services;
using BravoNor.Multiplayer.Networking;
using BravoNor.Utilities;
using strange.extensions.injector.api;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
	public static class PvPGameServiceBinder
	{
		public static void AddBindings(IInjectionBinder binder)
		{
			PvpClientBinder.BindServices(binder.injector);
			binder.Bind<GameInitializerService>().To<LocalGameInitializerService>().ToSingleton();
			binder.Bind<DynamicDifficultyService>().To<NullDynamicDifficultyService>().ToSingleton();
			binder.Bind<PlayerDataService>().To<UnityHardCodedPlayerDataService>().ToSingleton();
			binder.Bind<DynamicDifficultyDataService>().To<JsonDynamicDifficultyDataService>().ToSingleton();
        }
	}
}
