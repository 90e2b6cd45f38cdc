/*
 * Copies one directory path to another through a supplied FileSystem.
 */
namespace BravoNor.Utilities
{
    public interface DirectoryCopier
    {
        void Copy( string fromPath, string toPath, FileSystem fileSystem );
    }
}
