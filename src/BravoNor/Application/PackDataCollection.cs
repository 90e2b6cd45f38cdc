/*
 * Holds a pack definition catalog parsed from JSON and answers pack lookups against it, and the
 * factory creates a collection and loads its data in one step. Catalog is null until SetPackData
 * runs, so Lookup needs data loaded first, and each SetPackData replaces the whole catalog.
 */
using ValidationAndParsing;

namespace BravoNor.Application
{
    public class PackDataCollection
    {
        private PackDefinitionCatalog Catalog;
        
        public virtual PackDefinition Lookup(string packId)
        {
            return Catalog.Lookup(packId);
        }
        
        public virtual void SetPackData(string jsonData)
        {
            Catalog = new PackDefinitionCatalog(jsonData);
        }

        public PackDefinitionCatalog GetCatalog()
        {
            return Catalog;
        }
    }
    
    public class PackCollectionFactoryImpl : PackDataCollectionFactory
    {
        public PackDataCollection CreatePackDataCollection(string jsonData)
        {
            var packDataCollection = new PackDataCollection();
            packDataCollection.SetPackData(jsonData);
            return packDataCollection;
        }
    }
}
