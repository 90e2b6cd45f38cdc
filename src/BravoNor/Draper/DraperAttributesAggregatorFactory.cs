/*
 * Builds a DraperAttributesAggregator wired with ten injected attribute providers. The providers
 * arrive by property injection, so CreateAggregator only works once injection has filled them.
 * Each call returns a new aggregator, but it holds the same provider instances the injector
 * supplied to this factory. The binder registers most of those providers as singletons.
 */
using BravoNor.Draper;

namespace BravoNor.Draper {
    public class DraperAttributesAggregatorFactory : DraperAttributesAggregatorFactoryInterface {
        [Inject]
        public StaticDraperAttributesProvider StaticDraperAttributesProvider { private get; set; }
        
        [Inject]
        public PurchaseInfoDraperAttributesProvider PurchaseInfoDraperAttributesProvider { private get; set; }
        
        [Inject]
        public TeamInfoDraperAttributesProvider TeamInfoDraperAttributesProvider { private get; set; }
        
        [Inject]
        public PlayerProgressDraperAttributesProvider PlayerProgressDraperAttributesProvider { private get; set; }
        
        [Inject]
        public PvpHistoryDraperAttributesProvider PvpHistoryDraperAttributesProvider { private get; set; }
        
        [Inject]
        public StorePromoDraperAttributesProvider StorePromoDraperAttributesProvider { private get; set; }
        
        [Inject]
        public DeviceInfoDraperAttributesProvider DeviceInfoDraperAttributesProvider { private get; set; }
        
        [Inject]
        public TotalHeroUsagesDraperAttributesProvider TotalHeroUsagesDraperAttributesProvider { private get; set; }
        
        [Inject]
        public HeroQuestProgressDraperAttributesProvider HeroQuestProgressDraperAttributesProvider { private get; set; }

        [Inject]
        public ScheduledEventsDraperAttributesProvider ScheduledEventsDraperAttributesProvider { private get; set; }

        /// <summary>
        /// Every property is added unconditionally, so an uninjected (null) provider only fails
        /// later, when GetAttributes calls into it. All ten feed one merged dictionary, so their
        /// keys must not overlap or the merge throws.
        /// </summary>
        public DraperAttributesAggregatorInterface CreateAggregator() {
            DraperAttributesAggregator aggregator = new DraperAttributesAggregator();
            aggregator.AddProvider(StaticDraperAttributesProvider);
            aggregator.AddProvider(PurchaseInfoDraperAttributesProvider);
            aggregator.AddProvider(TeamInfoDraperAttributesProvider);
            aggregator.AddProvider(PlayerProgressDraperAttributesProvider);
            aggregator.AddProvider(PvpHistoryDraperAttributesProvider);
            aggregator.AddProvider(StorePromoDraperAttributesProvider);
            aggregator.AddProvider(DeviceInfoDraperAttributesProvider);
            aggregator.AddProvider(TotalHeroUsagesDraperAttributesProvider);
            aggregator.AddProvider(HeroQuestProgressDraperAttributesProvider);
            aggregator.AddProvider(ScheduledEventsDraperAttributesProvider);
            return aggregator;
        }
    }
}
