/*
 * Puts many injected game services behind one object, so callers can query game state without
 * depending on each service. Every method forwards a single call and adds no logic. Results,
 * pooling and null handling are therefore exactly those of the service behind it.
 */
using System.Collections.Generic;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
    public class GameFacade
    {
        [Inject]
        public EffectCollection Effects { private get; set; }

        [Inject]
        public GameStateUtils GameStateUtils { private get; set; }
        
        [Inject]
        public CardTypeUtils CardTypeUtils { private get; set; }

        [Inject]
        public EntityUtils EntityUtils { private get; set; }

        [Inject]
        public InstanceManager InstanceManager { private get; set; }

        [Inject]
        public ValidatorFactory ValidatorFactory { private get; set; }

        [Inject]
        public PlayableLocationEntityFinder PlayableLocationEntityFinder { private get; set; }

        [Inject]
        public EntityModel EntityModel { private get; set; }

        [Inject]
        public TargetEntityFinder TargetFinder { private get; set; }

        /// <summary>
        /// Returns whatever the entity model returns; callers elsewhere check this for null on an
        /// id the model doesn't hold.
        /// </summary>
        public Entity GetEntityById(int id)
        {
            return EntityModel.GetEntityById(id);
        }
        
        public bool IsSuperPower(int cardId)
        {
            return CardTypeUtils.IsSuperPower(cardId);
        }

        public bool IsFighterCard(int cardId)
        {
            return CardTypeUtils.IsFighterCard(cardId);
        }

        public bool IsLane(int entityId)
        {
            return EntityUtils.IsLane(entityId);
        }

        public bool IsPlayerThatCanMulligan(int playerId)
        {
            return EntityUtils.IsPlayerThatCanMulligan(playerId);
        }

        /// <summary>
        /// The returned PoolableList instances are built by GameStateUtils; the facade keeps no
        /// reference to them.
        /// </summary>
        public PoolableList<Play> GetValidPlays(int playerId)
        {
            return GameStateUtils.GetValidPlays(playerId);
        }

        public PoolableList<int> GetHandCardsForPlayer(int playerId)
        {
            return GameStateUtils.GetHandCardsForPlayer(playerId);
        }

        /// <summary>
        /// The validator passed in decides which targets count as valid; CreatePlayCardValidator is
        /// one source of such a validator.
        /// </summary>
        public PoolableList<int> GetValidPlayTargetsForCard(int playerId, int cardId, Validator validator)
        {
            return GameStateUtils.GetValidPlayTargetsForCard(playerId, cardId, validator);
        }

        public PlayType GetCurrentEndTurnPlayType()
        {
            return GameStateUtils.GetCurrentEndTurnPlayType();
        }

        public bool IsPlayCardPhase()
        {
            return GameStateUtils.IsPlayCardPhase();
        }

        public bool IsPlayerTurn(int playerId)
        {
            return GameStateUtils.IsPlayerTurn(playerId);
        }

        public int GetCurrentPrimaryTarget()
        {
            return GameStateUtils.GetCurrentPrimaryTarget();
        }

        public List<Entity> FindLaneEntities()
        {
            return PlayableLocationEntityFinder.FindLaneEntities();
        }

        public Entity FindOneTimeEffectZoneEntity()
        {
            return PlayableLocationEntityFinder.FindOneTimeEffectZoneEntity();
        }

        public Validator CreatePlayCardValidator()
        {
            return ValidatorFactory.CreatePlayCardValidator();
        }

        /// <summary>
        /// Sends a pooled instance back to the same InstanceManager the facade was injected with.
        /// </summary>
        public void Return(Poolable instance)
        {
            InstanceManager.Return(instance);
        }

        /// <summary>
        /// Peeks at the top of the effect collection without removing it. GameStateDataFactory
        /// treats a null result from the same Peek as a game not yet started.
        /// </summary>
        public Effect GetCurrentBlockingEffect()
        {
            return Effects.Peek();
        }

        /// <summary>
        /// This overload searches for the given effect, while the next one uses whatever effect the
        /// target finder treats as current.
        /// </summary>
        public PoolableList<int> FindValidTargetsFromEffect(ChooseTargetBlockingEffect effect)
        {
            return TargetFinder.FindValidTargetsFromEffect(effect);
        }

        public PoolableList<int> FindValidTargetsFromCurrentEffect()
        {
            return TargetFinder.FindValidTargetsFromCurrentEffect();
        }
    }
}
