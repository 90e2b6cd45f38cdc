/*
 * Loads a sprite through the base cache task. Once cached, it keeps the sprite and its path and
 * hands them to a card shell as its in-hand sprite.
 */
using BravoNor.Common;


using UnityEngine;

namespace BravoNor.Game
{
	public class CardInHandFromHolderAssetTask : LoadAndCacheAssetTask<Sprite>, CardShellPieceProvider
	{
		private Sprite Sprite;
		private string SpritePath;

		public CardInHandFromHolderAssetTask(string path, string backupPath) : base(path, backupPath)
		{
		}

		protected override void HandleAssetCached(string path)
		{
			SpritePath = path;
			Sprite = (Sprite)ResourceCache.GetCachedResource(path);
		}

		public void AddAssetToCardShell(CardView cardShell)
		{
			cardShell.SetInHandSpriteAsset(SpritePath, Sprite);
		}
	}
}
