/*
 * Drives a standalone pack-opening presentation from inspector data. StartAnim loads card data
 * from a JSON asset, groups allowed card ids by rarity, registers pack art and card-face sprites
 * with a hard-coded resource loader, and turns the fake pack descriptions into a randomized
 * PackOpeningScreenConfig. That config feeds both the fat-stacks presentation controller and the
 * summary screen controller, which share the loader. After the summary resources load, the
 * fat-stacks animation starts; when it ends, the summary screen slides up into place and its
 * reveal presentation runs.
 */
using System;
using System.Collections.Generic;
using BravoNor.CardFaceSprites;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Utilities;
using BravoNor.DeckEditor;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.PVP;
using BravoNor.UI;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.PackOpening
{
    // ZERO calls out to this should ship. This is just for testing.
    public class FancyPackOpeningTestController : MonoBehaviour
    {
        public PackOpeningFatStacksScreenView FatStacksScreen;

        /// <summary>
        /// Applied to Application.targetFrameRate when StartAnim runs.
        /// </summary>
        public int MaxFrameRate = 60;

        [Header("Pack Opening Summary Rigging")]
        public List<CardFaceSpriteHolder> CardFaceSprites = new List<CardFaceSpriteHolder>();

        /// <summary>
        /// Passed to the summary controller's Setup as its grouping option.
        /// </summary>
        public bool GroupByPacks;
        public List<FancyPackOpeningPack> FakePacks;
        public TextAsset CardsJson;
        public ResourceListAsset HeroList;

        private PackOpeningFatStacksPresentationController PresentationController;

        /// <summary>
        /// Index i holds the allowed card ids whose rarity GetRarityIndex maps to i; the lists are
        /// built on each StartAnim.
        /// </summary>
        private List<List<int>> CardIdsByRarity;
        private PackOpeningScreenConfig PackOpeningScreenConfig;

        private ResourceLoader HardCodedResourceLoader;
        private PackOpeningSummaryScreenView PackOpeningScreen;
        private PackOpeningSummaryScreenController PackOpeningScreenController;

        private CardDataProvider CardData;

        /// <summary>
        /// Steps run in dependency order: card data before the rarity lists, the loader before both
        /// controllers, and the screen config before PreparePresentation and the summary setup that
        /// consume it.
        /// </summary>
        public void StartAnim()
        {
            UnityEngine.Application.targetFrameRate = MaxFrameRate;
            CardData = TestCardDataLoader.GimmeCardData(CardsJson.text);
            
            CardIdsByRarity = FancyPackOpeningTestUtils.BuildCardIdsByRarity(CardData);
            HardCodedResourceLoader = BuildHardCodedResourceLoader();
            
            PresentationController = new PackOpeningFatStacksPresentationController
            {
                ChannelLogger = new NullLogger(),
                ResourceLoader = HardCodedResourceLoader,
                GenericSoundSignal = new GenericSoundSignal()
            };

            PackOpeningScreenConfig = GeneratePresentationFromFakePacks();
            PresentationController.PreparePresentation(FatStacksScreen.FatStacksScene, FatStacksScreen.PresentationConfig, PackOpeningScreenConfig);
            SetupPackSummaryPresentation();

            // Parks the summary screen 800 units below its rest position; OnFatStacksDone tweens
            // it from -800 back to 0.
            FatStacksScreen.PackOpeningSummaryScreenAttachPoint.anchoredPosition = new Vector2(0, -800);
            
            // The fat-stacks presentation starts only after the summary controller has loaded its
            // resources.
            PackOpeningScreenController.LoadResources(OnDoneLoading);
        }

        private void OnDoneLoading()
        {
            // Half-second pause after loading; OnFatStacksDone is the completion callback.
            TweenFactory.GetInstance().DelayedCall(0.5f, () =>
            {
                PresentationController.StartPresentation(OnFatStacksDone);
            });
        }

        private void SetupPackSummaryPresentation()
        {
            PackOpeningScreen = FatStacksScreen.InstantiatePackOpeningSummaryScreen();
            PackOpeningScreenController = new PackOpeningSummaryScreenController
            {
                CardCounts = new CardScreenCardCountHolder(),
                CardDataProvider = CardData,
                ResourceLoader = HardCodedResourceLoader,
                NewCardDataProvider = new TestRigNewCardDataProvider(),
                GenericSoundSignal = new GenericSoundSignal()
            };
            PackOpeningScreenController.Setup(PackOpeningScreen, 
                PackOpeningScreen.PresentationConfig,
                PackOpeningScreenConfig,
                GroupByPacks);
        }

        private void OnFatStacksDone()
        {
            // Turns off the fat-stacks interaction canvas before the summary slides in.
            FatStacksScreen.FatStacksScene.InteractionCanvas.gameObject.SetActive(false);
            // Tweens the attach point's y from -800 to 0 over 0.5 seconds with cubic ease-out,
            // writing each value to anchoredPosition.
            var tween = TweenFactory.GetInstance().Value(FatStacksScreen.PackOpeningSummaryScreenAttachPoint.gameObject, 
                value =>
                {
                    FatStacksScreen.PackOpeningSummaryScreenAttachPoint.anchoredPosition = new UnityEngine.Vector2(0f, value);
                }, 
                -800, 0f, 0.5f);
            tween.tweenType = LeanTweenType.easeOutCubic;
            
            // The reveal starts only after the slide finishes, and its completion just logs.
            tween.onComplete = () =>
            {
                PackOpeningScreenController.StartRevealPresentation(() =>
                {
                    Debug.Log("DONEZO");
                });
            };
        }

        private ResourceLoader BuildHardCodedResourceLoader()
        {
            var resourceLoader = new HardCodedResourceLoader(this);
            foreach (var fakePack in FakePacks)
            {
                // Each pack's art is registered under "Store/PackArt2D/" plus the sprite name, the
                // same name later stored as PackArtAsset.
                string key = string.Format("Store/PackArt2D/{0}", fakePack.PackArt.name);
                resourceLoader.AddResource(key, fakePack.PackArt);
            }

            foreach (var cardFaceSpriteHolder in CardFaceSprites)
            {
                // Card-face holders are keyed by their asset name under the card-face folder path.
                string key = string.Format("Assets/Ship/Cards/CardFaceHolders/" + cardFaceSpriteHolder.name);
                resourceLoader.AddResource(key, cardFaceSpriteHolder);
            }

            return resourceLoader;
        }

        /// <summary>
        /// Builds one PackAndRewards per unit of PackCount, so a fake pack with PackCount 3 yields
        /// three packs, each drawn at random independently. Cards are added first, then heroes,
        /// then shards.
        /// </summary>
        private PackOpeningScreenConfig GeneratePresentationFromFakePacks()
        {
            var config = new PackOpeningScreenConfig();
            config.Packs = new List<PackOpeningScreenConfig.PackAndRewards>();

            foreach (var fakePack in FakePacks)
            {
                for (int p = 0; p < fakePack.PackCount; p++)
                {
                    var pack = new PackOpeningScreenConfig.PackAndRewards();
                    pack.PackArtAsset = fakePack.PackArt.name;
                    pack.Rewards = new List<PackOpeningScreenConfig.PackRewardDisplay>();

                    // add cards
                    for (int rarityIdx = 0; rarityIdx < fakePack.CardCountsByRarity.Count; rarityIdx++)
                    {
                        // CardCountsByRarity is positional: index i uses rarity
                        // ConvertRarityIndexToRarityValue(i) and the card pool CardIdsByRarity[i].
                        // For example, counts [3, 0, 1] give three R0 cards and one R4 card per
                        // pack, each picked at random with repeats possible.
                        var cardCountForRarity = fakePack.CardCountsByRarity[rarityIdx];

                        for (int i = 0; i < cardCountForRarity; i++)
                        {
                            var reward = new PackOpeningScreenConfig.PackRewardDisplay();
                            // which rarity is this?
                            reward.Rarity = FancyPackOpeningTestUtils.ConvertRarityIndexToRarityValue(rarityIdx);
                            reward.Type = InventoryType.CARD;

                            // card ids in this rarity
                            var cardsForThisRarity = CardIdsByRarity[rarityIdx];

                            // pick a card id from this rarity at random
                            var cardId = cardsForThisRarity[UnityEngine.Random.Range(0, cardsForThisRarity.Count)];

                            // Integer Random.Range excludes the upper bound, so any index in the
                            // pool can be picked; a rarity with a nonzero count needs a non-empty
                            // pool.
                            reward.AssetId = cardId.ToString();

                            pack.Rewards.Add(reward);
                        }
                    }
                    // add heroes
                    for (int i = 0; i < fakePack.HeroCount; i++)
                    {
                        var hero = new PackOpeningScreenConfig.PackRewardDisplay();
                        // Heroes and shards are always shown at rarity R2.
                        hero.Rarity = RarityValue.R2;
                        hero.Type = InventoryType.HERO;
                        // Picks a random hero name from HeroList, which must hold at least one
                        // name when HeroCount is above zero.
                        hero.AssetId = HeroList.ResourceNames[UnityEngine.Random.Range(0, HeroList.ResourceNames.Count)];
                        pack.Rewards.Add(hero);
                    }
                    // add shards
                    for (int i = 0; i < fakePack.ShardCount; i++)
                    {
                        var shard = new PackOpeningScreenConfig.PackRewardDisplay();
                        shard.Rarity = RarityValue.R2;
                        shard.Type = InventoryType.CURRENCY;
                        // Alternates by position: shards 0, 2, 4 and so on are Penelopea shards,
                        // and shards 1, 3, 5 and so on are CptBrainz shards.
                        shard.AssetId = i % 2 == 0 ? Currency.PenelopeaShard.ToString() : Currency.CptBrainzShard.ToString();
                        // Integer Random.Range excludes 100, so quantities run from 0 to 99.
                        shard.Quantity = UnityEngine.Random.Range(0, 100);
                        pack.Rewards.Add(shard);
                    }

                    config.Packs.Add(pack);
                }
                
            }

            return config;
        }
    }

    [Serializable]
    public class FancyPackOpeningPack
    {
        [Header("Pack")]
        public Sprite PackArt;
        /// <summary>
        /// Number of separate packs generated from this description.
        /// </summary>
        public int PackCount;
        public int HeroCount;
        public int ShardCount;

        /// <summary>
        /// Card counts per rarity index, in the order GetRarityIndex uses: R0, Event, R4, R1, R2,
        /// R3.
        /// </summary>
        [Header("Contents")]
        public List<int> CardCountsByRarity = new List<int>();
    }

    public static class FancyPackOpeningTestUtils
    {
        /// <summary>
        /// An array of card ids in each index corresponding to the rarity array in RarityValue
        /// </summary>
        public static List<List<int>> BuildCardIdsByRarity(CardDataProvider cardDatas)
        {
            // One bucket per RarityValue member, created up front so every rarity index has a list
            // even if no card lands in it.
            var rarityCount = Enum.GetValues(typeof(RarityValue)).Length;
            var result = new List<List<int>>(rarityCount);
            for (int i = 0; i < rarityCount; i++)
            {
                result.Add(new List<int>());
            }

            var cardIdsWeCareAbout = new List<int>();
            cardDatas.GetAllCardIds(cardIdsWeCareAbout);

            foreach (var cardId in cardIdsWeCareAbout)
            {
                var cardData = cardDatas.GetCardData(cardId);
                // Cards not allowed in any deck are left out of every bucket.
                if (!DeckEditorUtils.IsCardAllowedInAnyDeck(cardData))
                {
                    continue;
                }

                // Throws for a rarity outside the six handled values, so one such allowed card
                // fails the whole build.
                var rarityIndex = FancyPackOpeningTestUtils.GetRarityIndex(cardData);
                result[rarityIndex].Add(cardId);
            }

            return result;
        }

        /// <summary>
        /// Maps a card's rarity to its bucket index; ConvertRarityIndexToRarityValue reverses it
        /// for indices 0 to 5.
        /// </summary>
        public static int GetRarityIndex(CardData cardData)
        {
            switch ((RarityValue)cardData.Rarity)
            {
                case RarityValue.R0:
                    return 0;
                case RarityValue.Event:
                    return 1;
                case RarityValue.R4:
                    return 2;
                case RarityValue.R1:
                    return 3;
                case RarityValue.R2:
                    return 4;
                case RarityValue.R3:
                    return 5;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Out-of-range indices fall back to R0 (common) instead of throwing.
        /// </summary>
        public static RarityValue ConvertRarityIndexToRarityValue(int rarityIdx)
        {
            // Reverses GetRarityIndex for 0 to 5: index 2 gives R4, which GetRarityIndex maps back
            // to 2.
            switch (rarityIdx)
            {
                case 0:
                    return RarityValue.R0;
                case 1:
                    return RarityValue.Event;
                case 2:
                    return RarityValue.R4;
                case 3:
                    return RarityValue.R1;
                case 4:
                    return RarityValue.R2;
                case 5:
                    return RarityValue.R3;
                default:
                    return RarityValue.R0;
            }
        }
    }
}
