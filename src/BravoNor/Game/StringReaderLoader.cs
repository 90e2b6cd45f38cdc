namespace BravoNor.Game
{
    /// <summary>
    /// Reads a data file's text by its id.
    /// </summary>
    public interface StringReaderLoader : IDataResourcerLoader<string>
    {
    }
}
