/*
 * Runs the executable chosen by EloCommandDecider and passes it the injected match result; which
 * rating update that is depends on the decider.
 */
using BravoNor.Application;
using BravoNor.Core.Utilities;

namespace BravoNor.Progression
{
    public class UpdateEloCommand : HeroesCommand
    {
        [Inject]
        public MatchResult Result { private get; set; }

        [Inject]
        public EloCommandDecider Decider { private get; set; }

        public override void Execute()
        {
            var executable = Decider.Decide();
            executable.Execute(Result);
        }
    }
}
