/*
 * Loads and caches card-face sprite holders, one per colour, so the deck editor can fetch each
 * card's face sprite by card id. Callers first load the holders needed for a set of cards, either
 * blocking or asynchronously with a completion callback, and then call GetSprite. All multicolour
 * colours share one cache slot. Async loads keep a request list and a countdown of pending
 * requests that the load callbacks decrement. The completion callback runs when the countdown
 * reaches zero, and CancelOutstandingLoads discards that state.
 */
using System;
using System.Collections.Generic;
using BravoNor.CardFaceSprites;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Game;
using UnityEngine;

namespace BravoNor.DeckEditor
{
    public class DeckEditorCardSpriteCache
    {
        private readonly ResourceLoader ResourceLoader;
        private readonly CardDataProvider CardDataProvider;
        /// <summary>
        /// Keyed by canonical colour, so every multicolour card reads the same holder.
        /// </summary>
        private readonly Dictionary<CardColor, CardFaceSpriteHolder> LoadedCardFaceSpriteHolders
            = new Dictionary<CardColor, CardFaceSpriteHolder>();

        /// <summary>
        /// Pending async request count. DecrementLoadCountAndCheckForCompletion runs
        /// OnLoadRequestsCompleted when it reaches zero.
        /// </summary>
        private int OutstandingLoadRequestCount;
        private List<ResourceLoadRequest> OutstandingLoadRequests;
        private Action OnLoadRequestsCompleted;

        public DeckEditorCardSpriteCache(ResourceLoader resourceLoader, CardDataProvider cardDataProvider)
        {
            ResourceLoader = resourceLoader;
            CardDataProvider = cardDataProvider;
        }

        private const CardColor CANONICAL_MULTICOLOR_COLOR = CardColor.GOLD_AND_RAINBOW;
        /// <summary>
        /// Maps any multicolour value to GOLD_AND_RAINBOW and leaves single colours unchanged.
        /// </summary>
        private CardColor GetCanonicalColor(CardColor color)
        {
            return CardColorUtils.IsMulticolor(color) ? CANONICAL_MULTICOLOR_COLOR : color;
        }

        private CardFaceSpriteHolder GetLoadedCardFaceSpriteHolder(CardColor color)
        {
            CardColor canonicalColor = GetCanonicalColor(color);

            return LoadedCardFaceSpriteHolders.ContainsKey(canonicalColor)
                ? LoadedCardFaceSpriteHolders[canonicalColor]
                : null;
        }

        public void LoadSpritesAsync(ICollection<int> cardsToLoad, Action onLoaded)
        {
            var paths = GetRequiredLoadsForCards(cardsToLoad);
            DoLoadsAsync(paths, onLoaded);
        }

        public void LoadSpritesBlocking(ICollection<int> cardsToLoad)
        {
            var paths = GetRequiredLoadsForCards(cardsToLoad);
            DoLoadsBlocking(paths);
        }

        /// <summary>
        /// Cancels each pending request and resets the countdown. The stored completion callback is
        /// not invoked here.
        /// </summary>
        public void CancelOutstandingLoads()
        {
            if (OutstandingLoadRequests != null)
            {
                for (int i = 0; i < OutstandingLoadRequests.Count; i++)
                {
                    var request = OutstandingLoadRequests[i];
                    request.Cancel();
                }
                
                OutstandingLoadRequests = null;
                OutstandingLoadRequestCount = 0;
            }
        }

        public void ClearCache()
        {
            LoadedCardFaceSpriteHolders.Clear();
        }

        public Sprite GetSprite(int cardId)
        {
            var cardData = CardDataProvider.GetCardData(cardId);
            var spriteHolder = GetLoadedCardFaceSpriteHolder(cardData.Color);

            // The holder for the card's colour must already be loaded through LoadSpritesAsync or
            // LoadSpritesBlocking; otherwise spriteHolder is null here.
            return spriteHolder.GetSprite(cardId);
        }

        /// <summary>
        /// Returns one asset path per canonical colour that has no cached holder, so cards sharing
        /// a colour trigger only one load. An empty result means every needed holder is already
        /// cached.
        /// </summary>
        private Dictionary<CardColor, string> GetRequiredLoadsForCards(IEnumerable<int> cardsToLoad)
        {
            var requiredResources = new Dictionary<CardColor, string>();

            foreach (var card in cardsToLoad)
            {
                var color = CardDataProvider.GetCardData(card).Color;
                var canonicalColor = GetCanonicalColor(color);

                var spriteHolder = GetLoadedCardFaceSpriteHolder(color);

                // Canonicalize rainbow and gold and have them check against Gold and Rainbow
                // as multicolor is not used to load cards right meow
                if (spriteHolder == null && !requiredResources.ContainsKey(canonicalColor))
                {
                    // The path comes from the colour of the first card seen for this canonical
                    // key, while the result is stored under the canonical key.
                    var path = CardViewConstants.GetCardSpriteHolderAssetPathForColor(color);
                    requiredResources[canonicalColor] = path;
                }
            }

            return requiredResources;
        }

        private void OnCardFaceSpriteHolderLoaded(CardColor cardColor, CardFaceSpriteHolder cardFaceSpriteHolder)
        {
            LoadedCardFaceSpriteHolders[cardColor] = cardFaceSpriteHolder;
            DecrementLoadCountAndCheckForCompletion();
        }

        private void DoLoadsAsync(Dictionary<CardColor, string> requiredPaths, Action onLoaded)
        {
            // With nothing to load, the callback runs synchronously before this method returns and
            // no load state changes.
            if (requiredPaths.Count == 0)
            {
                onLoaded();
                return;
            }

            OnLoadRequestsCompleted = onLoaded;
            OutstandingLoadRequests = new List<ResourceLoadRequest>(requiredPaths.Count);
            // The countdown starts at the number of paths, one request per canonical colour.
            OutstandingLoadRequestCount = requiredPaths.Count;

            foreach (var loadPath in requiredPaths)
            {
                OutstandingLoadRequests.Add(
                    ResourceLoader.LoadResourceAsync<CardFaceSpriteHolder>(loadPath.Value,
                        arg => OnCardFaceSpriteHolderLoaded(loadPath.Key, arg)));
            }
        }
        
        private void DoLoadsBlocking(Dictionary<CardColor, string> requiredPaths)
        {
            foreach (var loadPath in requiredPaths)
            {
                var cardFaceSpriteHolder = ResourceLoader.LoadResource<CardFaceSpriteHolder>(loadPath.Value);

                // Blocking loads fill the cache directly and do not touch the async countdown.
                LoadedCardFaceSpriteHolders[loadPath.Key] = cardFaceSpriteHolder;
            }
        }

        private void DecrementLoadCountAndCheckForCompletion()
        {
            OutstandingLoadRequestCount--;
            if (OutstandingLoadRequestCount == 0)
            {
                OutstandingLoadRequests = null;
                // The field is cleared before the call, so a callback that starts another async
                // load keeps the new callback it sets.
                var onLoadRequestsCompleted = OnLoadRequestsCompleted;
                OnLoadRequestsCompleted = null;
                onLoadRequestsCompleted();
            }
        }
    }
}
