/*
 * A command that, when run, dispatches ShowVersusScreenAndEnterGameSignal with no arguments and
 * does nothing else.
 */
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.ProgressionScreen
{
    public class LoadScreenForNodeCommand : HeroesCommand
    {
        [Inject]
        public ShowVersusScreenAndEnterGameSignal ShowVersusScreenSignal { private get; set; }

        public override void Execute()
        {
            ShowVersusScreenSignal.Dispatch();
        }
    }
}
