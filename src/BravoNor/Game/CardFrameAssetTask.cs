/*
 * Loads and caches a card frame view asset, with an optional backup path, and installs it as the
 * frame of a card shell.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class CardFrameAssetTask : InstantiateAndCacheAssetTask<CardFrameViewComponent>, CardShellPieceProvider
	{
		public CardFrameAssetTask(string path, string backupPath = null) : base(path, backupPath)
		{
		}

		public void AddAssetToCardShell(CardView cardShell)
		{
			// Hands the cached frame asset to the shell through SetFrame.
			cardShell.SetFrame(Asset);
		}
	}
}
