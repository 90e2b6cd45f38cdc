/*
 * Handles a PvP match result by asking PvpResultUpdaterDecider for an updater and running it at
 * once. The decider falls back to a NullExecutable when no update applies.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine.Utilities;

namespace BravoNor.Progression
{
    public class UpdatePvPDataExecutable : MatchResultExecutable
    {
        [Inject]
        public PvpResultUpdaterDecider PvpResultUpdaterDecider { private get; set; }

        public void Execute(MatchResult result)
        {
            IExecutable executable = PvpResultUpdaterDecider.Decide(result);
            executable.Execute();
        }
    }
}
