/*
 * Binds player behaviors for a PVP game. The local player, keyed by its faction, gets the AI
 * strategy set in GameConfig, and the opponent is bound with a disabled strategy.
 */
using BravoNor.Engine;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
    public class SetupPvpPlayerBehaviorsCommand : BravoNor.Application.TimedCommand
    {
        [Inject]
        public GameModel Model { private get; set; }

        [Inject]
        public GameConfig Config { get; set; }

        protected override void OnExecute()
        {
            // Both bindings go through one PlayerBehaviorBinder that wraps the command's injection
            // binder.
            var playerBehaviorBinder = new PlayerBehaviorBinder(injectionBinder);

            FactionType localFaction = Model.GetFactionForPlayer(Model.LocalPlayerId);
            FactionType opponentFaction = Model.GetFactionForPlayer(Model.OpponentPlayerId);
            playerBehaviorBinder.SetPlayerBehavior(localFaction, Config.LocalPlayerAIStrategy, Model.LocalPlayerId);
            playerBehaviorBinder.SetPlayerBehavior(opponentFaction, PvpAIStrategy.Disabled, Model.OpponentPlayerId);
        }
    }
}
