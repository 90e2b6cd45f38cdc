/*
 * Converts assets to JSON, either a batch by GUIDs or one asset at a path, from a source folder to
 * an output folder, and returns a bool.
 */
using BravoNor.Common;
using System.Collections.Generic;

namespace BravoNor.Utilities
{
    public interface AssetToJsonConverter
    {
        bool AssetBatchToJson( ICollection<string> guids, string sourceFolder, string outputFolder );
        bool AssetToJson( JsonEnabledAssetProcessor asset, string path, string sourceFolder, string outputFolder );
    }
}
