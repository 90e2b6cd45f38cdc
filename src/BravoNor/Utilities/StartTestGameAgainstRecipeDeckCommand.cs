/*
 * Sets up and launches a test game against a deck recipe. It looks up the recipe by the injected
 * id and returns quietly if none is found. Otherwise the player takes the opposite faction, and
 * the player's most recent valid deck for that faction is selected. The fixed opponent deck is
 * then overwritten with the recipe's main-deck cards, and the fixed node is configured with both
 * heroes and factions. Finally it dispatches the screen signal with a progression node carrying
 * that node id.
 */
using BravoNor.Decks;
using BravoNor.DeckEditor.Selector;
using BravoNor.DeckRecipes;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.ProgressionScreen;
using BravoNor.Utilities;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using strange.extensions.command.impl;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class StartTestGameAgainstRecipeDeckCommand : Command
    {
        /// <summary>
        /// The node and deck with these ids are edited in place, so each run overwrites the
        /// previous recipe's setup.
        /// </summary>
        private const string RECIPE_NODE_ID = "Test_Against_Recipe";
        private const string OPPONENT_RECIPE_DECK_ID = "Test_Against_Recipe_Deck";

        [Inject]
        public string RecipeId { private get; set; }

        [Inject]
        public DeckRecipeProvider DeckRecipeProvider { private get; set; }

        [Inject]
        public NodeDataService NodeDataService { private get; set; }

        [Inject]
        public DeckDataService DeckDataService { private get; set; }

        [Inject]
        public SelectedDeckProvider SelectedDeckProvider { private get; set; }

        [Inject]
        public DeckSelectedSignal DeckSelectedSignal { private get; set; }

        [Inject]
        public ShowWhatsAfterProgressionScreenSignal ShowWhatsAfterProgressionScreenSignal { private get; set; }

        public override void Execute()
        {
            DeckRecipeDefinition opponentRecipe = DeckRecipeProvider.TryFindDeckRecipe(RecipeId);
            if (opponentRecipe == null)
            {
                return;
            }

            // An opponent of Plants gives a Zombies player, and any other opponent faction gives
            // Plants.
            FactionType playerFaction = opponentRecipe.Hero.Faction == FactionType.Plants ? FactionType.Zombies : FactionType.Plants;
            // The deck is chosen before the node is configured because the node takes its player
            // hero id from this deck.
            PlayerDeck playerDeck = ChoosePlayerDeck(playerFaction);
            SpecifyPlayerDeckInDeckData(playerDeck);
            SpecifyOpponentDeckInDeckData(opponentRecipe);
            ConfigureRecipeNode(playerDeck, opponentRecipe);

            // The node passed to the signal carries RECIPE_NODE_ID, the id of the node configured
            // above.
            ShowWhatsAfterProgressionScreenSignal.Dispatch(
                new BravoNor.Progression.ProgressionNode("NonProgressionProgression", -2, RECIPE_NODE_ID, 0, false));
        }

        private PlayerDeck ChoosePlayerDeck(FactionType forFaction)
        {
            return this.SelectedDeckProvider.GetMostRecentValidDeck(forFaction);
        }

        private void SpecifyPlayerDeckInDeckData(PlayerDeck myDeck)
        {
            // The player's deck is selected by dispatching its id rather than by being written
            // into the node.
            this.DeckSelectedSignal.Dispatch(myDeck.Id);
        }

        private void SpecifyOpponentDeckInDeckData(DeckRecipeDefinition opponentRecipe)
        {
            // Only the main-deck card ids are copied, and the existing list is cleared first so no
            // cards from an earlier run remain.
            DeckData opponentDeckData = DeckRecipes.DeckRecipeDeckCreator.CreateDeckDataFromFullRecipe(opponentRecipe);
            DeckData opponentDeck = DeckDataService.GetDeck(OPPONENT_RECIPE_DECK_ID);
            opponentDeck.MainDeckCardIds.Clear();
            opponentDeck.MainDeckCardIds.AddRange(opponentDeckData.MainDeckCardIds);
        }

        private void ConfigureRecipeNode(PlayerDeck playerDeck, DeckRecipeDefinition opponentRecipe)
        {
            NodeConfig node = NodeDataService.GetNode(RECIPE_NODE_ID);
            node.OpponentConfig.DeckId = OPPONENT_RECIPE_DECK_ID;
            node.OpponentConfig.HeroId = opponentRecipe.Hero.name;
            node.OpponentConfig.Parameters.Faction = opponentRecipe.Hero.Faction;
            // Same opposite-faction rule as in Execute, computed again from the recipe's hero.
            node.PlayerConfig.Parameters.Faction = opponentRecipe.Hero.Faction == FactionType.Plants ? FactionType.Zombies : FactionType.Plants;
            node.PlayerConfig.HeroId = playerDeck.HeroId;
        }
    }
}
