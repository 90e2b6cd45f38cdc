/*
 * Reads a localization CSV file from disk into a key-to-text dictionary. It first checks through
 * FileSystem that the file exists, then parses each row's first two fields as key and value. Rows
 * are read in order, so a repeated key ends up with its last value.
 */
using System;
using System.Collections.Generic;

using CsvHelper;

namespace BravoNor.Utilities
{
    public class FileSystemLocalizedStringReader : LocalizedStringReader
    {
        [Inject] public FileSystem FileSystem { private get; set; }
        [Inject] public CsvUtilFactory CsvUtilFactory { private get; set; }

        public FileSystemLocalizedStringReader()
        {
        }

        /// <summary>
        /// Wires both dependencies directly from their GetInstance factories, so this reader works
        /// without injection.
        /// </summary>
        public static FileSystemLocalizedStringReader GetInstance()
        {
            return new FileSystemLocalizedStringReader
            {
                FileSystem = FileSystemImpl.GetInstance(),
                CsvUtilFactory = BravoNor.Utilities.CsvUtilFactory.GetInstance()
            };
        }

        public virtual Dictionary<string, string> ReadStrings(string filePath)
        {
            if (!FileSystem.FileExists(filePath))
            {
                // A missing file is reported as an ArgumentException rather than as an empty map,
                // so a caller that wants a fallback must catch it.
                throw new ArgumentException("No localized string file at " + filePath);
            }

            var stringMap = new Dictionary<string, string>();
            PopulateStringMap(filePath, stringMap);
            return stringMap;
        }

        private void PopulateStringMap(string filePath, IDictionary<string, string> stringMap)
        {
            using (ICsvReader csvReader = CsvUtilFactory.CreateCsvReader(filePath))
            {
                while (csvReader.Read())
                {
                    string key = csvReader.GetField(0);
                    string value = csvReader.GetField(1);
                    stringMap[key] = value.Replace("\r", string.Empty);
                }
            }
        }
    }
}
