/*
 * Shows a pack-opening summary screen in a test scene using made-up rewards. Awake does the setup:
 * it loads card data from the CardsJson text and groups card ids by rarity. It then creates an
 * empty deck recipe list and builds a resource loader that serves the card face holders and that
 * list under fixed keys. StartAnim builds a PackOpeningScreenConfig from FakePacks and
 * RecipeProgressions and wires a PackOpeningSummaryScreenController with stub providers. It then
 * calls Setup, PrepareRevealPresentation, LoadResources and StartRevealPresentation in that order.
 * Awake must run before StartAnim, because StartAnim reads the card data, the rarity buckets and
 * the loader that Awake creates.
 */
using System.Collections.Generic;
using BravoNor.DeckEditor;
using BravoNor.PackOpening;
using BravoNor.Core.Utilities;
using BravoNor.Utilities;
using UnityEngine;
using BravoNor.CardFaceSprites;
using BravoNor.DeckSelector;
using BravoNor.Engine.Components;
using BravoNor.DeckRecipes;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.CardInspection;
using System;

namespace BravoNor.UI
{
	public class PackOpeningSummaryTestController : MonoBehaviour
	{
		[Header("Pack Opening Summary Rigging")]
		public List<CardFaceSpriteHolder> CardFaceSprites = new List<CardFaceSpriteHolder>();
		public PackOpeningSummaryScreenView SummaryScreenView;
		public PackOpeningSummaryPresentationConfig OverridePresentationConfig;
		public List<FancyPackOpeningPack> FakePacks;
		public List<TestRecipeProgression> RecipeProgressions;
		public bool GroupByPacks;

		public int MaxFrameRate = 60;

		public TextAsset CardsJson;
		public ResourceListAsset HeroList;

		/// <summary>
		/// Card ids bucketed by rarity index, the same index that CardCountsByRarity uses in each
		/// fake pack; filled in Awake.
		/// </summary>
		private List<List<int>> CardIdsByRarity;
		private PackOpeningScreenConfig PackOpeningScreenConfig;
		private ResourceLoader HardCodedResourceLoader;
		private PackOpeningSummaryScreenController PackOpeningScreenController;
		private CardDataProvider CardData;
		private DeckRecipeList FakeDeckRecipeList;
		private DeckRecipeProvider FakeDeckRecipeProvider;

		public FancyDeckWidgetView DeckWidgetPrefab;
		public FancyDeckWidgetAssets DeckWidgetAssets;

		public void Awake()
		{
			// CardsJson must be assigned, since its text is what gets parsed into card data.
			this.CardData = TestCardDataLoader.GimmeCardData(CardsJson.text);
			this.CardIdsByRarity = FancyPackOpeningTestUtils.BuildCardIdsByRarity(this.CardData);
			// Created empty here; GeneratePresentationFromFakePacks later fills its
			// ActiveDeckRecipes.
			this.FakeDeckRecipeList = ScriptableObject.CreateInstance<DeckRecipeList>();
			// Must come after the recipe list is created, because the loader registers that list.
			this.HardCodedResourceLoader = BuildHardCodedResourceLoader();
			this.FakeDeckRecipeProvider = new DeckRecipeProvider() { ResourceLoader = this.HardCodedResourceLoader };
		}

		public void StartAnim()
		{
			// This sets the frame cap for the whole application, not just this screen.
			UnityEngine.Application.targetFrameRate = MaxFrameRate;

			// Each call rolls new random cards and rebuilds the fake recipe list.
			this.PackOpeningScreenConfig = GeneratePresentationFromFakePacks();

			var showCardInspectionSignal = new ShowCardInspectionOverlaySignal();
			this.PackOpeningScreenController = new PackOpeningSummaryScreenController
			{
				CardCounts = new CardScreenCardCountHolder(),
				CardDataProvider = this.CardData,
				ResourceLoader = this.HardCodedResourceLoader,
				NewCardDataProvider = new TestRigNewCardDataProvider(),
				GenericSoundSignal = new GenericSoundSignal(),
				ShowCardInspectionOverlaySignal = showCardInspectionSignal,
				FancyDeckWidgetDataFactory = new TestFancyDeckWidgetDataFactory(),
				DeckRecipeProvider = this.FakeDeckRecipeProvider
			};
			// Any request to show the card inspection overlay calls HandleFocused; the card config
			// passed with the request is ignored.
			showCardInspectionSignal.AddListener(cardConfig => { this.PackOpeningScreenController.HandleFocused(); });
			// OverridePresentationConfig takes precedence when assigned; otherwise the view's own
			// PresentationConfig is used.
			this.PackOpeningScreenController.Setup(this.SummaryScreenView, this.OverridePresentationConfig ?? this.SummaryScreenView.PresentationConfig, this.PackOpeningScreenConfig, this.GroupByPacks);
			this.PackOpeningScreenController.PrepareRevealPresentation();
			// The reveal starts only once LoadResources invokes this callback.
			this.PackOpeningScreenController.LoadResources(() =>
			{
				this.PackOpeningScreenController.StartRevealPresentation(this.OnFatStacksDone);
			});
		}

