/*
 * Stores the friend rank map through the binary data service base, rooting its files in the
 * persistent data directory with a trailing separator.
 */
using BravoNor.Application;
using BravoNor.Game;

namespace BravoNor.Social
{
    public class FriendRankJsonDataService : BinaryDataService<FriendRankDataMap>
    {
        [Inject] public FilePaths FilePaths { private get; set; }

        protected override string GetRelativePath()
        {
            return string.Format("{0}{1}", FilePaths.PersistentDataPath, System.IO.Path.DirectorySeparatorChar);
        }
    }
}
