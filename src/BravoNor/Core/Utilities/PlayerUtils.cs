/*
 * Creates player entities and resolves the entities and components a player is linked to through
 * association components, plus the hero's values and a card's owner id. Each entity getter reads
 * one association component from the player, returns null when it is missing, and otherwise looks
 * up the entity id stored on it. Each typed getter calls its entity getter and reads the matching
 * component from the result, with no null check between the two steps.
 */
namespace BravoNor.Core.Utilities
{
    using System.Collections.Generic;
    using Engine;
    using Engine.Components;

    /// <summary>
    /// Helpers that follow the association components from a player to the entities it owns.
    /// </summary>
    public static class PlayerUtils
    {
        /// <summary>
        /// Makes a new entity in the model whose only added component is Player.
        /// </summary>
        public static Entity CreatePlayer(EntityModel model)
        {
            var playerEntity = model.CreateEntity();
            playerEntity.AddComponent<Player>();
            return playerEntity;
        }

        /// <summary>
        /// Builds on the plain overload, so the entity gets Player first and then T; T must be a
        /// reference type that implements Component.
        /// </summary>
        public static Entity CreatePlayer<T>(EntityModel model) where T : class, Component
        {
            var playerEntity = CreatePlayer(model);
            playerEntity.AddComponent<T>();
            return playerEntity;
        }

        public static Entity GetDeckEntityFromPlayer(this Entity player, EntityModel model)
        {
            var deckAssociation = player.GetComponent<DeckAssociation>();
            if (deckAssociation == null)
            {
                // Returns null when there is no association, and the typed getters below would
                // then throw.
                return null;
            }

            // The id on the association is trusted as is; whether the lookup can fail for a
            // missing id depends on the model.
            return model.GetEntityById(deckAssociation.DeckEntityId);
        }

        /// <summary>
        /// Assumes the player has a deck association and that the deck entity carries a Deck
        /// component.
        /// </summary>
        public static Deck GetDeckFromPlayer(this Entity player, EntityModel model)
        {
            return GetDeckEntityFromPlayer(player, model).GetComponent<Deck>();
        }

        public static Entity GetHandEntityFromPlayer(this Entity player, EntityModel model)
        {
            var handAssociation = player.GetComponent<HandAssociation>();
            if (handAssociation == null)
            {
                return null;
            }

            return model.GetEntityById(handAssociation.HandEntityId);
        }

        /// <summary>
        /// Same pattern as the deck getter: a player without a hand association throws here rather
        /// than returning null.
        /// </summary>
        public static Hand GetHandFromPlayer(this Entity player, EntityModel model)
        {
            return GetHandEntityFromPlayer(player, model).GetComponent<Hand>();
        }

        public static Entity GetSuperpowerPoolEntityFromPlayer(this Entity player, EntityModel model)
        {
            var superpowerPoolAssociation = player.GetComponent<SuperpowerPoolAssociation>();
            if (superpowerPoolAssociation == null)
            {
                return null;
            }

            return model.GetEntityById(superpowerPoolAssociation.SuperpowerPoolEntityId);
        }

        public static SuperpowerPool GetSuperpowerPoolFromPlayer(this Entity player, EntityModel model)
        {
            return GetSuperpowerPoolEntityFromPlayer(player, model).GetComponent<SuperpowerPool>();
        }

        public static Entity GetDiscardPileEntityFromPlayer(this Entity player, EntityModel model)
        {
            var discardPileAssociation = player.GetComponent<DiscardPileAssociation>();
            if (discardPileAssociation == null)
            {
                return null;
            }

            return model.GetEntityById(discardPileAssociation.DiscardPileId);
        }

        public static DiscardPile GetDiscardPileFromPlayer(this Entity player, EntityModel model)
        {
            return GetDiscardPileEntityFromPlayer(player, model).GetComponent<DiscardPile>();
        }

        /// <summary>
        /// GetOrAddComponent gives cards without an Owner a new one, so after this every card reads
        /// back this player's id through GetPlayerIdFromCard.
        /// </summary>
        public static void AssociateCardsWithPlayer(Entity player, IEnumerable<Entity> cards)
        {
            foreach (var card in cards)
            {
                // Overwrites any earlier owner, so the cards move to this player.
                var owner = card.GetOrAddComponent<Owner>();
                owner.OwnerId = player.Id;
            }
        }

        /// <summary>
        /// Returns the Hero component's Guid string, or null when the entity has no Hero component.
        /// </summary>
        public static string GetHeroIdFromPlayer(Entity entity)
        {
            var hero = entity.GetComponent<Hero>();
            return hero == null ? null : hero.Guid;
        }

        /// <summary>
        /// Like GetHeroIdFromPlayer, but reads the hero's asset id.
        /// </summary>
        public static string GetHeroAssetIdFromPlayer(Entity entity)
        {
            var hero = entity.GetComponent<Hero>();
            return hero == null ? null : hero.AssetId;
        }

        public static int GetPlayerIdFromCard(Entity card)
        {
            var owner = card.GetComponent<Owner>();
            // -1 means the card has no owner.
            return owner == null ? -1 : owner.OwnerId;
        }
    }
}
