/*
 * Picks how a command binding executes: a PvP match type gets a PVPBindingExecutable, and every
 * other match type gets a DefaultBindingExecutable.
 */
using BravoNor.Engine.Utilities;
using strange.extensions.command.api;

namespace BravoNor.Game
{
    public class BindConfigurationDecider
    {
        public IExecutable Decide(ICommandBinding binding, MatchType matchType)
        {
            if (matchType.IsPvp())
            {
                return new PVPBindingExecutable(binding);
            }

            return new DefaultBindingExecutable(binding);
        }
    }
}
