/*
 * Reads a whole file as text by passing its name straight to File.ReadAllText.
 */
using BravoNor.Core.Utilities;
using System.IO;

namespace BravoNor.Utilities
{
    public class FileReader : IFileReader
    {
        public FileReader()
        {
        }

        public string ReadFile(string fileName)
        {
            return File.ReadAllText(fileName);
        }
    }
}
