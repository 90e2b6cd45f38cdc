/*
 * Adds its debug menu entries into a given entry set.
 */
namespace BravoNor.Utilities
{
    public interface DebugEntrySetBuilder
    {
        void AddEntries( DebugMenuEntrySet entrySet );
    }
}
