/*
 * Loads and saves localized strings, adds keys, and removes keys by prefix.
 */
namespace BravoNor.Utilities
{
    public interface LocalizedStringWriter
    {
        bool Load();
        bool Save();
        void AddString( string key, string value );
        void RemoveKeysWithPrefix( string prefix );
    }
}