		/// <summary>
		/// Completion callback handed to the reveal; it takes no action when the presentation ends.
		/// </summary>
		private void OnFatStacksDone()
		{
		}

		private ResourceLoader BuildHardCodedResourceLoader()
		{
			var hardCodedResourceLoader = new HardCodedResourceLoader(this);
			foreach (var cardResourceHolder in this.CardFaceSprites)
			{
				// The key is the fixed folder prefix plus the holder's object name; for example, a
				// holder named Foo is stored as Assets/Ship/Cards/CardFaceHolders/Foo.
				var cardResourceLocation = string.Format("Assets/Ship/Cards/CardFaceHolders/" + cardResourceHolder.name);
				hardCodedResourceLoader.AddResource(cardResourceLocation, cardResourceHolder);
			}
			// Registers the fake recipe list while it is still empty.
			hardCodedResourceLoader.AddResource("DeckRecipes/ActiveDeckRecipes", this.FakeDeckRecipeList);
			return hardCodedResourceLoader;
		}

		/// <summary>
		/// Each FakePacks entry is expanded PackCount times. Each pack gets its cards rarity by
		/// rarity, then its heroes. For example, CardCountsByRarity [3, 1] with HeroCount 1 and
		/// PackCount 2 gives two packs. Each has three index-0 cards, one index-1 card and one
		/// hero.
		/// </summary>
		private PackOpeningScreenConfig GeneratePresentationFromFakePacks()
		{
			var packOpeningScreenConfig = new PackOpeningScreenConfig();
			packOpeningScreenConfig.Packs = new List<PackOpeningScreenConfig.PackAndRewards>();
			foreach (var fauxPackDefinition in this.FakePacks)
			{
				for (int _ = 0; _ < fauxPackDefinition.PackCount; _++)
				{
					var packAndRewards = new PackOpeningScreenConfig.PackAndRewards();
					// The pack art's object name is used as the asset key.
					packAndRewards.PackArtAsset = fauxPackDefinition.PackArt.name;
					packAndRewards.Rewards = new List<PackOpeningScreenConfig.PackRewardDisplay>();

					// i is the rarity index. CardIdsByRarity needs a bucket for every entry here,
					// and each bucket used must be non-empty.
					for (int i = 0; i < fauxPackDefinition.CardCountsByRarity.Count; i++)
					{
						var countByRarity = fauxPackDefinition.CardCountsByRarity[i];
						for (int _2 = 0; _2 < countByRarity; _2++)
						{
							var cardReward = new PackOpeningScreenConfig.PackRewardDisplay
							{
								Rarity = FancyPackOpeningTestUtils.ConvertRarityIndexToRarityValue(i),
								Type = InventoryType.CARD
							};

							var cardIdsWithThisRarity = this.CardIdsByRarity[i];
							// The integer Random.Range excludes its upper bound, so any id in the
							// bucket can be picked, and the same card can repeat.
							var randomCardWithThisRarity = cardIdsWithThisRarity[UnityEngine.Random.Range(0, cardIdsWithThisRarity.Count)];
							cardReward.AssetId = randomCardWithThisRarity.ToString();
							packAndRewards.Rewards.Add(cardReward);
						}
					}

					for (var i = 0; i < fauxPackDefinition.HeroCount; i++)
					{
						// Hero rewards always use rarity R4.
						var heroReward = new PackOpeningScreenConfig.PackRewardDisplay
						{
							Rarity = RarityValue.R4,
							Type = InventoryType.HERO
						};

						// HeroList must contain at least one resource name.
						var heroResourceName = this.HeroList.ResourceNames[UnityEngine.Random.Range(0, this.HeroList.ResourceNames.Count)];
						heroReward.AssetId = heroResourceName;
						packAndRewards.Rewards.Add(heroReward);
					}

					packOpeningScreenConfig.Packs.Add(packAndRewards);
				}
			}

			// A fresh list is assigned on each call so that recipes from an earlier run do not
			// pile up.
			this.FakeDeckRecipeList.ActiveDeckRecipes = new List<DeckRecipeDefinition>();
			packOpeningScreenConfig.RecipeProgressions = new List<PackOpeningScreenConfig.RecipeProgression>();
			for (var i = 0; i < this.RecipeProgressions.Count; i++)
			{
				var fauxRecipeProgression = this.RecipeProgressions[i];
				var recipeDefinition = ScriptableObject.CreateInstance<DeckRecipeDefinition>();
				// The same name goes on the recipe definition and on RecipeId, which ties each
				// progression to its recipe; the first entry becomes FakeRecipe0.
				var recipeName = $"FakeRecipe{i}";
				recipeDefinition.name = recipeName;
				this.FakeDeckRecipeList.ActiveDeckRecipes.Add(recipeDefinition);
				var recipeProgression = new PackOpeningScreenConfig.RecipeProgression
				{
					RecipeId = recipeName,
					OriginalProgressionAmount = fauxRecipeProgression.OriginalProgress,
					FinalProgressionAmount = fauxRecipeProgression.FinalProgress,
					Completed = fauxRecipeProgression.Complete,
					OriginalLockedState = fauxRecipeProgression.Unlock,
					FinalLockedState = false,
				};
				packOpeningScreenConfig.RecipeProgressions.Add(recipeProgression);
			}

			return packOpeningScreenConfig;
		}
	}

