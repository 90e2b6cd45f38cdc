/*
 * Applies a node's AddCardToTopOfDeckConfig events during setup, ignoring every other event type.
 * For each one it finds the first player of the configured faction. It then appends the configured
 * card ids to the CardPoolOverflow component on that player's deck, adding the component if it is
 * absent.
 */
using System;
using BravoNor.Core.Data;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using strange.extensions.injector;

namespace BravoNor.Core.Utilities
{
    public class AddCardToTopOfDeckInitializer
    {
        [Inject]
        public PlayerEntityFinder PlayerFinder { private get; set; }

        [Inject]
        public EntityModel Model { private get; set; }

        public virtual void InitializeEvents(NodeConfig node)
        {
            foreach (var gameEvent in node.GameEvents)
            {
                var eventConfig = gameEvent as AddCardToTopOfDeckConfig;
                if (eventConfig != null)
                {
                    AddToTopOfDeck(eventConfig);
                }
            }
        }

        private void AddToTopOfDeck(AddCardToTopOfDeckConfig config)
        {
            Type factionType = FactionUtils.GetFactionClassType(config.PlayerFaction);
            Entity player = PlayerFinder.FindFirstPlayerEntityOfFaction(factionType);
            // If no player of that faction exists, the event is skipped without error.
            if (player != null)
            {
                var deck = PlayerUtils.GetDeckEntityFromPlayer(player, Model);
                var overflow = (CardIdQueue) deck.GetOrAddComponent<CardPoolOverflow>();
                // Ids are appended in config order. Several events for one faction accumulate in
                // the same overflow queue rather than replacing it.
                overflow.CardIds.AddRange(config.CardIds);
            }
        }
    }
}
