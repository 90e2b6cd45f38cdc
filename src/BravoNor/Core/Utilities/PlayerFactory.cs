/*
 * Turns PlayerParameters into a player entity. It gets a PlayerBuilder from the injector, calls
 * the builder's setters in a fixed order, then returns the builder's entity.
 */
namespace BravoNor.Core.Utilities
{
    using Engine;

    public class PlayerFactory
    {
        [Inject]
        public strange.extensions.injector.api.IInjector Injector { private get; set; }
        
        public virtual Entity CreatePlayer(Engine.Utilities.PlayerParameters parameters)
        {
            // The builder comes from the injector so that its injected Model is filled in.
            var playerBuilder = this.Injector.binder.GetInstance<PlayerBuilder>();

            // SetHealth only sets the base value of the Health component, which is added when the
            // builder first creates the entity.
            playerBuilder.SetHealth(parameters.InitialHealth);
            playerBuilder.SetFaction(parameters.Faction);
            playerBuilder.SetDeck(parameters.MinimumDeckSize, parameters.ShuffleDeckAtStartOfGame);
            playerBuilder.SetSuperpowerPool(parameters.ShuffleSuperpowerPoolAtStartOfGame);
            // The hand is set after the deck and the superpower pool, so its link calls find both
            // and attach them to the hand.
            playerBuilder.SetHand(parameters.InitialCardsToDrawFromDeck,
                parameters.InitialCardsToDrawFromSuperpowerPool, parameters.NumCardsToDrawPerTurn, parameters.MaxHandSize);
            playerBuilder.SetDiscardPile();
            playerBuilder.SetSunCounter(parameters.InitialSunCount);
            playerBuilder.SetSuperBlock(parameters.SuperBlockTable, 
                parameters.SuperBlockHealthThreshold, parameters.BlockMeterMax);
            playerBuilder.SetMulligan(parameters.MulliganAtStartOfGame);
            playerBuilder.SetDiesWhenDrawingOnEmpty(parameters.DiesWhenDrawingOnEmpty);
            playerBuilder.SetHasTimedTurns(parameters.HasTimedTurns);

            // Returns the same entity that the setters above changed.
            return playerBuilder.GetPlayer();
        }
    }
}
