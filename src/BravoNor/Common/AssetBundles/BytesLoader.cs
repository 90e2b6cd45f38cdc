/*
 * Loads the raw bytes for a string id into an array.
 */
namespace BravoNor.Common.AssetBundles
{
    public interface BytesLoader
    {
        byte[] Load(string id);
    }
}
