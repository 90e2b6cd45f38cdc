/*
 * Writes a five-row file that uses CSV quoting, reads it back through the file system reader and
 * checks the resulting dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BravoNor.Utilities;
using Xunit;

namespace BravoNor.Tests.Outside
{
    // Localized strings come from a two-column CSV with no header row, read through the old
    // CsvHelper API's replacement.
    public class LocalizedStringReaderTests : IDisposable
    {
        /// <summary>
        /// A GUID file name keeps each instance's file distinct; Dispose deletes it.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");

        public void Dispose()
        {
            File.Delete(path);
        }

        [Fact]
        public void ReadsEveryRowIncludingTheFirstWithQuotedCommasQuotesAndLineBreaks()
        {
            File.WriteAllText(path,
                "title,Card Battle\r\n" +
                "greeting,\"Hello, friend\"\r\n" +
                "quote,\"He said \"\"go\"\"\"\r\n" +
                "help,\"Line one\r\nLine two\"\r\n" +
                "title,Card Battle 2\r\n");

            Dictionary<string, string> strings = FileSystemLocalizedStringReader.GetInstance().ReadStrings(path);

            // Five rows give four keys, because "title" appears twice and the later row's value is
            // the one kept.
            Assert.Equal(4, strings.Count);
            Assert.Equal("Card Battle 2", strings["title"]);
            Assert.Equal("Hello, friend", strings["greeting"]);
            Assert.Equal("He said \"go\"", strings["quote"]);
            // The CRLF inside the quoted field comes back as a lone "\n".
            Assert.Equal("Line one\nLine two", strings["help"]);
        }
    }
}
