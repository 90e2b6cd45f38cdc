namespace BravoNor.Game
{
    /// <summary>
    /// Reads a data file's bytes by its id; a missing file gives null.
    /// </summary>
    public interface BinaryLoader : IDataResourcerLoader<byte[]>
    {
    }
}
