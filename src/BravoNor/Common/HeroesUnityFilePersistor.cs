/*
 * Copernicus file persistor that passes "copernicus_" to its base and stores under
 * FilePaths.PersistentDataPath, so FilePaths must be injected before the base asks for its path.
 */
using LanroNix.Copernicus.Unity;
using BravoNor.Application;

namespace BravoNor.Common
{
    public class HeroesUnityFilePersistor : UnityFilePersistor
    {
        public HeroesUnityFilePersistor() : base("copernicus_")
        {
        }

        [Inject]
        public FilePaths FilePaths { private get; set; }

        protected override string GetBasePath()
        {
            return FilePaths.PersistentDataPath;
        }
    }
}
