using ValidationAndParsing;
using LanroNix;

namespace ValidationAndParsing
{
    /// <summary>
    /// Names used as injection keys for catalog service bindings.
    /// </summary>
    public enum JsonCatalogServiceNamedInjection
    {
        Catalog,                        // deserialized catalog
        /// <summary>
        /// Key for the platform dependent prefixes used to build and cache the catalog url.
        /// </summary>
        PlatformDefaultPrefixes,        // fetch, cache platform dependent catalog url
    }
}
