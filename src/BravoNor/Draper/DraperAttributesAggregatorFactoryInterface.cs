/*
 * Creates attribute aggregators.
 */
namespace BravoNor.Draper
{
    public interface DraperAttributesAggregatorFactoryInterface
    {
        DraperAttributesAggregatorInterface CreateAggregator();
    }
}
