/*
 * Builds one player entity step by step. The entity is created on the first GetPlayer call with
 * Player, Health and TurnCounter components, and every later step reuses it. Each Set method
 * creates or configures one part (deck, superpower pool, hand, discard pile, sun counter, super
 * block or a flag) and adds the component that links that part to the player. The hand is also
 * linked to the deck and to the superpower pool, but only once both sides exist. SetDeck,
 * SetSuperpowerPool and SetHand each try those links, so they are made whichever order the three
 * calls come in.
 */
namespace BravoNor.Core.Utilities
{
    using Engine;
    using Engine.Components;

    public class PlayerBuilder
    {
        /// <summary>
        /// Null until the first GetPlayer call; after that it holds the entity that every setter
        /// changes.
        /// </summary>
        private Entity PlayerEntity;

        [Inject]
        public EntityModel Model
        {
            private get;
            set;
        }

        /// <summary>
        /// Sets the faction component on the player.
        /// </summary>
        public void SetFaction(FactionType faction)
        {
            var player = GetPlayer();
            // The faction value is mapped to a component type, and the player gets a component of
            // that type.
            var factionType = FactionUtils.GetFactionClassType(faction);
            player.AddComponent(factionType);
        }

        /// <summary>
        /// Creates and associates a deck with the player.
        /// </summary>
        public void SetDeck(int minimumDeckSize, bool shuffleAtStart)
        {
            var deck = DeckUtils.CreateDeck(this.Model, minimumDeckSize, shuffleAtStart);

            var player = GetPlayer();
            var deckAssociation = player.AddComponent<DeckAssociation>();
            deckAssociation.DeckEntityId = deck.Id;

            // This links nothing yet if SetHand has not run; SetHand makes the link later.
            this.AssociateDeckWithHand();
        }

        public void SetSuperpowerPool(bool shuffleAtStart)
        {
            var superpowerPool = SuperpowerPoolUtils.CreateSuperpowerPool(this.Model, shuffleAtStart);

            var player = GetPlayer();
            var superpowerPoolAssociation = player.AddComponent<SuperpowerPoolAssociation>();
            superpowerPoolAssociation.SuperpowerPoolEntityId = superpowerPool.Id;

            this.AssociateSuperpowerPoolWithHand();
        }

        public void SetHand(int initialCardsToDrawFromDeck, int initialCardsToDrawFromSuperpowerPool, 
            int numCardsToDrawPerTurn, int maxHandSize)
        {
            var hand = HandUtils.CreateHand(this.Model, initialCardsToDrawFromDeck
                , initialCardsToDrawFromSuperpowerPool, numCardsToDrawPerTurn, maxHandSize);

            var player = GetPlayer();
            var handAssociation = player.AddComponent<HandAssociation>();
            handAssociation.HandEntityId = hand.Id;

            // The hand gets an Owner that points back to the player entity.
            var owner = hand.AddComponent<Owner>();
            owner.OwnerId = player.Id;

            // These calls link any deck or superpower pool made before the hand; pools made after
            // the hand are linked by their own setters.
            this.AssociateDeckWithHand();
            this.AssociateSuperpowerPoolWithHand();
        }

        public void SetDiscardPile()
        {
            var discardPile = DiscardPileUtils.CreateDiscardPile(this.Model);

            var player = GetPlayer();
            var discardPileAssociation = player.AddComponent<DiscardPileAssociation>();
            discardPileAssociation.DiscardPileId = discardPile.Id;
        }

        public void SetSunCounter(int initialSunCount)
        {
            var sunCounter = GetPlayer().AddComponent<SunCounter>();
            sunCounter.Amount.BaseValue = initialSunCount;
        }

        public void SetHealth(int health)
        {
            // This needs the Health component that CreatePlayer adds, and GetPlayer makes sure the
            // entity has been created.
            GetPlayer().GetComponent<Health>().MaxHealth.BaseValue = health;
        }

        public void SetSuperBlock(
            SuperBlockTable superBlockTable, int healthThreshold, int meterMax)
        {
            var player = GetPlayer();
            var superBlocker = player.AddComponent<SuperBlocker>();
            superBlocker.SuperBlockTable = superBlockTable;
            superBlocker.HealthThreshold = healthThreshold;
            superBlocker.MeterMax = meterMax;
            // A SuperBlockHistory component is added together with the super block settings.
            player.AddComponent<SuperBlockHistory>();
        }

        public void SetMulligan(bool shouldMulligan)
        {
            var player = GetPlayer();
            if (shouldMulligan)
            {
                // The flag is the component itself: false adds nothing, and the same holds for the
                // other boolean setters below.
                player.AddComponent<Mulligan>();
            }
        }

        private void AssociateSuperpowerPoolWithHand()
        {
            var player = this.GetPlayer();
            var superpowerPool = PlayerUtils.GetSuperpowerPoolEntityFromPlayer(player, this.Model);
            var hand = PlayerUtils.GetHandEntityFromPlayer(player, this.Model);

            // The link is only made when both the hand and the superpower pool have been created.
            var hasHandAndSuperpowerPool = (hand != null) && (superpowerPool != null);
            if (hasHandAndSuperpowerPool)
            {
                var association = hand.AddComponent<SuperpowerPoolAssociation>();
                association.SuperpowerPoolEntityId = superpowerPool.Id;
            }
        }

        private void AssociateDeckWithHand()
        {
            var player = this.GetPlayer();
            var deck = PlayerUtils.GetDeckEntityFromPlayer(player, this.Model);
            var hand = PlayerUtils.GetHandEntityFromPlayer(player, this.Model);

            var hasHandAndDeck = (hand != null) && (deck != null);
            if (hasHandAndDeck)
            {
                var association = hand.AddComponent<DeckAssociation>();
                association.DeckEntityId = deck.Id;
            }
        }

        private Entity CreatePlayer()
        {
            var playerEntity = Model.CreateEntity();
            playerEntity.AddComponent<Player>();
            playerEntity.AddComponent<Health>();
            playerEntity.AddComponent<TurnCounter>();
            return playerEntity;
        }

        public Entity GetPlayer()
        {
            // Creates the player entity on the first call and returns that same entity on every
            // later call.
            return PlayerEntity ?? (PlayerEntity = CreatePlayer());
        }

        public void SetDiesWhenDrawingOnEmpty(bool diesWhenDrawingOnEmpty)
        {
            var player = this.GetPlayer();

            if (diesWhenDrawingOnEmpty)
            {
                player.AddComponent<DiesWhenDrawingOnEmpyDeck>();
            }
        }

        public void SetHasTimedTurns(bool hasTimedTurns)
        {
            var player = this.GetPlayer();
            if (hasTimedTurns)
            {
                player.AddComponent<TimedTurns>();
            }
        }
    }
}
