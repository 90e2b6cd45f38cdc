/*
 * Opens the profiler's "StartUp" timing section when run; the matching end command closes it.
 */
using BravoNor.Application;

namespace BravoNor.Utilities
{
    public class BeginStartupSectionCommand : HeroesCommand
    {
        [Inject] public TimeProfiler Profiler { protected get; set; }

        public override void Execute()
        {
            Profiler.StartSection("StartUp");
        }
    }
}
