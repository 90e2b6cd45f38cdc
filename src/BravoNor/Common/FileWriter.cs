/*
 * A text sink with write, flush and close operations.
 */
namespace BravoNor.Common
{
    public interface FileWriter
    {
        void Write(string contents);
        void Flush();
        void Close();
    }
}
