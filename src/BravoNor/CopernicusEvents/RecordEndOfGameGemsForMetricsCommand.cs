/*
 * For PvE games only, copies the local player's total gems and the gems earned this game from the
 * player inventory into the PvE metrics data. In PvP games both fields are left untouched.
 */
namespace BravoNor.CopernicusEvents
{
    using Inventory;
    using Application;

    public class RecordEndOfGameGemsForMetricsCommand : HeroesCommand
    {
        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject]
        public MatchType MatchType { private get; set; }

        public override void Execute()
        {
            if (!MatchType.IsPvp())
            {
                CopernicusGameplayEventDataHolder.PveGameplayEventData.CurrentGemBalance =
                    PlayerInventoryHolder.GetLocalPlayerInventory().GetTotalGems();
                CopernicusGameplayEventDataHolder.PveGameplayEventData.GemsEarned =
                    PlayerInventoryHolder.GetLocalPlayerInventory().GemsEarned;
            }
        }
    }
}
