/*
 * Asks the catalog service for the catalog and calls Release from the callback, whatever the
 * success flag says.
 */
namespace BravoNor.Store
{
    using BravoNor.Application;

    using ValidationAndParsing;

    public class GetCatalogCommand : HeroesCommand
    {
        [Inject]
        public CatalogService CatalogService { private get; set; }

        public override void Execute()
        {
            this.CatalogService.GetCatalog((success, catalog) =>
            {
                this.Release();
            });
        }
    }
}
