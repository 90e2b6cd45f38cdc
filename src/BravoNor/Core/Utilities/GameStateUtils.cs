/*
 * Answers questions about the current game by peeking at the head of the effect queue. The head's
 * type tells the phase, and its player id tells whose decision is pending. GetValidPlays builds on
 * these answers: during a card phase it copies the hand, pairs each card with its candidate
 * targets and keeps the pairs that a fresh play-card validator accepts. It then appends the play
 * that ends the phase. Both the lists and the plays in them are pooled, so a consumer must return
 * every play as well as the list.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Reads where the game stands from the effect it waits on, and works out the plays open to a
    /// player. Every list comes from the pool; the caller returns it.
    /// </summary>
    public class GameStateUtils
    {
        [Inject]
        public EffectCollection Effects { private get; set; }
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public InstanceManager Instances { private get; set; }
        [Inject]
        public ValidatorFactory ValidatorFactory { private get; set; }
        [Inject]
        public PlayableLocationEntityFinder LocationFinder { private get; set; }
        [Inject]
        public CardTypeUtils CardTypeUtils { private get; set; }
        [Inject]
        public EffectEntityUtils EffectEntityUtils { private get; set; }

        /// <summary>
        /// An empty queue yields null, and every type test below is false for null. With nothing
        /// queued, the game is therefore not over, not in a card phase and nobody's turn.
        /// </summary>
        private Effect Current()
        {
            return Effects.HasNext() ? Effects.Peek() : null;
        }

        public virtual bool IsGameOver()
        {
            Effect current = Current();
            return current is LoseEffect || current is ConcedeEffect;
        }

        public virtual bool IsEffectPlayCardPhase(Effect effect)
        {
            return effect is MainPhaseBlockingEffect || effect is SurprisePhaseBlockingEffect;
        }

        public virtual bool IsEffectChooseTargetPhase(Effect effect)
        {
            return effect is ChooseTargetBlockingEffect;
        }

        public virtual bool IsPlayCardPhase()
        {
            return IsEffectPlayCardPhase(Current());
        }

        /// <summary>
        /// The game waits on this player's decision.
        /// </summary>
        public virtual bool IsPlayerTurn(int playerId)
        {
            Effect current = Current();
            // Any blocking effect counts here, including a mulligan phase or a target choice, so
            // being on turn does not by itself mean cards may be played.
            return current is BlockingEffect && current.PlayerId == playerId;
        }

        /// <summary>
        /// The player may answer the other side's turn now: their surprise phase is on.
        /// </summary>
        public virtual bool IsInterruptPhaseFor(int playerId)
        {
            Effect current = Current();
            return current is SurprisePhaseBlockingEffect && current.PlayerId == playerId;
        }

        public virtual PlayType GetCurrentEndTurnPlayType()
        {
            Effect current = Current();
            if (current is MainPhaseBlockingEffect)
            {
                return PlayType.EndMainPhase;
            }
            if (current is SurprisePhaseBlockingEffect)
            {
                return PlayType.EndSurprisePhase;
            }
            if (current is MulliganPhaseBlockingEffect)
            {
                return PlayType.EndMulligan;
            }
            // Any other head, such as a pending target choice, offers no end play, so
            // GetValidPlays then adds nothing for it.
            return PlayType.None;
        }

        /// <summary>
        /// The target of the choice the game waits on; -1 when it waits on none.
        /// </summary>
        public virtual int GetCurrentPrimaryTarget()
        {
            var choice = Current() as ChooseTargetBlockingEffect;
            return choice == null ? Entity.INVALID_ID : choice.TargetId;
        }

        public virtual PoolableList<int> GetHandCardsForPlayer(int playerId)
        {
            // The ids are copied into a separate pooled list, so the caller iterates a snapshot. A
            // missing player or a missing hand gives an empty list.
            var cards = Instances.Acquire<PoolableList<int>>(false);
            Entity player = Model.GetEntityById(playerId);
            Entity hand = player == null ? null : PlayerUtils.GetHandEntityFromPlayer(player, Model);
            if (hand != null)
            {
                cards.AddRange(hand.GetComponent<Hand>().CardIds);
            }
            return cards;
        }

        public virtual bool HasPlayableCards(int playerId)
        {
            var plays = GetValidPlays(playerId);
            bool result = false;
            // The loop does not stop at the first card play, because every play must go back to
            // the pool before the list does. For example, plays [PlayCard, EndMainPhase] give
            // true.
            foreach (Play play in plays)
            {
                result |= play.Type == PlayType.PlayCard;
                Instances.Return(play);
            }
            Instances.Return(plays);
            return result;
        }

        /// <summary>
        /// Every card play the player can make now, then the play that ends their phase.
        /// </summary>
        public virtual PoolableList<Play> GetValidPlays(int playerId)
        {
            var plays = Instances.Acquire<PoolableList<Play>>(false);
            // Off turn the empty list is still returned, and the caller must return it too.
            if (!IsPlayerTurn(playerId))
            {
                return plays;
            }
            if (IsPlayCardPhase())
            {
                var cards = GetHandCardsForPlayer(playerId);
                foreach (int cardId in cards)
                {
                    // Each card gets a fresh validator, which goes back to the pool once that
                    // card's plays are collected.
                    var validator = ValidatorFactory.CreatePlayCardValidator();
                    var cardPlays = GetValidPlaysForCard(playerId, cardId, validator);
                    // Only the per-card list goes back to the pool; the plays it held now belong
                    // to plays.
                    plays.AddRange(cardPlays);
                    Instances.Return(cardPlays);
                    Instances.Return(validator);
                }
                Instances.Return(cards);
            }
            // This is checked even outside a card phase, so during a mulligan phase the result
            // holds only the EndMulligan play.
            PlayType endType = GetCurrentEndTurnPlayType();
            if (endType != PlayType.None)
            {
                var end = Instances.Acquire<Play>(false);
                end.PlayerId = playerId;
                end.Type = endType;
                plays.Add(end);
            }
            return plays;
        }

        public virtual PoolableList<Play> GetValidPlaysForCard(int playerId, int cardId, Validator validator)
        {
            var plays = Instances.Acquire<PoolableList<Play>>(false);
            var targets = GetCandidateTargets(cardId);
            // A card that yields no candidate, for instance a burst card without an on-play
            // targeted effect, is tried once with no target.
            if (targets.Count == 0)
            {
                AddIfValid(plays, playerId, cardId, Entity.INVALID_ID, validator);
            }
            foreach (int target in targets)
            {
                AddIfValid(plays, playerId, cardId, target, validator);
            }
            Instances.Return(targets);
            return plays;
        }

        public virtual PoolableList<int> GetValidPlayTargetsForCard(int playerId, int cardId, Validator validator)
        {
            var result = Instances.Acquire<PoolableList<int>>(false);
            var plays = GetValidPlaysForCard(playerId, cardId, validator);
            foreach (Play play in plays)
            {
                // An untargeted play adds nothing. A fighter valid in lanes 3 and 5 gives [3, 5],
                // and a valid untargeted card gives an empty list.
                result.AddRange(play.Targets);
                Instances.Return(play);
            }
            Instances.Return(plays);
            return result;
        }

        /// <summary>
        /// Fighters and environments go to a lane; a trick names the targets of its effect.
        /// </summary>
        private PoolableList<int> GetCandidateTargets(int cardId)
        {
            var targets = Instances.Acquire<PoolableList<int>>(false);
            // Every lane is offered as a candidate; whether it suits the card, such as water
            // needing an aquatic fighter, is left to the validator.
            if (CardTypeUtils.IsFighterCard(cardId) || CardTypeUtils.IsEnvironment(cardId))
            {
                foreach (Entity lane in LocationFinder.FindLaneEntities())
                {
                    targets.Add(lane.Id);
                }
            }
            else if (CardTypeUtils.IsBurstCard(cardId))
            {
                // Only the first such effect entity supplies targets. Any card type other than
                // these leaves the list empty.
                Entity effectEntity = EffectEntityUtils.GetFirstOnPlayTriggeredAndTargetedEffectEntity(cardId);
                if (effectEntity != null)
                {
                    var valid = EffectEntityUtils.GetValidTargetsForEffectEntity(effectEntity.Id);
                    targets.AddRange(valid);
                    Instances.Return(valid);
                }
            }
            return targets;
        }

        private void AddIfValid(PoolableList<Play> plays, int playerId, int cardId, int targetId, Validator validator)
        {
            var play = Instances.Acquire<Play>(false);
            play.Type = PlayType.PlayCard;
            play.PlayerId = playerId;
            play.CardId = cardId;
            if (targetId != Entity.INVALID_ID)
            {
                play.Targets.Add(targetId);
            }
            var errors = Instances.Acquire<PoolableList<ServiceFailure>>(false);
            // The failure reasons are discarded; only the verdict decides whether the play is
            // kept.
            bool valid = validator.Validate(play, errors);
            Instances.Return(errors);
            if (valid)
            {
                plays.Add(play);
            }
            else
            {
                // A rejected play is returned here, so only accepted plays leave this method.
                Instances.Return(play);
            }
        }
    }
}
