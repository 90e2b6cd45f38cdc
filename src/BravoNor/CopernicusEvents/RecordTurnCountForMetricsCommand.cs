/*
 * Stores the injected turn count in the shared common gameplay event data, replacing any earlier
 * value. The value held there is therefore whatever this command last received.
 */
using BravoNor.Application;
using strange.extensions.command.impl;

namespace BravoNor.CopernicusEvents
{
    public class RecordTurnCountForMetricsCommand : HeroesCommand
    {
        public RecordTurnCountForMetricsCommand() { }
        
        [Inject]
        public int TurnCount { private get; set; }

        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }
        
        public override void Execute()
        {
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.TurnCount = TurnCount;
        }
    }
}
