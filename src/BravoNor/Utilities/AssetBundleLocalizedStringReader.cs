/*
 * Loads a localization table as text through StringLoader and parses it as CSV into a key-to-text
 * dictionary. ReadStrings creates the map and PopulateStringMap fills it row by row, so a repeated
 * key keeps the value from its last row.
 */
using System;
using System.Collections.Generic;

using CsvHelper;

using BravoNor.Game;

namespace BravoNor.Utilities
{
    public class AssetBundleLocalizedStringReader : LocalizedStringReader
    {
        [Inject] public StringLoader StringLoader { private get; set; }
        [Inject] public CsvUtilFactory CsvUtilFactory { private get; set; }

        public AssetBundleLocalizedStringReader()
        {
        }

        public virtual Dictionary<string, string> ReadStrings(string assetPath)
        {
            string asset = StringLoader.Load(assetPath);
            var stringMap = new Dictionary<string, string>();
            PopulateStringMap(asset, stringMap);
            return stringMap;
        }

        private void PopulateStringMap(string text, IDictionary<string, string> stringMap)
        {
            using (ICsvReader csvReader = CsvUtilFactory.CreateCsvStringReader(text))
            {
                while(csvReader.Read())
                {
                    string key = csvReader.GetField(0);
                    string value = csvReader.GetField(1);
                    // Carriage returns are stripped from the value, so text saved with CRLF line
                    // endings keeps only line feeds.
                    stringMap[key] = value.Replace("\r", string.Empty);
                }
            }
        }
    }
}
