/*
 * Builds localization keys by joining card asset ids with fixed prefixes or suffixes.
 * CardTextGenerator resolves a card guid to its asset id, the PrefabName from CardDataProvider,
 * and translates the resulting key. Creation-source text uses the source card's herald key, chosen
 * by whether the created card is a fighter. It returns an empty string when that key has no
 * translation.
 */
using BravoNor.Core.Utilities;
using BravoNor.Utilities;

namespace BravoNor.Game
{
	public class CardTextConstants
	{
		public const string NAME_POSTFIX = "_name";
		public const string SHORT_DESCRIPTION_POSTFIX = "_shortDesc";
		public const string LONG_DESCRIPTION_POSTFIX = "_longDesc";
		public const string TARGET_HINT_POSTFIX = "_Targeting";
		public const string FLAVOR_TEXT_POSTFIX = "_flavorText";
		public const string SUBTYPE_PREFIX = "subtype_";
		public const string HERALD_FIGHTER_POSTFIX = "_heraldFighter";
		public const string HERALD_TRICK_POSTFIX = "_heraldTrick";
		
		// Localization keys for card types
		private const string LOCKEY_TYPE_PLANT = "type_plant";
		private const string LOCKEY_TYPE_ZOMBIE = "type_zombie";
		private const string LOCKEY_TYPE_TRICK = "type_trick";
		private const string LOCKEY_TYPE_SUPERPOWER = "type_superpower";

		/// <summary>
		/// For example, asset id "pea" gives "pea_name".
		/// </summary>
		public static string GetName(string assetId)
		{
			return assetId + NAME_POSTFIX;
		}

		public static string GetShortDescription(string assetId)
		{
			return assetId + SHORT_DESCRIPTION_POSTFIX;
		}

		public static string GetLongDescription(string assetId)
		{
			return assetId + LONG_DESCRIPTION_POSTFIX;
		}

		public static string GetTargetHint(string assetId)
		{
			return assetId + TARGET_HINT_POSTFIX;
		}

		public static string GetFlavorText(string assetId)
		{
			return assetId + FLAVOR_TEXT_POSTFIX;
		}

		public static string GetSubtypeString(string subtypeString)
		{
			return SUBTYPE_PREFIX + subtypeString;
		}
		
		/// <summary>
		/// For example, asset id "x" gives "x_heraldFighter" for a fighter and "x_heraldTrick"
		/// otherwise.
		/// </summary>
		public static string GetHeraldText(string assetId, bool isFighter)
		{
			var postfix = isFighter ? HERALD_FIGHTER_POSTFIX : HERALD_TRICK_POSTFIX;
			return assetId + postfix;
		}
		
		public static string GetTypeLocKey(CardData cardData)
		{
			// IsFighter is checked first, so a fighter never gets the superpower key. A card that
			// is neither fighter nor power gets the trick key.
			if (cardData.IsFighter)
			{
				return cardData.Faction == Engine.FactionType.Plants ? LOCKEY_TYPE_PLANT : LOCKEY_TYPE_ZOMBIE;
			}
			else if (cardData.IsPower)
			{
				return LOCKEY_TYPE_SUPERPOWER;
			}

			return LOCKEY_TYPE_TRICK;
		}
	}

	public class HeroTextConstants
	{
		public const string HERO_PREFIX = "hero_";
		public const string NAME_POSTFIX = "_name";

		/// <summary>
		/// For example, hero id "abc" gives "hero_abc_name".
		/// </summary>
		public static string GetNameLocKey(string heroId)
		{
			return HERO_PREFIX + heroId + NAME_POSTFIX;
		}
	}

	public class CardTextGenerator
	{
		[Inject]
		public CardGuidFinder CardGuidFinder { private get; set; }

		[Inject]
		public CardDataProvider CardDataProvider { private get; set; }

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		public virtual string GetName(int cardGuid)
		{
			var assetId = GetAssetId(cardGuid);
			var nameKey = CardTextConstants.GetName(assetId);
			return LocalizationMapper.TranslateString(nameKey);
		}

		public virtual string GetNameByEntityId(int entityId)
		{
			// The int returned by CardGuidFinder.GetAssetId is passed on as the card guid.
			var cardGuid = CardGuidFinder.GetAssetId(entityId);
			return GetName(cardGuid);
		}

		private string GetAssetId(int guid)
		{
			var cardData = CardDataProvider.GetCardData(guid);
			return cardData.PrefabName;
		}

		public string GetShortDescription(int cardGuid)
		{
			var assetId = GetAssetId(cardGuid);
			var descriptionKey = CardTextConstants.GetShortDescription(assetId);
			return LocalizationMapper.TranslateString(descriptionKey);
		}

		public string GetTargetHint(int cardGuid)
		{
			var assetId = GetAssetId(cardGuid);
			var descriptionKey = CardTextConstants.GetTargetHint(assetId);
			return LocalizationMapper.TranslateString(descriptionKey);
		}
		
		/// <summary>
		/// Two guids are used here: the source card supplies the asset id, and the created card
		/// decides the fighter or trick suffix.
		/// </summary>
		public string GetCreationSourceText(int creationSourceGuid, int cardGuid)
		{
			var assetId = GetAssetId(creationSourceGuid);
			var cardData = CardDataProvider.GetCardData(cardGuid);
			var descriptionKey = CardTextConstants.GetHeraldText(assetId, cardData.IsFighter);
			
			// Checking HasKey first makes a missing herald translation return an empty string.
			if (LocalizationMapper.HasKey(descriptionKey))
			{
				return LocalizationMapper.TranslateString(descriptionKey);
			}
			else
			{
				return string.Empty;
			}
		}
	}
}
