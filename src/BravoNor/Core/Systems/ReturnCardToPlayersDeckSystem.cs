/*
 * Puts a card back into its owner's deck at the position the effect asks for. The owner is found
 * through the card's Owner component. The deck and discard pile are found through the player's
 * DeckAssociation and DiscardPileAssociation. After inserting the card into the deck's
 * OrderedCardPool, it takes the card out of any lane, hand and the discard pile, records the move
 * in history, and finally resets the card.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems
{
    public class ReturnCardToPlayersDeckSystem : EffectSystem
    {
        [Inject]
        public DeckModifier DeckModifier { private get; set; }
        [Inject]
        public DiscardPileModifier DiscardPileModifier { private get; set; }
        [Inject]
        public HandModifier HandModifier { private get; set; }
        [Inject]
        public LaneModifier LaneModifier { private get; set; }
        [Inject]
        public CardResetter CardResetter { private get; set; }
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public History History { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForEffect<ReturnCardToPlayersDeckEffect>(ProcessEffect);
        }

        public void ProcessEffect(ReturnCardToPlayersDeckEffect effect)
        {
            var card = Model.GetEntityById(effect.TargetId);
            var player = GetPlayerForCard(card);
            var deck = GetDeckForPlayer(player);
            var deckCardPool = deck.GetComponent<OrderedCardPool>();
            var discardPile = GetDiscardPileForPlayer(player);
            // The card is inserted into the deck first, so it is already in the deck while the
            // lane, hand and discard-pile removals run.
            DeckModifier.AddCardAt(card, deckCardPool, effect.DeckPosition);
            LaneModifier.RemoveCardFromLane(card.Id);
            HandModifier.RemoveCardFromContainingHand(card.Id);
            DiscardPileModifier.RemoveCard(card.Id, discardPile.Id);
            RecordHistory(effect, deck.Id);
            // Reset runs last, after the history record has taken the card and deck ids.
            CardResetter.Reset(card);
        }

        private Entity GetPlayerForCard(Entity card)
        {
            var ownerComponent = card.GetComponent<Owner>();
            // A card with no Owner component yields null instead of a player.
            return ownerComponent != null ? Model.GetEntityById(ownerComponent.OwnerId) : null;
        }

        private Entity GetDeckForPlayer(Entity player)
        {
            var deckAssociation = player.GetComponent<DeckAssociation>();
            // A player with no DeckAssociation yields null instead of a deck.
            return deckAssociation != null ? Model.GetEntityById(deckAssociation.DeckEntityId) : null;
        }

        private Entity GetDiscardPileForPlayer(Entity player)
        {
            var discardPileAssociation = player.GetComponent<DiscardPileAssociation>();
            // Unlike the deck lookup, this expects the player to have a DiscardPileAssociation
            // component.
            return Model.GetEntityById(discardPileAssociation.DiscardPileId);
        }

        private void RecordHistory(ReturnCardToPlayersDeckEffect effect, int deckId)
        {
            // The record stores the card id taken from the effect and the id of the deck the card
            // went into.
            var record = History.AddRecord<CardReturnedToPlayersDeckRecord>();
            record.CardId = effect.TargetId;
            record.DeckId = deckId;
        }
    }
}
