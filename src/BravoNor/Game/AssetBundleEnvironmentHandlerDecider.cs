/*
 * Picks the asset-bundle version handler by build environment. Stage and production builds get the
 * production handler, and every other environment gets the dev handler.
 */
using strange.extensions.injector.api;
using BravoNor.ContentDelivery;
using BravoNor.Engine;
using BravoNor.Multiplayer.Config;

namespace BravoNor.Game
{
	public class AssetBundleEnvironmentHandlerDecider
	{
		[Inject]
		public BuildInfoProvider BuildInfoProvider { private get; set; }
		
		[Inject]
		public ChannelLogger Logger { private get; set; }
		
		[Inject]
		public PlayerPrefsInterface PlayerPrefsInterface { private get; set; }
		
		[Inject]
		public ManifestDownloadErrorSignal ManifestDownloadErrorSignal { private get; set; }

		public MapHandler Decide()
		{
			var buildEnvironment = BuildInfoProvider.GetBuildEnvironment();

			// Both handlers receive the logger, the manifest error signal and a prefs setter built
			// fresh on each call.
			var assetBundlePlayerPrefsSetter = new AssetBundlePlayerPrefsSetter(PlayerPrefsInterface);
			
			if (buildEnvironment == BuildEnvironment.STAGE || buildEnvironment == BuildEnvironment.PROD)
			{
				return new ProductionAssetBundleVersionHandler(Logger, assetBundlePlayerPrefsSetter, ManifestDownloadErrorSignal);
			}

			return new DevAssetBundleVersionHandler(Logger, assetBundlePlayerPrefsSetter, ManifestDownloadErrorSignal);
		}
	}
}
