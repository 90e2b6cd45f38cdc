/*
 * Builds the display data for each widget in the deck selector: custom player decks, deck recipes
 * and the "create new deck" button. Each method starts from a preset style in
 * FancyDeckWidgetAssets and overwrites its text, sprite, progress and badge fields. Validity and
 * card counts come from SelectedDeckProvider, recipe ownership from DeckRecipeOwnershipCalculator,
 * and new-card badges from the two NewCard providers. Strings are translated through
 * LocalizationMapper before they are stored.
 */
using System.Collections.Generic;
using BravoNor.Decks;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.UI;
using BravoNor.Utilities;
using UnityEngine;
using strange.extensions.injector;

namespace BravoNor.DeckSelector
{
    public class FancyDeckWidgetDataFactory
    {
        [Inject]
        public SelectedDeckProvider SelectedDeckProvider { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public NewCardDataForDeckProvider NewCardDataForDeckProvider { private get; set; }

        [Inject]
        public NewCardDataForRecipeProvider NewCardDataForRecipeProvider { private get; set; }

        /// <summary>
        /// A valid deck gets the normal custom style and empty info text. An invalid deck gets the
        /// invalid style and a translated reason. For example, 45 valid cards gives the "too many"
        /// key, while 12 or exactly 40 gives the "too few" key.
        /// </summary>
        public virtual FancyDeckWidgetData CreateDataForCustomDeck(PlayerDeck playerDeck, FancyDeckWidgetAssets widgetAssets)
        {
            var isValidDeck = SelectedDeckProvider.IsValidDeck(playerDeck);
            string invalidDeckInfo = string.Empty;
            if (!isValidDeck)
            {
                var cardCount = SelectedDeckProvider.GetValidCardCount(playerDeck);
                if (cardCount > 40)
                {
                    invalidDeckInfo = LocalizationMapper.TranslateString(widgetAssets.TooManyCardsLocKey);
                }
                else
                {
                    invalidDeckInfo = LocalizationMapper.TranslateString(widgetAssets.TooFewCardsLocKey);
                }
            }

            var style = isValidDeck ? widgetAssets.Styles.CustomDeckStyle : widgetAssets.Styles.InvalidCustomDeckStyle;
            style.DeckNameString = playerDeck.Name;
            style.InvalidDeckTextString = invalidDeckInfo;
            style.DeckSprite = widgetAssets.GetDefaultDeckSpriteForHero(playerDeck.HeroId);
            
            // When the deck has new cards, the badge shows their count and the highest rarity
            // among them, for example 3 new cards with one legendary shows 3 at legendary rarity.
            // When there are none, the badge is turned off.
            var deckNewCardData = NewCardDataForDeckProvider.GetNewCardDataForDeck(playerDeck.Id);
            var deckNewCardCount = deckNewCardData.GetNewCardCount();
            if (deckNewCardCount > 0)
            {
                RarityValue mostRareCardRarity = deckNewCardData.GetHighestRarityValue();
                style.ShowNewBadging = true;
                style.NewBadgingCounter = deckNewCardCount;
                style.NewBadgingCounterRarity = mostRareCardRarity;
            }
            else
            {
                style.ShowNewBadging = false;
            }

            return style;
        }

        /// <summary>
        /// Uses the local player's inventory cards and heroes. The other overload lets a caller
        /// pass its own dictionaries.
        /// </summary>
        public virtual FancyDeckWidgetData CreateDataForRecipeDeck(DeckRecipeDefinition recipeDefinition, FancyDeckWidgetAssets widgetAssets)
        {
            var inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            return CreateDataForRecipeDeck(recipeDefinition, widgetAssets, inventory.Cards, inventory.Heroes);
        }

        /// <summary>
        /// Ownership and unlock state are computed from the given card and hero dictionaries. Lock
        /// state drives four fields together: IsLocked, IsDesaturated, the top button's Enabled,
        /// and the lock counter, which shows the unlock threshold.
        /// </summary>
        public virtual FancyDeckWidgetData CreateDataForRecipeDeck(DeckRecipeDefinition recipeDefinition, FancyDeckWidgetAssets widgetAssets, Dictionary<int, int> cards, Dictionary<string, int> heroes)
        {
            var ownershipData = DeckRecipes.DeckRecipeOwnershipCalculator.CalculateRecipeOwnership(cards, recipeDefinition);
            var isRecipeUnlocked = DeckRecipes.DeckRecipeOwnershipCalculator.IsRecipeUnlocked(cards, heroes, recipeDefinition);
            // The recipe counts as complete once no recipe cards are left unowned, for example 0
            // unowned out of 40.
            var isCompleted = ownershipData.TotalUnownedCardCount <= 0;
            
            var style = widgetAssets.Styles.GetRecipeStyleForRarity(recipeDefinition.Rarity);
            style.DeckNameString = LocalizationMapper.TranslateString(recipeDefinition.TitleLocKey);
            style.DeckSprite = widgetAssets.GetDeckRecipeSprite(recipeDefinition.name);
            style.RecipeProgress = ownershipData.TotalOwnedCardCount;
            style.RecipeUnlockThreshold = recipeDefinition.UnlockThreshold;
            // The goal is fixed at 40, the same card count the custom-deck check above treats as
            // the upper limit.
            style.RecipeGoal = 40;
            style.RecipeProgressForegroundBarColor = GetRecipeUnlockColor(widgetAssets.Styles, isCompleted, isRecipeUnlocked);
            // The background bar always uses the threshold color, because the view fills that bar
            // up to the unlock threshold behind the owned-card progress.
            style.RecipeProgressBackgroundBarColor = widgetAssets.Styles.RecipeProgressBarUnlockThresholdColor;
            style.IsLocked = !isRecipeUnlocked;
            style.IsComplete = isCompleted;
            style.IsDesaturated = !isRecipeUnlocked;
            style.LockCounter = recipeDefinition.UnlockThreshold.ToString();
            style.TopButtonConfig.Enabled = isRecipeUnlocked;

            var recipeNewCardData = NewCardDataForRecipeProvider.GetNewCardDataForRecipe(recipeDefinition.name);
            var recipeNewCardCount = recipeNewCardData.GetNewCardCount();
            if (recipeNewCardCount > 0)
            {
                RarityValue mostRareCardRarity = recipeNewCardData.GetHighestRarityValue();
                style.ShowNewBadging = true;
                style.NewBadgingCounter = recipeNewCardCount;
                style.NewBadgingCounterRarity = mostRareCardRarity;
            }
            else
            {
                style.ShowNewBadging = false;
            }
            return style;
        }

        /// <summary>
        /// Complete takes priority over unlocked, which takes priority over locked. A complete
        /// recipe gets the complete color even when the unlock check returned false.
        /// </summary>
        private Color GetRecipeUnlockColor(FancyDeckWidgetStyles style, bool isComplete, bool isUnlocked)
        {
            if (isComplete)
            {
                return style.RecipeProgressBarCompleteColor;
            }

            if (isUnlocked)
            {
                return style.RecipeProgressBarUnlockedColor;
            }

            return style.RecipeProgressBarLockedColor;
        }

        /// <summary>
        /// The preset's DeckNameString holds a localization key and is replaced by its translation.
        /// </summary>
        public virtual FancyDeckWidgetData CreateDataForCreateNewDeckButton(FancyDeckWidgetAssets widgetAssets)
        {
            var style = widgetAssets.Styles.CreateNewDeckButtonStyle;
            style.DeckNameString = LocalizationMapper.TranslateString(style.DeckNameString);
            return style;
        }
    }
}
