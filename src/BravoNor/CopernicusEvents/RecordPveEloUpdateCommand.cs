/*
 * Copies one injected Elo change into the shared PvE gameplay event data, filling the previous,
 * new and change fields from that single payload.
 */
using BravoNor.Application;
using strange.extensions.command.impl;

namespace BravoNor.CopernicusEvents
{
    public class RecordPveEloUpdateCommand : HeroesCommand
    {
        [Inject] public EloChangePayload EloChangePayload { private get; set; }
        [Inject] public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }

        public override void Execute()
        {
            CopernicusGameplayEventDataHolder.PveGameplayEventData.PreviousPlayerElo = EloChangePayload.PreviousElo;
            // The new Elo is derived rather than passed in: a previous 1200 with a change of -15
            // stores 1185.
            CopernicusGameplayEventDataHolder.PveGameplayEventData.NewPlayerElo = EloChangePayload.PreviousElo + EloChangePayload.EloChange;
            CopernicusGameplayEventDataHolder.PveGameplayEventData.PlayerEloChange = EloChangePayload.EloChange;
        }
    }
}
