/*
 * Reads the stored catalog file and reports success only when its contents are non-empty.
 */
using System;
using BravoNor.Application;
using BravoNor.Core.Utilities;

namespace BravoNor.Catalog
{
    public class LocalCatalogFileStringGetter : AsyncStringGetter
    {
        [Inject]
        public FilePaths FilePaths { private get; set; }

        [Inject]
        public IFileReader FileReader { private get; set; }

        public void GetString(Action<bool, string> onCompletion)
        {
            string pathToStoredCatalog = FilePaths.GetStoredCatalogPath();
            string catalogString = FileReader.ReadFile(pathToStoredCatalog);

            // A null or empty read is still passed through as the string, with the success flag
            // set to false.
            onCompletion(!string.IsNullOrEmpty(catalogString), catalogString);
        }
    }
}
