/*
 * A timed command whose OnExecute does nothing; only its injected path provider property is
 * declared.
 */
using BravoNor.Application;

namespace BravoNor.Common
{
    public class EditorSetAssetPathsManifestCommand : TimedCommand
    {
        [Inject]
        public AssetPathProviderInterface PathProvider { private get; set; }

        protected override void OnExecute()
        {
            // Legacy code.
        }
    }
}
