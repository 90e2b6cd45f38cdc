/*
 * Builds a row of superpower cards. For each slot, up to the smaller of the CardPositions and
 * CardIds counts, it clones a hidden template info view and instantiates a card frame into that
 * view's holder. It then wires a tap to a bounce plus an index signal and configures the frame
 * from the card data and the matching sprite. Localised names and descriptions are filled in by a
 * separate pass, InitializeLocStrings, which reads InfoViews by index and so must follow
 * InitializeView. Close taps are forwarded through CloseButtonTapped.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BravoNor.CardInspection;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Game;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.UI {
    /// <summary>
    /// Sizes applied to each instantiated card view and to its frame image.
    /// </summary>
    [Serializable]
    public class SuperpowerStackViewConfig {
        public Vector2 CardSizeDelta;
        public Vector2 CardFrameImageDelta;
    }
    
    /// <summary>
    /// Shows one superpower card per position, capped by both CardPositions and CardIds.
    /// </summary>
    public class SuperpowerStackView : View {
        public SuperpowerStackViewData ViewData;
        public SuperpowerStackViewConfig ViewConfig;

        /// <summary>
        /// Carries the zero-based slot index of the tapped card.
        /// </summary>
        public Signal<int> CardTappedAtIndexSignal = new Signal<int>();
        public Signal CloseButtonTapped = new Signal();

        public List<RectTransform> CardPositions = new List<RectTransform>();
        public SuperpowerInfoView TemplateView;
        public CollectionCardFrameView CardViewPrefab;

        /// <summary>
        /// May be null, in which case CreateInfoView skips the keyword link setup.
        /// </summary>
        KeywordAbilityInfoProvider KeywordAbilityInfoProvider;
        GameObjectInstantiator GameObjectInstantiator;
        
        /// <summary>
        /// Filled in creation order with one view per shown card, so InfoViews[i] belongs to
        /// CardIds[i].
        /// </summary>
        readonly List<SuperpowerInfoView> InfoViews = new List<SuperpowerInfoView>();

        public void InitializeView(
            SuperpowerStackViewData data,
            KeywordAbilityInfoProvider keywordAbilityInfoProvider,
            GameObjectInstantiator objectInstantiator,
            CardDataProvider cardDataProvider) {
            KeywordAbilityInfoProvider = keywordAbilityInfoProvider;
            GameObjectInstantiator = objectInstantiator;
            
            ViewData = data;
            // The template is only cloned, never shown itself.
            TemplateView.gameObject.SetActive(false);
            
            // Sprites is indexed alongside CardIds, so it needs at least as many entries as the
            // cards shown.
            for (int i = 0; i < CardPositions.Count && i < ViewData.CardIds.Count; i++) {
                // With 3 CardPositions and 5 CardIds, three views are built for ids 0 to 2 and the
                // other ids are not shown.
                SuperpowerInfoView infoView = CreateInfoView(i);
                SetupTapListener(infoView, i);
                CardData cardData = cardDataProvider.GetCardData(ViewData.CardIds[i]);
                ConfigureCardFrameView(ViewData.Sprites[i], infoView, cardData);
            }
        }

        private void SetupTapListener(SuperpowerInfoView view, int localIndex) {
            // localIndex is a parameter of this method, so each closure keeps its own slot index.
            view.CardView.OnCardTapped.AddListener(() => {
                view.CardView.AnimLittleBounce();
                // Sends the slot index, which the mediator uses as the first card opened in the
                // inspection overlay.
                CardTappedAtIndexSignal.Dispatch(localIndex);
            });
        }

        [NotNull]
        SuperpowerInfoView CreateInfoView(int i) {
            var infoView = InstantiateTemplateView();
            
            RectTransform positionTransform = CardPositions[i];
            // Passing false keeps the clone's local layout under the slot instead of preserving
            // its world position.
            infoView.transform.SetParent(positionTransform, false);
            // The template is deactivated before any clone is made, so the clone is switched on
            // here.
            infoView.gameObject.SetActive(true);

            // Keyword links are only set up with a provider; the test harness passes null.
            if (KeywordAbilityInfoProvider != null) {
                // Init runs before Configure, which then receives the faction and provider.
                infoView.TaggedTextWithTappableLinkView.Init();
                infoView.TaggedTextWithTappableLinkView.Configure(ViewData.Faction, KeywordAbilityInfoProvider);    
            }
            
            InfoViews.Add(infoView);

            return infoView;
        }
        
        [NotNull]
        SuperpowerInfoView InstantiateTemplateView() {
            // A card frame is instantiated separately from the template and placed in its
            // CardHolder.
            var superpowerInfoObject = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(TemplateView.gameObject, null);
            var view = superpowerInfoObject.GetComponent<SuperpowerInfoView>();
            
            // The card frame is made with no parent and is then reparented into the info view's
            // CardHolder.
            var fightCardVariableViewObject = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(CardViewPrefab.gameObject, null);
            var cardView = fightCardVariableViewObject.GetComponent<CollectionCardFrameView>();
            cardView.transform.SetParent(view.CardHolder, false);
            cardView.GetComponent<RectTransform>().sizeDelta = ViewConfig.CardSizeDelta;
            // Stored on the info view so the tap listener and ConfigureCardFrameView can reach the
            // card.
            view.CardView = cardView;
            
            return view;
        }

        /// <summary>
        /// Call after InitializeView: InfoViews holds only the views it created, in index order.
        /// </summary>
        public void InitializeLocStrings(
            LocalizationMapper localizationMapper,
            CardDataProvider cardDataProvider
            ) {
            // Uses the same bound as InitializeView, so every index here exists in InfoViews.
            for (int i = 0; i < CardPositions.Count && i < ViewData.CardIds.Count; i++) {
                var infoView = InfoViews[i];
                CardData cardData = cardDataProvider.GetCardData(ViewData.CardIds[i]);
                SetTextStrings(localizationMapper, cardData, infoView);
            }
        }

        void SetTextStrings(
            LocalizationMapper localizationMapper,
            CardData cardData,
            SuperpowerInfoView view) {
            // Both texts are keyed by the card's PrefabName: the name is translated here, while
            // the description is passed as a key for the view to resolve.
            var prefabName = cardData.PrefabName;
            view.CardNameLabel.text = localizationMapper.TranslateString(CardTextConstants.GetName(prefabName));
            view.TaggedTextWithTappableLinkView.TaggedTextView.SetTextFromLocalizationKey(
                CardTextConstants.GetShortDescription(prefabName));
        }
        
        void ConfigureCardFrameView(Sprite sprite, SuperpowerInfoView view, CardData cardData) {
            var cardConfiguration = new CollectionCardFrameViewConfiguration {
                Faction = ViewData.Faction, 
                Rarity = (RarityValue)cardData.Rarity,
                Color = cardData.Color,
                IsFighter = false,
                IsPower = true,
                CardFace = sprite,
            };
            // The frame size is set before the configuration is applied to the card view.
            view.CardView.FrameImage.rectTransform.sizeDelta = ViewConfig.CardFrameImageDelta;
            // The card is marked as a power rather than a fighter, with the sprite as its face.
            cardConfiguration.Apply(view.CardView);
        }

        public void SignalCloseButtonTapped() {
            // Dispatches with no arguments.
            CloseButtonTapped.Dispatch();
        }
    }
}
