/*
 * Loads the gravestone prefab through the caching asset task base and hands the cached asset to a
 * card shell.
 */
namespace BravoNor.Game
{
	public class GravestoneAssetTask : InstantiateAndCacheAssetTask<GravestoneViewComponent>, CardShellPieceProvider
	{
		public GravestoneAssetTask() : base("Prefabs/CardShell/Gravestone", null){}
		
		public void AddAssetToCardShell(CardView cardShell)
		{
			cardShell.SetGravestone( Asset );
		}
		
	}
}
