namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Reads a whole file as text.
    /// </summary>
    public interface IFileReader
    {
        string ReadFile(string fileName);
    }
}
