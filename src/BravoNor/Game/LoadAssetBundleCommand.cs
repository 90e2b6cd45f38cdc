using BravoNor.Common;

namespace BravoNor.Game
{
    /// <summary>
    /// A command to load an asset bundle using the AssetBundleHeap. 
    /// We don't load it into a variable, instead it remains in
    /// the AssetBundleHeap but is now initialized.
    /// </summary>
    public abstract class LoadAssetBundleCommand : Application.TimedCommand
    {
        [Inject]
        public AssetPathProviderInterface PathProvider { private get; set; }

        #pragma warning disable
        [Inject]
        public AssetBundleHeap AssetBundleHeap { private get; set; }
        #pragma warning restore

        /// <summary>
        /// Resolves the asset path, maps it to its bundle and asks the heap for it with loading
        /// allowed. The returned bundle is not kept, so the command only leaves it loaded in the
        /// heap.
        /// </summary>
        protected override void OnExecute()
        {
            string assetPath = GetAssetPath();
            string assetBundleName = PathProvider.AssetPathToBundleName(assetPath);
            AssetBundleHeap.GetBundle(assetBundleName, AssetBundleHeap.LoadingPermission.Allowed);
        }

        /// <summary>
        /// Path of an asset whose containing bundle should be loaded.
        /// </summary>
        protected abstract string GetAssetPath();
    }
}
