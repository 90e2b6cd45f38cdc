/*
 * Adds one to the PvP duplicate plays counter each time it runs, but only while the counter is
 * non-null; game initialization sets it to zero.
 */
namespace BravoNor.CopernicusEvents
{
    using Application;
    public class RecordDuplicatePlayReceivedForMetricsCommand : HeroesCommand
    {
        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }

        public override void Execute()
        {
            if (CopernicusGameplayEventDataHolder.PvpGameplayEventData.NumDuplicatePlays != null)
            {
                CopernicusGameplayEventDataHolder.PvpGameplayEventData.NumDuplicatePlays += 1;
            }
        }
    }
}
