namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Something that holds loaded or cached data; after Invalidate it loads afresh on next use.
    /// </summary>
    public interface Invalidatable
    {
        void Invalidate();
    }
}
