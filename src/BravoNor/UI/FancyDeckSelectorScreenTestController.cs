/*
 * Test harness that fills a deck selector screen with made-up data from a list of HeroAssets.
 * Awake spawns the selector, sets the quick-jump bar to the Plants faction and makes hero icon
 * taps snap the scroll to that hero's latest header. The public methods add a hero header together
 * with a new widget group, then various deck widgets. Every widget goes into the last group added
 * and takes its name and sprite from the last header's hero. Recipe widgets get random progress
 * against a goal of 40, and that progress decides lock state, completion and bar colour.
 */
using System.Collections.Generic;
using UnityEngine;
using BravoNor.Game;
using BravoNor.Engine.Components;
using BravoNor.UI.FancyDeckSelector;

namespace BravoNor.UI
{
    public class FancyDeckSelectorScreenTestController : MonoBehaviour
    {
        [Header("Plumbing")]
        public FancyDeckSelectorScreenView DeckSelectorScreen;

        [Header("Test Data")]
        public List<HeroAsset> HeroAssets;

        /// <summary>
        /// Maps a hero name to the handle of that hero's most recent header. Adding the same hero
        /// again overwrites the earlier entry.
        /// </summary>
        private readonly Dictionary<string, FancyPanelItemHandle> HeroIdToLastAddedHeroHeader = new Dictionary<string, FancyPanelItemHandle>();
        
        private FancyDeckSelectorView DeckSelector;
        /// <summary>
        /// Defaults to the first asset so deck widgets can name and skin themselves before any
        /// header is added. HeroAssets must therefore be non-empty when Awake runs.
        /// </summary>
        private HeroAsset LastAddedHeroHeader;
        /// <summary>
        /// Stays unset until AddHeader or AddWidgetGroup runs, so add a group before adding any
        /// deck widget.
        /// </summary>
        private FancyPanelItemHandle LastAddedGroup;
        
        public void Awake()
        {
            DeckSelector = DeckSelectorScreen.InstantiateAndAttachSelector();
            LastAddedHeroHeader = HeroAssets[0];

            DeckSelectorScreen.HeroQuickJumpBar.ConfigureViewForFaction(Engine.FactionType.Plants);
            DeckSelectorScreen.HeroQuickJumpBar.OnHeroIconTapped.AddListener(HandleHeroIconTapped);
        }

        #region Event Handlers

        private void HandleHeroIconTapped(string heroId)
        {
            // A hero with no header yet passes a null handle to SnapFocusOnChild. The offset
            // evaluates to a fixed -50.
            FancyPanelItemHandle headerToScrollTo = HeroIdToLastAddedHeroHeader.ContainsKey(heroId) ? HeroIdToLastAddedHeroHeader[heroId] : null;
            DeckSelector.ScrollRect.SnapFocusOnChild(headerToScrollTo, -Mathf.Abs(50));
        }

        #endregion

        #region Public API

        public void AddHeader()
        {
            // Random.Range with int arguments excludes the upper bound, so this picks an index
            // from 0 to Count-1.
            AddHeader(Random.Range(0, HeroAssets.Count));
        }

        public void AddHeader(int headerIndex)
        {
            // Wraps the index into range. For example, index 7 with 5 assets uses asset 2, while
            // the event match count below still uses the unwrapped 7.
            int assetIndex = headerIndex % HeroAssets.Count;
            HeroAsset heroAsset = HeroAssets[assetIndex];
            LastAddedHeroHeader = heroAsset;

            FancyDeckSelectorHeaderData headerData = CreateHeaderDataForHeroIndex(heroAsset);
            FancyDeckSelectorAddedItem<FancyDeckSelectorHeaderItem> addedHeader = DeckSelector.AddHeader(headerData);

            HeroIdToLastAddedHeroHeader[heroAsset.name] = addedHeader.Handle;

            // Fake event data: index 0 gets 2 matches and multiplier 10, indices below 7 get 1
            // match and multiplier 5, and higher indices get 0 and 0.
            int eventMatches = headerIndex == 0 ? 2 : headerIndex < 7 ? 1 : 0;
            addedHeader.Item.Data.NumEventMatches = eventMatches;
            addedHeader.Item.Data.EventMultiplier = eventMatches == 2 ? 10 : eventMatches == 1 ? 5 : 0;

            // Every header is followed by its own widget group, so the deck widgets added next
            // land under this header.
            AddWidgetGroup();
        }
        
