/*
 * Converts a play-to-lanes record into queued work: ProcessRecord first queues the card's move
 * into its lane, then the heroes' reaction animations, then dispatches a metrics signal with the
 * card id. Reactions are chosen by the played card's faction and rarity, using the heroes of that
 * faction and of the opposing faction. Zombie cards also fire a yard-entry signal at once, while
 * the queued animations play later.
 */
using System.Collections.Generic;
using BravoNor.CopernicusEvents;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Turns a play-to-lanes record into a queued board animation followed by hero reactions, and
    /// reports the card for metrics.
    /// </summary>
    public class PlayCardRecordProcessor
    {
        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        [Inject]
        public CardTypeUtils CardTypeUtils { private get; set; }

        [Inject]
        public PlayerEntityFinder PlayerEntityFinder { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public RecordCardPlayedForMetricsSignal RecordCardPlayedForMetricsSignal { private get; set; }

        [Inject]
        public ZombieEnteredYardSignal ZombieEnteredYardSignal { private get; set; }

        public virtual void ProcessRecord(PlayCardToLanesRecord record)
        {
            // The lane animation is queued ahead of the reactions, so the heroes react only after
            // the card's placement in the queue.
            AddPlayToLanesAnimation(record);
            AddHeroReactionAnimations(record);
            // This signal fires immediately with the record's card id, not when the queued
            // animations play.
            RecordCardPlayedForMetricsSignal.Dispatch(record.CardId);
        }

        private void AddPlayToLanesAnimation(PlayCardToLanesRecord record)
        {
            // The play tooltip is shown only for cards the local player does not own.
            bool shouldShowToolTip = !GameModel.IsLocalPlayersCard(record.CardId);

            // The animation copies what it needs from the record here and looks up the card, hand
            // and lane views by these ids only when it starts.
            PlayCardToLaneAnimation playCard = AnimationFactory.CreateEffectAnimation<PlayCardToLaneAnimation>();
            playCard.CardId = record.CardId;
            // Only the first lane is used; the record must carry at least one lane id.
            playCard.LaneId = record.LaneIds[0];
            playCard.HandId = record.HandId;
            playCard.OrderInLane = record.OrderInLane;
            playCard.ShouldShowToolTip = shouldShowToolTip;
            // A face-down card never shows the tooltip inside the animation, even when
            // ShouldShowToolTip is true.
            playCard.IsFacedown = record.IsFaceDown;
            AnimationQueue.AddAnimation(playCard);
        }

        private void AddHeroReactionAnimations(PlayCardToLanesRecord record)
        {
            FactionType playedCardFactionType = CardTypeUtils.GetFactionType(record.CardId);
            // The opposing side's heroes are the ones that react with surprise to a rare card.
            FactionType opposingFaction = FactionUtils.GetOpposingFaction(playedCardFactionType);

            // Either list may be empty, in which case no reaction is queued for that side.
            List<Entity> factionHeroes = PlayerEntityFinder.FindPlayerEntitiesOfFaction(playedCardFactionType);
            List<Entity> opposingHeroes = PlayerEntityFinder.FindPlayerEntitiesOfFaction(opposingFaction);
            // Rare cards make their own side celebrate and the other side react; other cards only
            // make their own side nod.
            if (CardTypeUtils.IsRarity(record.CardId, RarityValue.R2))
            {
                AddCelebrateAnimations(factionHeroes);
                AddWhoaAnimations(opposingHeroes);
            }
            else
            {
                AddHeadNodAnimations(factionHeroes);
            }

            // Dispatched as the record is processed, before the queued animations have played.
            if (playedCardFactionType == FactionType.Zombies)
            {
                ZombieEnteredYardSignal.Dispatch();
            }
        }

        /// <summary>
        /// Queues one head-nod animation per hero, in list order.
        /// </summary>
        private void AddHeadNodAnimations(IEnumerable<Entity> players)
        {
            foreach (Entity player in players)
            {
                HeroHeadNodEffectAnimation headNodAnimation = AnimationFactory.CreateEffectAnimation<HeroHeadNodEffectAnimation>();
                // The reaction is addressed to the hero by the player entity's id.
                headNodAnimation.PlayerId = player.Id;
                AnimationQueue.AddAnimation(headNodAnimation);
            }
        }

        /// <summary>
        /// Queues one surprised reaction per opposing hero, in list order.
        /// </summary>
        private void AddWhoaAnimations(IEnumerable<Entity> opposingPlayers)
        {
            foreach (Entity player in opposingPlayers)
            {
                HeroWhoaEffectAnimation whoaEffectAnimation = AnimationFactory.CreateEffectAnimation<HeroWhoaEffectAnimation>();
                whoaEffectAnimation.PlayerId = player.Id;
                AnimationQueue.AddAnimation(whoaEffectAnimation);
            }
        }

        /// <summary>
        /// Queues one celebration per hero of the played card's faction, in list order.
        /// </summary>
        private void AddCelebrateAnimations(IEnumerable<Entity> players)
        {
            foreach (Entity player in players)
            {
                HeroCelebrateEffectAnimation celebrateEffectAnimation = AnimationFactory.CreateEffectAnimation<HeroCelebrateEffectAnimation>();
                celebrateEffectAnimation.PlayerId = player.Id;
                AnimationQueue.AddAnimation(celebrateEffectAnimation);
            }
        }
    }
}
