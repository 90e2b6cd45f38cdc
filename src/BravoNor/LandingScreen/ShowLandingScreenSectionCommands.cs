/*
 * Two commands that open and close the "ShowLandingScreen" section of the time profiler. The begin
 * command must run before the end command, and both must use the same section name for the section
 * to match.
 */
using BravoNor.Application;
using BravoNor.Utilities;

namespace BravoNor.LandingScreen
{
    public class BeginShowLandingScreenSectionCommand : HeroesCommand
    {
        [Inject]
        public TimeProfiler Profiler { protected get; set; }

        public override void Execute()
        {
            Profiler.StartSection("ShowLandingScreen");
        }
    }

    public class EndShowLandingScreenSectionCommand : HeroesCommand
    {
        [Inject]
        public TimeProfiler Profiler { protected get; set; }

        public override void Execute()
        {
            Profiler.EndSection("ShowLandingScreen");
        }
    }
}
