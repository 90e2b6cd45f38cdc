/*
 * Builds a GameStateData snapshot from the effect at the top of the effect collection; with no
 * effect, the game counts as not started. Otherwise the effect's player becomes the active player
 * and the opponent of that player's faction the inactive one. The effect's type then decides
 * whether the game is still playing or over by loss or concession.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
    public class GameStateDataFactory
    {
        [Inject]
        public EffectCollection Effects { private get; set; }

        [Inject]
        public EntityModel Model { private get; set; }
        
        [Inject]
        public PlayerEntityFinder PlayerFinder { private get; set; }

        public virtual GameStateData CreateGameStateData()
        {
            var data = new GameStateData();
            var currentEffect = Effects.Peek();
            SetStateFromBlockingEffect(currentEffect, data);
            return data;
        }

        private void SetStateFromBlockingEffect(Effect currentEffect, GameStateData data)
        {
            if (null == currentEffect)
            {
                SetUninitializedState(data);
                return;
            }
            SetInitializedState(data, currentEffect);
        }

        private void SetInitializedState(GameStateData data, Effect currentEffect)
        {
            // Player data is filled before the state is chosen. If the effect's player id is
            // missing from the model, both player records keep their defaults, but the state is
            // still set.
            AddPlayerData(currentEffect, data);

            // For both LoseEffect and ConcedeEffect, the effect's player is the active one, so
            // GetWinningPlayerGuid will report the other player.
            if (currentEffect is LoseEffect)
            {
                data.CurrentState = GameState.GameOver;
                data.EndState = GameOverState.Loss;
            }
            else if (currentEffect is ConcedeEffect)
            {
                data.CurrentState = GameState.GameOver;
                data.EndState = GameOverState.Concession;
            }
            else
            {
                data.CurrentState = GameState.Playing;
                data.EndState = GameOverState.None;
            }
        }

        private static void SetUninitializedState(GameStateData data)
        {
            data.CurrentState = GameState.NotStarted;
            data.EndState = GameOverState.None;
        }

        private void SetPlayerDataFromEntity(PlayerIdData data, Entity entity)
        {
            data.EntityId = entity.Id;
            // PlayerId holds the player's guid, while EntityId holds the entity id.
            data.PlayerId = Player.GetGuidFromEntity(entity);
        }

        private void AddPlayerData(Effect currentEffect, GameStateData data)
        {
            var effectPlayerId = currentEffect.PlayerId;
            var playerEntity = Model.GetEntityById(effectPlayerId);
            if (null != playerEntity)
            {
                // The opponent is looked up by the active player's faction, not by an id taken
                // from the effect.
                var activePlayerFaction = FactionUtils.GetFactionType(playerEntity);
                SetPlayerDataFromEntity(data.ActivePlayerData, playerEntity);
                SetInactivePlayerData(data, activePlayerFaction);
            }
        }

        private void SetInactivePlayerData(GameStateData data, FactionType activePlayerFaction)
        {
            var inactivePlayerId = PlayerFinder.GetOpponentId(activePlayerFaction);
            var inactivePlayer = Model.GetEntityById(inactivePlayerId);
            if (null != inactivePlayer)
            {
                SetPlayerDataFromEntity(data.InactivePlayerData, inactivePlayer);
            }
        }
    }
}
