/*
 * Releases the asset bundles behind three boards: the shared shell, the board named in the game
 * config and the faction shell chosen by the decider. Each name is turned into a full asset path,
 * then into a bundle name, and that bundle is released from the heap. All collaborators arrive by
 * injection and must be set before UnloadBoards runs.
 */
using BravoNor.Common;

namespace BravoNor.Game
{
    public class BoardAssetUnloader
    {
        [Inject]
        public BoardFactionShellNameDecider FactionNameDecider { private get; set; }
        [Inject]
        public BoardAssetBundlePathCreator AssetBundlePathCreator { private get; set; }
        [Inject]
        public AssetPathProviderInterface PathProvider { private get; set; }
        [Inject]
        public AssetBundleHeap AssetBundleHeap { private get; set; }
        [Inject]
        public GameConfig GameConfig { private get; set; }
        

        public void UnloadBoards()
        {
            UnloadBoard("BoardShell");
            UnloadBoard(GameConfig.BoardName);
            UnloadBoard(FactionNameDecider.GetBoardFactionShellName());
        }

        void UnloadBoard(string name)
        {
            string fullPathToBoardShell = AssetBundlePathCreator.GetFullAssetPath(name);
            string boardShellBundleName = PathProvider.AssetPathToBundleName(fullPathToBoardShell);
            AssetBundleHeap.ReleaseBundle(boardShellBundleName);
        }
    }
}