        private FancyDeckSelectorHeaderData CreateHeaderDataForHeroIndex(HeroAsset hero)
        {
			string heroId = hero.name;
            // Each hero needs at least two colours, and both become class icons on the header.
            CardColor color1 = hero.Colors[0];
            CardColor color2 = hero.Colors[1];

            // The hero sprite is found by matching each header asset's HeroId against the hero
            // asset's name.
            return new FancyDeckSelectorHeaderData
            {
                HeroName = heroId,
                FirstClassSprite = DeckSelectorScreen.SelectorAssets.HeaderColorIcons.GetForCardColor(color1),
                SecondClassSprite = DeckSelectorScreen.SelectorAssets.HeaderColorIcons.GetForCardColor(color2),
                HeroSprite = DeckSelectorScreen.SelectorAssets.Headers.Find(arg => arg.HeroId == heroId).HeroIcon,
            };
        }

        public void AddWidgetGroup()
        {
            FancyPanel innerContainer = FancyPanel.CreateSubPanelWithGameObject("DeckWidgetGroup");
            // Unlike FancyDeckSelectorView.AddDeckWidgetGroup, this sizes columns from the prefab
            // width with a fixed count of three. The group is also not recorded in that view's
            // list, so HideAllButtonPanels skips it.
            innerContainer.SetLayoutProvider(new FancyPanelColumnLayoutProvider
            {
                ColumnWidth = DeckSelector.DeckWidgetPrefab.GetComponent<RectTransform>().rect.width,
                NumColumns = 3
            });

            LastAddedGroup = DeckSelector.ScrollRect.AddPanel(innerContainer);
        }

        public void AddEasyRecipeDeck()
        {
            FancyDeckWidgetData widgetData = DeckSelectorScreen.DeckWidgetAssets.Styles.GetRecipeStyleForRarity(Engine.Components.RarityValue.R1);
            widgetData.DeckNameString = "Easy Recipe";
            widgetData.DeckSprite = GetDeckSpriteForHero(LastAddedHeroHeader.name);
            // Progress is drawn from 20 to 40 against an unlock threshold of 20, so this recipe is
            // never locked and is complete only when progress rolls 40.
            SetDeckRecipeData(ref widgetData, Random.Range(20,41), 20);
            DeckSelector.AddDeckWidgetItem(widgetData, LastAddedGroup);
        }

        public void AddSpicyRecipeDeck()
        {
            FancyDeckWidgetData widgetData = DeckSelectorScreen.DeckWidgetAssets.Styles.GetRecipeStyleForRarity(Engine.Components.RarityValue.R2);
            widgetData.DeckNameString = "Spicy Recipe";
            widgetData.DeckSprite = GetDeckSpriteForHero(LastAddedHeroHeader.name);
            // Progress is drawn from 20 to 34 against an unlock threshold of 25: locked below 25
            // and never complete, since the goal is 40.
            SetDeckRecipeData(ref widgetData,Random.Range(20, 35), 25);
            DeckSelector.AddDeckWidgetItem(widgetData, LastAddedGroup);
        }

        public void AddGourmetRecipeDeck()
        {
            FancyDeckWidgetData widgetData = DeckSelectorScreen.DeckWidgetAssets.Styles.GetRecipeStyleForRarity(Engine.Components.RarityValue.R3);
            widgetData.DeckNameString = "Gourmet Recipe";
            widgetData.DeckSprite = GetDeckSpriteForHero(LastAddedHeroHeader.name);
            // Progress is drawn from 15 to 34 against an unlock threshold of 30, so the recipe is
            // usually locked and never complete.
            SetDeckRecipeData(ref widgetData, Random.Range(15, 35), 30);
            DeckSelector.AddDeckWidgetItem(widgetData, LastAddedGroup);
        }

