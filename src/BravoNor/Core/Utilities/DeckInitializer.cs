/*
 * Fills a player's deck and superpower pool from initialization data. CardPoolInitializer does the
 * shared work. When the player's parameters ask for every card to be created, it builds an entity
 * per guid through the deck factory, ties them to the player and adds each one to the pool;
 * otherwise only the guids are added. DeckInitializer and SuperpowerInitializer each find their
 * pool on the player and pass the matching card list to their own CardPoolInitializer, built with
 * the deck modifier or the superpower pool modifier.
 */
using System.Collections.Generic;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using strange.extensions.injector;

namespace BravoNor.Core.Utilities
{
    public class CardPoolInitializer
    {
        /// <summary>
        /// The modifier performs the actual insertions, so one initializer serves whichever pool
        /// its modifier handles.
        /// </summary>
        private readonly CardPoolModifier Modifier;
        private readonly DeckFactory DeckFactory;

        public CardPoolInitializer(CardPoolModifier modifier, DeckFactory deckFactory)
        {
            this.Modifier = modifier;
            this.DeckFactory = deckFactory;
        }

        public virtual void InitializeCardPool(CardPoolInitializationData data)
        {
            // The same flag decides this for both deck and superpower pools, since both go through
            // this method.
            if (data.PlayerData.Parameters.CreateAllCardsInDeck)
            {
                CreateAndAddCards(data.CardGuids, data.PlayerEntity, data.CardPool);
            }
            else
            {
                AddCardGuids(data.CardGuids, data.CardPool);
            }
        }

        private void CreateAndAddCards(IEnumerable<int> cardGuids, Entity playerEntity, OrderedCardPool cardPool)
        {
            // Every created entity is associated with the player before any of them is added to
            // the pool.
            var entities = DeckFactory.InitializeEntitiesFromDeckList(cardGuids);
            PlayerUtils.AssociateCardsWithPlayer(playerEntity, entities);
            for (int i = 0; i < entities.Count; i++)
            {
                Modifier.AddCard(entities[i], cardPool);
            }
        }

        private void AddCardGuids(IList<int> cardGuids, OrderedCardPool superpowerPool)
        {
            // Guids are added one at a time in list order. An empty list leaves the pool
            // unchanged.
            for (int i = 0; i < cardGuids.Count; i++)
            {
                Modifier.AddCardGuid(cardGuids[i], superpowerPool);
            }
        }
    }
    
    public class DeckInitializer
    {
        private readonly EntityModel EntityModel;
        private readonly CardPoolInitializer CardPoolInitializer;

        [Construct]
        public DeckInitializer(DeckFactory deckFactory, DeckModifier deckModifier, EntityModel entityModel)
        {
            this.EntityModel = entityModel;
            // The pool initializer is built here with the deck modifier instead of being injected,
            // so deck cards follow deck insertion rules.
            CardPoolInitializer = new CardPoolInitializer(deckModifier, deckFactory);
        }

        public void InitializeDeck(PlayerInitializationData playerData, Entity playerEntity)
        {
            Entity deck = PlayerUtils.GetDeckEntityFromPlayer(playerEntity, EntityModel);
            var deckPool = deck.GetComponent<OrderedCardPool>();

            // The deck list and the deck's OrderedCardPool are paired here. The player data
            // travels along so the create-all flag can be read.
            var data = new CardPoolInitializationData
            {
                CardGuids = playerData.DeckList,
                CardPool = deckPool,
                PlayerData = playerData,
                PlayerEntity = playerEntity
            };
            CardPoolInitializer.InitializeCardPool(data);
        }
    }

    public class SuperpowerInitializer
    {
        private readonly EntityModel EntityModel;
        private readonly CardPoolInitializer CardPoolInitializer;

        [Construct]
        public SuperpowerInitializer(DeckFactory deckFactory, EntityModel entityModel, SuperpowerPoolModifier superpowerPoolModifier)
        {
            this.EntityModel = entityModel;
            // Same construction as for the deck, but with the superpower pool modifier, so these
            // cards follow superpower pool insertion rules.
            CardPoolInitializer = new CardPoolInitializer(superpowerPoolModifier, deckFactory);
        }

        public virtual void InitializeSuperpowers(PlayerInitializationData playerData, Entity playerEntity)
        {
            Entity superpowerPool = PlayerUtils.GetSuperpowerPoolEntityFromPlayer(playerEntity, EntityModel);
            var superpowerPoolData = superpowerPool.GetComponent<OrderedCardPool>();

            // Uses the superpower card list and the superpower pool entity's OrderedCardPool in
            // place of the deck's.
            var data = new CardPoolInitializationData
            {
                CardGuids = playerData.SuperpowerCardList,
                CardPool = superpowerPoolData,
                PlayerData = playerData,
                PlayerEntity = playerEntity
            };
            CardPoolInitializer.InitializeCardPool(data);
        }
    }
}
