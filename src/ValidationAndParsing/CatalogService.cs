/*
 * Requests a Catalog and reports back through a callback that receives a bool and the Catalog.
 */
using System;
using ValidationAndParsing;
using LanroNix;

namespace ValidationAndParsing
{
    public interface CatalogService
    {
        void
            GetCatalog(Action<bool, Catalog> onCompletion);
    } 
}
