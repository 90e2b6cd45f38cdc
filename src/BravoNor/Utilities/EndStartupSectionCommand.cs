/*
 * Closes the profiler's "StartUp" timing section that the begin command opened, under the same
 * name.
 */
using BravoNor.Application;

namespace BravoNor.Utilities
{
    public class EndStartupSectionCommand : HeroesCommand
    {
        [Inject] public TimeProfiler Profiler { protected get; set; }

        public override void Execute()
        {
            Profiler.EndSection("StartUp");
        }
    }
}
