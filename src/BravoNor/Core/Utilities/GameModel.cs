/*
 * Holds client-side match state: the game state, the last error, and which entity ids are the
 * local player and the opponent, with -1 meaning not yet set. Faction and card-ownership queries
 * resolve entities through whichever facade the injected decider returns at call time.
 */
using System;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    public class GameModel
    {
        public GameState GameState;
        public GameError GameError;
        public int LocalPlayerId = -1;
        public int OpponentPlayerId = -1;

        [Inject]
        public GameFacadeDecider GameFacadeDecider { private get; set; } 

        public virtual bool IsLocalPlayer(Entity player)
        {
            return player.Id == LocalPlayerId;
        }

        public virtual bool IsLocalPlayer(int playerId)
        {
            return playerId == LocalPlayerId;
        }

        public virtual FactionType GetFactionForPlayer(int id)
        {
            // An unset id, such as LocalPlayerId before it is assigned, throws instead of being
            // resolved.
            if (-1 == id)
            {
                throw new InvalidPlayerIdException("Invalid player id: " + id); 
            }
            // Any entity without a Plants component is reported as Zombies.
            if (GameFacadeDecider.GetGameFacade().GetEntityById(id).HasComponent<Plants>())
                return FactionType.Plants;
            return FactionType.Zombies;
        }

        public virtual bool IsLocalPlayersCard(int cardEntityId)
        {
            var owner = GameFacadeDecider.GetGameFacade().GetEntityById(cardEntityId).GetComponent<Owner>();
            // A card with no Owner component counts as not belonging to the local player.
            return null != owner && IsLocalPlayer(owner.OwnerId);
        }

        public virtual FactionType GetLocalPlayerFaction()
        {
            return GetFactionForPlayer(LocalPlayerId);
        }

        public virtual bool IsLocalPlayerPlants()
        {
            return GetLocalPlayerFaction() == FactionType.Plants;
        }

        public void SetErrorState(GameError error)
        {
            GameState = GameState.Error;
            GameError = error;
        }
    }

    public class InvalidPlayerIdException : Exception
    {
        public InvalidPlayerIdException(string message) : base(message)
        {
        }
    }
}
