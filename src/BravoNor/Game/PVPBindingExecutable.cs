/*
 * Adds the PVP game setup commands to the given command binding in a fixed order, from game-state
 * initialization to loading the default AI configuration. Execute only configures the binding and
 * runs none of the commands itself.
 */
using BravoNor.Engine.Utilities;
using BravoNor.PVP;
using strange.extensions.command.api;

namespace BravoNor.Game
{
    public class PVPBindingExecutable : IExecutable
    {
        private readonly ICommandBinding Binding;

        public PVPBindingExecutable(ICommandBinding binding)
        {
            this.Binding = binding;
        }

        public void Execute()
        {
            this.Binding
                .To<PvpInitializeGameStateCommand>()
                .To<AddTurnStructureCommand>()
                .To<SetupPvpPlayerBehaviorsCommand>()
                .To<InitializeGameEventsCommand>()
                .To<InitializeInGameQuestsCommand>()
                .To<LoadDefaultAiConfigurationCommand>()
                ;
        }
    }
}