	/// <summary>
	/// Parses the cards JSON through a CardDataLoaderAndMapper into the shared CardDatabase
	/// instance and returns the mapper as the card data provider.
	/// </summary>
	public static class TestCardDataLoader
	{
		public const string CARD_LIST_PATH = "DataAssets/Cards/cards";

		public static CardDataProvider GimmeCardData(string cardsJson)
		{
			var cardDatabase = CardDatabase.GetInstance();
			var cardsDataMapper = new CardDataMapper();
			var cardsAndMapper = new CardDataLoaderAndMapper(Core.Serialization.JsonWrapper.GetInstance(), cardsDataMapper, cardDatabase);
			cardsAndMapper.LoadAndMapAllCards(cardsJson);
			return cardsDataMapper;
		}
	}

	/// <summary>
	/// Stub provider that reports no new cards, returns empty collections and discards every write.
	/// </summary>
	public class TestRigNewCardDataProvider : NewCardDataProvider
	{
		public NewCardData GetNewCardInfo(string location, int cardId)
		{
			return new NewCardData();
		}

		public int GetNewCardCountInLocation(string location, bool includeBrandNew, bool includeNotBrandNewCards)
		{
			return 0;
		}

		public Dictionary<int, NewCardData> GetAllNewCardDataForLocation(string location)
		{
			return new Dictionary<int, NewCardData>();
		}

		public void AddNewCardRecord(int cardId, bool isBrandNew, int copies)
		{
		}

		public void DecrementNewCardRecord(int cardId, int copies)
		{
		}

		public void ClearNewCardRecord(string location, int cardId)
		{
		}

		public List<string> GetAllLocationsWithNewCardData()
		{
			return new List<string>();
		}

		public void PersistChanges()
		{
		}

		public void ClearAll()
		{
		}

		public void ClearLocation(string location)
		{
		}
	}

	/// <summary>
	/// Gives every recipe deck the same fixed label, progress 15 of 40, unlocked state and lock
	/// counter; only the sprite depends on the recipe.
	/// </summary>
	public class TestFancyDeckWidgetDataFactory : FancyDeckWidgetDataFactory
	{

		public override FancyDeckWidgetData CreateDataForRecipeDeck(DeckRecipeDefinition recipeDefinition, FancyDeckWidgetAssets widgetAssets)
		{
			// Starts from the R0 recipe style, whatever the recipe's contents.
			var fancyData = widgetAssets.Styles.GetRecipeStyleForRarity(RarityValue.R0);
			fancyData.DeckNameString = "Test Recipe!";
			fancyData.DeckSprite = widgetAssets.GetDeckRecipeSprite(recipeDefinition.name);
			fancyData.RecipeProgress = 15;
			fancyData.RecipeGoal = 40;
			fancyData.IsLocked = false;
			fancyData.LockCounter = "20";
			return fancyData;
		}
	}
}
