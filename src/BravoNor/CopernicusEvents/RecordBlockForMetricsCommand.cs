/*
 * Counts how often the local player is blocked, adding one to the PvE TimesBlocked counter for
 * each block record that targets that player.
 */
namespace BravoNor.CopernicusEvents
{
    using Application;
    using Core.Utilities;
    using Engine.Records;
    public class RecordBlockForMetricsCommand : HeroesCommand
    {
        [Inject]
        public BlockRecord BlockRecord { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }

        public override void Execute()
        {
            if (!GameModel.IsLocalPlayer(BlockRecord.TargetId))
            {
                return;
            }

            // A null count is set to zero first because adding one to a null nullable int leaves
            // it null, and every block would be lost.
            if (!CopernicusGameplayEventDataHolder.PveGameplayEventData.TimesBlocked.HasValue)
            {
                CopernicusGameplayEventDataHolder.PveGameplayEventData.TimesBlocked = 0;
            }
            
            CopernicusGameplayEventDataHolder.PveGameplayEventData.TimesBlocked += 1;
        }
    }
}
