/*
 * Command whose execution calls ProcessHistory on the injected history processor.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class ProcessHistoryCommand : BravoNor.Application.HeroesCommand
    {
        [Inject]
        public HistoryProcessor HistoryProcessor { private get; set; }

        public override void Execute()
        {
            HistoryProcessor.ProcessHistory();
        }
    }
}
