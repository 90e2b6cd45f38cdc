/*
 * Loads or creates, writes, deletes, and checks the file for one item of type T.
 */
namespace BravoNor.Utilities
{
    public interface Persister<T>
    {
        T LoadOrCreate();
        void Write( T item );
        void Delete();
        bool FileExists();
    }
}
