/*
 * Serializable view data for one deck widget. It holds the sprites and border color, recipe
 * progress with threshold, goal and bar colors, lock state and counter, and completion, selection,
 * desaturation and hidden flags. It also holds the display strings, new badging, and the button
 * panel with top and bottom button configs.
 */
using BravoNor.Engine.Components;
using UnityEngine;
using System;

namespace BravoNor.UI
{
    [Serializable]
    public struct FancyDeckWidgetData
    {
        public Sprite DeckSprite;
        public Sprite BorderSprite;
        public Sprite BackgroundSprite;

        public Color BorderColor;

        public bool IsRecipe;
        public int RecipeProgress;
        public int RecipeUnlockThreshold; // delayed reward payout threshold (recipe unlock requirement)
        public int RecipeGoal;
        public Color RecipeProgressForegroundBarColor;
        public Color RecipeProgressBackgroundBarColor;

        public bool IsLocked;
        /// <summary>
        /// Typed as a String, unlike the int recipe progress fields above.
        /// </summary>
        public String LockCounter;

        public bool IsComplete;

        public bool IsSelected;
        public bool IsDesaturated;

        public bool IsHidden;

        // Deck string (desired name of the deck)
        public String DeckNameString;

        // Invalid deck string
        public String InvalidDeckTextString;

        // New Badging
        public bool ShowNewBadging;
        /// <summary>
        /// Paired with NewBadgingCounterRarity, which gives the rarity for this count.
        /// </summary>
        public int NewBadgingCounter;
        public RarityValue NewBadgingCounterRarity;
        public bool IsButtonPanelVisible;
        public FancyDeckWidgetButtonConfig TopButtonConfig;
        public FancyDeckWidgetButtonConfig BottomButtonConfig;
        public bool IsDeleteButtonVisible;
    }
}
