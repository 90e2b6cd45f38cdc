/*
 * Instantiates and caches the CardShell prefab from a fixed resource path with no backup path.
 * GetView returns the instance as a CardView.
 */
using BravoNor.Common;


namespace BravoNor.Game
{
	public class CardShellAssetTask : InstantiateAndCacheAssetTask<CardViewComponent>
	{
		public CardShellAssetTask() : base("Prefabs/CardShell/CardShell", null)
		{
		}

		public CardView GetView()
		{
			return Asset;
		}
	}
}
