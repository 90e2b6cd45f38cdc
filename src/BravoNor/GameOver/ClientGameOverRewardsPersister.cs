/*
 * Applies end-of-game rewards to the local player's inventory by dispatching one signal per reward
 * kind. Persist is the single entry point and runs the steps in a fixed order: gems, sparks,
 * cards, event points, then currencies. Each step skips its dispatch when it has nothing to add. A
 * Rewards object with zero amounts and empty collections therefore produces only the debug log
 * line. Currencies are also checked against the currencies configuration, and only those the
 * configuration lets the client update are dispatched.
 */
using BravoNor.Engine;
using BravoNor.Inventory;

namespace BravoNor.GameOver
{
    public class ClientGameOverRewardsPersister : GameOverRewardsPersister
    {
        [Inject] public CurrenciesConfigurationDataService CurrenciesConfigurationDataService { private get; set; }
        [Inject] public AddUnverifiedGemsToLocalPlayerInventorySignal AddUnverifiedGemsToLocalPlayerInventorySignal { private get; set; }
        [Inject] public AddUnverifiedSparksToLocalPlayerInventorySignal AddUnverifiedSparkToLocalPlayerInventorySignal { private get; set; }
        [Inject] public AddCardsToLocalPlayerInventoryWithoutSettingDeltaSignal AddCardsToLocalPlayerInventoryWithoutSettingDeltaSignal { private get; set; }
        [Inject] public AddCurrencyToInventorySignal AddCurrencyToInventorySignal { private get; set; }
        [Inject] public AddEventPointsToLocalPlayerInventorySignal AddEventPointsToLocalPlayerInventorySignal { private get; set; }
        [Inject] public ChannelLogger ChannelLogger { private get; set; }

        public void Persist(GameOverCoordinationRequest request, Rewards rewards)
        {
            ChannelLogger.LogDebug("PERSISTENCE", 
                $"Persisting game over rewards: {rewards}");

            PersistGems(rewards);
            PersistSparks(rewards);
            PersistCards(rewards);
            PersistEventPoints(request, rewards);
            PersistCurrencies(rewards);
        }

        private void PersistGems(Rewards rewards)
        {
            // Only a positive amount is dispatched; zero or negative gem counts are ignored.
            if (rewards.Gems > 0)
            {
                AddUnverifiedGemsToLocalPlayerInventorySignal.Dispatch(rewards.Gems);
            }
        }

        private void PersistSparks(Rewards rewards)
        {
            // Same positive-only rule as gems.
            if (rewards.Sparks > 0)
            {
                AddUnverifiedSparkToLocalPlayerInventorySignal.Dispatch(rewards.Sparks);
            }
        }

        private void PersistCards(Rewards rewards)
        {
            // An empty list dispatches nothing. A non-empty list is collapsed into a card id to
            // count map, so each id is sent once with its quantity.
            if (rewards.CardIds.Count > 0)
            {
                var cardsAndQuantities = new System.Collections.Generic.Dictionary<int, int>();
                // Example: CardIds [5, 5, 9] becomes {5: 2, 9: 1}.
                for (var i = 0; i < rewards.CardIds.Count; i++)
                {
                    var cardId = rewards.CardIds[i];
                    if (cardsAndQuantities.ContainsKey(cardId))
                    {
                        cardsAndQuantities[cardId]++;
                    }
                    else
                    {
                        cardsAndQuantities[cardId] = 1;
                    }
                }
                AddCardsToLocalPlayerInventoryWithoutSettingDeltaSignal.Dispatch(cardsAndQuantities);
            }
        }

        private void PersistEventPoints(GameOverCoordinationRequest request, Rewards rewards)
        {
            if (rewards.TotalEventPoints > 0)
            {
                // The event id comes from the request rather than from Rewards, so the points go
                // to the request's ActiveEventId.
                AddEventPointsToLocalPlayerInventorySignal.Dispatch(
                    new AddEventPointsConfig
                    {
                        EventId = request.ActiveEventId,
                        PointsToAdd = rewards.TotalEventPoints
                    }
                );
            }
        }

        private void PersistCurrencies(Rewards rewards)
        {
            // A null dictionary is skipped; an empty one loops over nothing.
            if (rewards.Currencies != null)
            {
                PersistClientCurrencies(rewards.Currencies);
            }
        }

        private void PersistClientCurrencies(System.Collections.Generic.Dictionary<Currency, int> currencies)
        {
            // The configuration is fetched once and reused for every currency in the loop.
            CurrenciesConfig currenciesConfiguration = CurrenciesConfigurationDataService.GetCurrenciesConfiguration();
            foreach (var pair in currencies)
            {
                // Currencies the configuration does not allow the client to update are dropped
                // here without any dispatch.
                if (CurrencyUtilities.AllowsClientUpdates(pair.Key, currenciesConfiguration))
                {
                    AddCurrencyToInventorySignal.Dispatch(pair.Key, pair.Value);
                }
            }        
        }
    }
}
