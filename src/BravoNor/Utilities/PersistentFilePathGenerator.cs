/*
 * Builds a full path from a path relative to the persistent data path.
 */
namespace BravoNor.Utilities
{
    public interface PersistentFilePathGenerator
    {
        string GenerateFullPath( string pathRelativeToPersistentDataPath );
    }
}
