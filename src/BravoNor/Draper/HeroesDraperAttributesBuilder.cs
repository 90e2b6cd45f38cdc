/*
 * Builds the current Draper attribute dictionary through an aggregator created on first use and
 * kept for later calls; each call still re-queries every provider.
 */
namespace BravoNor.Draper
{
    using System.Collections.Generic;

    public class HeroesDraperAttributesBuilder : DraperAttributesBuilderInterface
    {
        private DraperAttributesAggregatorInterface DraperAttributesAggregator;
        
        [Inject]
        public DraperAttributesAggregatorFactoryInterface DraperAttributesAggregatorFactory { private get; set; }
        
        public HeroesDraperAttributesBuilder() { }
        
        public virtual Dictionary<string, string> BuildCurrentAttributes() {
            return GetDynamicAttributesAggregator().GetAttributes();
        }
        
        private DraperAttributesAggregatorInterface GetDynamicAttributesAggregator() {
            // Created lazily because the factory is injected as a property after construction, so
            // the constructor cannot use it.
            if (DraperAttributesAggregator == null) {
                DraperAttributesAggregator = DraperAttributesAggregatorFactory.CreateAggregator();
            }

            return DraperAttributesAggregator;
        }
    }
}
