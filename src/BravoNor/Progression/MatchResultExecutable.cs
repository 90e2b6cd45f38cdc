/*
 * Action that runs with a match result.
 */
using BravoNor.Core.Utilities;

namespace BravoNor.Progression
{
    public interface MatchResultExecutable
    {
        void Execute(MatchResult result);
    }
}