        private void SetDeckRecipeData(ref FancyDeckWidgetData recipeData, int recipeProgress, int recipeUnlock)
        {
            // The goal is fixed at 40, and lock and completion are derived from progress. For
            // example, progress 22 with unlock 25 gives locked and not complete.
            recipeData.RecipeGoal = 40;
            recipeData.RecipeProgress = recipeProgress;
            recipeData.RecipeUnlockThreshold = recipeUnlock;

            bool recipeIsLocked   = recipeData.RecipeProgress < recipeUnlock;
            bool recipeIsComplete = recipeData.RecipeProgress >= recipeData.RecipeGoal;
            recipeData.IsLocked   = recipeIsLocked;
            recipeData.IsComplete = recipeIsComplete;

            // Completion is checked first, so a complete recipe gets the complete colour even if
            // it is also below its unlock threshold. That can happen only when the threshold is
            // above 40.
            if (recipeIsComplete)
            {
                recipeData.RecipeProgressForegroundBarColor = DeckSelectorScreen.DeckWidgetAssets.Styles.RecipeProgressBarCompleteColor;
            }
            else if (recipeIsLocked)
            {
                recipeData.RecipeProgressForegroundBarColor = DeckSelectorScreen.DeckWidgetAssets.Styles.RecipeProgressBarLockedColor;
            }
            else
            {
                recipeData.RecipeProgressForegroundBarColor = DeckSelectorScreen.DeckWidgetAssets.Styles.RecipeProgressBarUnlockedColor;
            }

            recipeData.RecipeProgressBackgroundBarColor = DeckSelectorScreen.DeckWidgetAssets.Styles.RecipeProgressBarUnlockThresholdColor;
            // Locked widgets are drawn desaturated, and the lock counter shows the unlock
            // threshold as text.
            recipeData.IsDesaturated = recipeData.IsLocked;
            recipeData.LockCounter = recipeUnlock.ToString();
        }

        public void AddCustomDeck()
        {
            FancyDeckWidgetData widgetData = DeckSelectorScreen.DeckWidgetAssets.Styles.CustomDeckStyle;
            // The suffix runs from 1 to 4, because the upper bound is excluded.
            widgetData.DeckNameString = $"{LastAddedHeroHeader.name} #{Random.Range(1, 5)}";
            widgetData.DeckSprite = GetDeckSpriteForHero(LastAddedHeroHeader.name);
            DeckSelector.AddDeckWidgetItem(widgetData, LastAddedGroup);
        }

        public void AddInvalidDeck()
        {
            FancyDeckWidgetData widgetData = DeckSelectorScreen.DeckWidgetAssets.Styles.InvalidCustomDeckStyle;
            widgetData.DeckNameString = $"{LastAddedHeroHeader.name} #{Random.Range(1, 5)}";
            // Shows a random card count from 1 to 39 out of 40.
            widgetData.InvalidDeckTextString = $"{Random.Range(1, 40)} / {40}";
            widgetData.DeckSprite = GetDeckSpriteForHero(LastAddedHeroHeader.name);
            DeckSelector.AddDeckWidgetItem(widgetData, LastAddedGroup);
        }

        public void AddCreateDeckButton()
        {
            // The create-new-deck button uses its style as it is, with no hero name or sprite set.
            FancyDeckWidgetData widgetData = DeckSelectorScreen.DeckWidgetAssets.Styles.CreateNewDeckButtonStyle;
            DeckSelector.AddDeckWidgetItem(widgetData, LastAddedGroup);
        }

        private Sprite GetDeckSpriteForHero(string heroId)
        {
            // Uses the same lookup as FancyDeckWidgetAssets.GetDefaultDeckSpriteForHero: the entry
            // whose HeroId equals the hero asset's name.
            return DeckSelectorScreen.DeckWidgetAssets.DefaultDeckSprites.Find(arg => arg.HeroId == heroId).DefaultDeckSprite;
        }
        #endregion
    }
}
