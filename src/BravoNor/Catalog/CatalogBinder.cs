/*
 * Registers the catalog services with the injector: a shared CatalogHolder cache, a local-file
 * string getter under the catalog name, a prefix table keyed by purchasing platform, the JSON
 * parser, and JsonCatalogService as the CatalogService. The table gets at most one platform entry,
 * plus a cheat entry when cheats are enabled. CatalogHolder keeps the parsed catalog until
 * Invalidate clears it.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Catalog;
using BravoNor.Core.Utilities;
using BravoNor.Purchasing;
using strange.extensions.injector.api;
using ValidationAndParsing;

namespace BravoNor.Catalog
{
    public class CatalogBinder : MvcsContextBinder
    {
        public CatalogBinder()
        {
        }

        /// <summary>
        /// Returns a new binder on every call, so no instance is shared between callers.
        /// </summary>
        public static CatalogBinder GetInstance()
        {
            return new CatalogBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<CatalogHolder>().ToSingleton().CrossContext();
            injectionBinder.Bind<AsyncStringGetter>().ToName(JsonCatalogServiceNamedInjection.Catalog).To<LocalCatalogFileStringGetter>();

            // Maps a purchasing platform to the product id prefix handed to the catalog parser.
            // For example, "ios" maps to "calvetra.mtx.", and "gp" and "origin" map to no prefix.
            Dictionary<string, string> platformDefaultPrefixes = new Dictionary<string, string>();
            string  purchasingPlatform = UnityPurchasingPlatformProvider.GetInstance().GetPurchasingPlatform();

            // Any other platform adds no entry, which leaves the table empty or holding only the
            // cheat prefix.
            switch (purchasingPlatform)
            {
                case "ios":
                    platformDefaultPrefixes.Add(purchasingPlatform, "calvetra.mtx.");
                    break;
                case "gp":
                case "origin":
                    platformDefaultPrefixes.Add(purchasingPlatform, string.Empty);
                    break;
            }

            if (DefineReader.GetInstance().IsCheatsEnabled())
            {
                // With cheats on and a matching platform, the table holds two prefixes, one for
                // the platform and one keyed "cheat".
                platformDefaultPrefixes.Add("cheat", "cheat.");
            }
                
            injectionBinder.Bind<IDictionary<string, string>>().To(platformDefaultPrefixes).ToName(JsonCatalogServiceNamedInjection.PlatformDefaultPrefixes);
            injectionBinder.Bind<JsonCatalogParser>().To<JsonCatalogParser>().ToSingleton().CrossContext();
            injectionBinder.Bind<CatalogService>().To<JsonCatalogService>().ToSingleton().CrossContext();
        }
    }

    public class CatalogHolder : Invalidatable
    {
        private ValidationAndParsing.Catalog Catalog;

        public void SetCatalog(ValidationAndParsing.Catalog catalog)
        {
            this.Catalog = catalog;
        }

        public ValidationAndParsing.Catalog GetCatalog()
        {
            return this.Catalog;
        }

        public void Invalidate()
        {
            // Clearing the field makes the next JsonCatalogService request load and parse the
            // catalog again.
            this.Catalog = null;
        }
    }
}
