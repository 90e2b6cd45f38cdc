/*
 * Loads and caches the target icon prefab from its resource path. As a card shell piece provider,
 * it hands the cached instance to a card view's SetTargetIcon.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class TargetIconAssetTask : InstantiateAndCacheAssetTask<TargetIconViewComponent>, CardShellPieceProvider
    {
        public TargetIconAssetTask() : base("Prefabs/CardShell/TargetIcon", null)
        {
        }

        public void AddAssetToCardShell(CardView cardShell)
        {
            cardShell.SetTargetIcon(this.Asset);
        }
    }
}
