/*
 * At game end, stores whether the reachability detector reports the device as online into the
 * common metrics data, overwriting any earlier value.
 */
namespace BravoNor.CopernicusEvents
{
    using Application;
    using Common;
    public class RecordEndOfGameNetworkStatusForMetricsCommand : HeroesCommand
    {
        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }

        [Inject]
        public IReachabilityDetector NetworkReachabilityDetector { private get; set; }

        public override void Execute()
        {
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.IsNetworkUp = NetworkReachabilityDetector.IsOnline;
        }
    }
}
