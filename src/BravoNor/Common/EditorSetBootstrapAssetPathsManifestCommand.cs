/*
 * A timed command whose OnExecute does nothing.
 */
using BravoNor.Application;

namespace BravoNor.Common
{
    public class EditorSetBootstrapAssetPathsManifestCommand : TimedCommand
    {
        protected override void OnExecute()
        {
            // Legacy code.
        }
    }
}
