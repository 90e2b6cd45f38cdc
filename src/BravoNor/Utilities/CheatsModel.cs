using BravoNor.Common;

namespace BravoNor.Utilities
{
	/// <summary>
	/// State the cheat menus consult before they offer entries that load assets: hero and
	/// narrative prefabs can only be loaded once the asset path manifest has been handed to the
	/// path provider.
	/// </summary>
	public class CheatsModel
	{
		[Inject]
		public AssetPathProviderInterface AssetPathProvider { private get; set; }

		public bool IsAssetLoadingAvailable()
		{
			return AssetPathProvider.Ready;
		}
	}
}
