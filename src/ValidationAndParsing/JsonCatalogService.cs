/*
 * Supplies the store catalog and caches the parsed result in the shared CatalogHolder, so later
 * calls skip loading until Invalidate clears it. LoadCatalog returns early when the cache is
 * filled. Otherwise it loads the catalog text, parses it with the platform prefix table and stores
 * the result. GetCatalog turns that success flag into a callback carrying either the catalog or
 * null. Every step runs synchronously, so the callback fires before GetCatalog returns.
 */
using System;
using System.Collections.Generic;
using BravoNor.Catalog;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Store;
using BravoNor.Utilities;

namespace ValidationAndParsing
{
    public class JsonCatalogService : Invalidatable, CatalogService
    {
        [Inject]
        public StringLoader StringLoader { private get; set; }

        [Inject(JsonCatalogServiceNamedInjection.PlatformDefaultPrefixes)]
        public IDictionary<string, string> PlatformDefaultPrefixes { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public JsonCatalogParser JsonCatalogParser { private get; set; }

        [Inject]
        public CatalogHolder CatalogHolder { private get; set; }

        private void LoadCatalog(Action<bool> onLoaded)
        {
            if (CatalogHolder.GetCatalog() != null)
            {
                onLoaded(true);
                return;
            }

            string catalogString = StringLoader.Load("DataAssets/Store/Catalog");
            // Empty text is logged as a warning and an unparsable catalog as an error. Neither
            // failure is cached, so the next call tries again.
            if (string.IsNullOrEmpty(catalogString))
            {
                Logger.LogWarning("CATALOG", "Could not get catalog from datasource");
                onLoaded(false);
                return;
            }

            Catalog catalog = JsonCatalogParser.Parse(catalogString, PlatformDefaultPrefixes);
            if (catalog == null)
            {
                Logger.LogError("CATALOG", "Could not parse catalog");
                onLoaded(false);
                return;
            }

            CatalogHolder.SetCatalog(catalog);
            onLoaded(true);
        }

        public void GetCatalog(Action<bool, Catalog> onCompletion)
        {
            LoadCatalog(delegate (bool success)
            {
                if (success)
                {
                    // Reads the catalog back from the holder, which covers the cached path and the
                    // freshly parsed path alike.
                    onCompletion.Invoke(true, CatalogHolder.GetCatalog());
                }
                else
                {
                    onCompletion.Invoke(false, null);
                }
            });
        }

        public void Invalidate()
        {
            CatalogHolder.Invalidate();
        }
    }
}
