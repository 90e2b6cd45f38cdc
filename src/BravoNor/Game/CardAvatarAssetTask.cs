/*
 * Loads a card avatar from a primary or backup prefab path. When the shell is assembled, it
 * records the path that was actually loaded on the avatar and then attaches the avatar to the
 * shell.
 */
using BravoNor.Common;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Game
{
	public class CardAvatarAssetTask :
		LoadAndInstantiateAssetTask<CardAvatarViewComponent>, CardShellPieceProvider
	{
		public CardAvatarAssetTask(string path, string backupPath) : base(path, backupPath)
		{
		}

		public void AddAssetToCardShell(CardView cardShell)
		{
			Asset.PrefabPath = GetLoadedPrefabPath();
			
			cardShell.SetAvatar(Asset);
		}
	}
}
