/*
 * Turns offer definitions already decoded from JSON into Offer objects. ParseOffer either loads a
 * ScriptableOffer resource named by "fromAsset" or picks a parser by the "type" value: sku, choice
 * or firstEligible. The firstEligible parser recurses through ParseOffersForGroup for its nested
 * "offers" list. Sku and choice offers then pass through PopulateCommonOfferProperties, which
 * translates text keys through the injected LocalizationMapper, works out expiry from the user's
 * install time, and reads the promo, colours and image adornments. Missing required keys and
 * unknown types raise TargetedOffersServiceException.
 */
using BravoNor.Engine;
using BravoNor.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Store
{
	/// <summary>
	/// Holds no state besides the three injected services, which must all be set before any parse
	/// call.
	/// </summary>
	public class OfferParser
	{
		/// <summary>
		/// The parsing methods below spell out these same key strings as literals, so renaming a
		/// key means changing both the constant and the literal.
		/// </summary>
		private const string KEY_FOR_OFFER_TYPE = "type";
		public const string KEY_FOR_FROM_ASSET = "fromAsset";
		private const string OFFER_TYPE_SKU = "sku";
		private const string OFFER_TYPE_CHOICE = "choice";
		private const string OFFER_TYPE_FIRST_ELIGIBLE = "firstEligible";
		private const string KEY_FOR_SKU_ID = "skuId";
		private const string KEY_FOR_CHOICE_SKUS = "skus";
		private const string KEY_FOR_CHOICE_SKU_NAME_KEYS = "skuNameKeys";
		private const string KEY_FOR_FIRST_ELIGIBLE_OFFERS = "offers";
		private const string KEY_FOR_HEADING_TEXT_KEY = "headingTextKey";
		private const string KEY_FOR_DESCRIPTION_TEXT_KEY = "descriptionKey";
		private const string KEY_FOR_SPECIAL_OFFER_TEXT_KEY = "specialOfferTextKey";
		private const string KEY_FOR_IMAGE = "image";
		private const string KEY_FOR_IMAGE_ADORNMENTS = "imageAdornments";
		/// <summary>
		/// "type" is reused as a key at three levels: the offer, each image adornment and the
		/// expiration object.
		/// </summary>
		private const string KEY_FOR_IMAGE_ADORNMENT_TYPE = "type";
		private const string IMAGE_ADORNMENT_TYPE_SMALL_IMAGE = "smallImage";
		private const string IMAGE_ADORNMENT_TYPE_ANGLED_BANNER = "angledBanner";
		private const string KEY_FOR_IMAGE_ADORNMENT_TEXT_KEY = "textKey";
		private const string KEY_FOR_TEXT_PLACEHOLDER_VALUES = "textPlaceholderValues";
		private const string KEY_FOR_HEADING_COLOR = "headingColor";
		private const string KEY_FOR_BACKGROUND_COLOR = "backgroundColor";
		private const string KEY_FOR_TUTORIAL_FLAG = "tutorial";
		private const string KEY_FOR_EXPIRATION = "expiration";
		private const string KEY_FOR_EXPIRATION_TYPE = "type";
		private const string KEY_FOR_EXPIRATION_OFFSET = "offset";
		private const string EXPIRATION_TYPE_USER_INSTALL = "userInstall";
		private const string EXPIRATION_TYPE_ISO_8601 = "iso-8601";
		private const string KEY_FOR_ISO_8601_VALUE = "value";
		private const string KEY_FOR_PROMO = "promo";
		private const string KEY_FOR_PROMO_ID = "id";
		private const string KEY_FOR_PROMO_DURATION = "duration";
		private const string KEY_FOR_PROMO_LOCAL_NOTE_ID = "localNoteId";
		private const string KEY_FOR_PROMO_LOCAL_NOTE_LOC_KEY = "localNoteLocKey";
		private const string KEY_FOR_HERO_REQUIRED = "heroRequired";
		private const string KEY_FOR_BADGE_KEY = "badgeKey";
		/// <summary>
		/// For example, "fromAsset": "Starter" becomes the resource path "Store/Offers/Starter".
		/// </summary>
		private const string PATH_FOR_STORE_SCRIPTABLE_OBJECTS_FORMAT = "Store/Offers/{0}";

		[Inject]
		public LocalizationMapper LocalizationMapper
		{
			private get;
			set;
		}

		[Inject]
		public ResourceLoader Loader
		{
			private get;
			set;
		}

		[Inject]
		public ChannelLogger Logger
		{
			private get;
			set;
		}

		/// <summary>
		/// Output order matches input order, and one bad entry aborts the whole group. Each element
		/// must be a string-keyed dictionary, or the cast throws InvalidCastException. A null list
		/// throws at Count.
		/// </summary>
		public virtual IList<Offer> ParseOffersForGroup(IList<object> parsedOffers, DateTime userInstallDateTime)
		{
			List<Offer> resultOfferList = new List<Offer>(parsedOffers.Count);
			foreach (object item in parsedOffers)
			{
				IDictionary<string, object> parsedOffer = (IDictionary<string, object>)item;
				Offer resultOffer = ParseOffer(parsedOffer, userInstallDateTime);
				resultOfferList.Add(resultOffer);
			}
			return resultOfferList;
		}

		/// <summary>
		/// A non-empty "fromAsset" takes precedence, and every other key in the definition is then
		/// ignored; an empty string counts as absent. A missing asset or missing "type" is thrown
		/// outside the try block, so neither is logged here with the serialized input.
		/// </summary>
		public virtual Offer ParseOffer(IDictionary<string, object> parsedOffer, DateTime userInstallDateTime)
		{
			string optionalFromAssetName = OptionalStringProperty("fromAsset", parsedOffer);
			if (!string.IsNullOrEmpty(optionalFromAssetName))
			{
				Logger.LogVerbose("OFFERS", $"Loading offer from asset: {optionalFromAssetName}");
				string resourcePath = string.Format("Store/Offers/{0}", optionalFromAssetName);
				ScriptableOffer scriptableOffer = Loader.LoadResource<ScriptableOffer>(resourcePath);
				if (scriptableOffer == null)
				{
					throw new TargetedOffersServiceException($"Unable to load scriptableOffer with id:{optionalFromAssetName}");
				}
				return scriptableOffer.ToOffer(userInstallDateTime, LocalizationMapper);
			}
			string requiredPropertyValue = RequiredStringProperty("type", parsedOffer);
			try
			{
				switch (requiredPropertyValue)
				{
				case "sku":
					return ParseSkuOffer(parsedOffer, userInstallDateTime);
				case "choice":
					return ParseChoiceOffer(parsedOffer, userInstallDateTime);
				case "firstEligible":
					return ParseFirstEligibleOffer(parsedOffer, userInstallDateTime);
				default:
					throw new TargetedOffersServiceException("Unknown offer type: " + requiredPropertyValue);
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("OFFERS", "Could not parse: " + MiniJSON.Json.Serialize(parsedOffer) + " exception: " + ex);
				throw;
			}
		}

		private Offer ParseSkuOffer(IDictionary<string, object> parsedOffer, DateTime userInstallDateTime)
		{
			// "skuId" is required; a missing key throws before the common properties are read.
			SkuOffer obj = new SkuOffer
			{
				SkuId = RequiredStringProperty("skuId", parsedOffer)
			};
			PopulateCommonOfferProperties(obj, parsedOffer, userInstallDateTime);
			return obj;
		}

		private Offer ParseChoiceOffer(IDictionary<string, object> parsedOffer, DateTime userInstallDateTime)
		{
			// "skus" is required, but SkuNames stays null when "skuNameKeys" is absent.
			ChoiceOffer choiceOffer = new ChoiceOffer();
			choiceOffer.SkuIds = ParseSkusForOffer(parsedOffer);
			choiceOffer.SkuNames = ParseSkuNamesForOffer(parsedOffer);
			ChoiceOffer obj = choiceOffer;
			PopulateCommonOfferProperties(obj, parsedOffer, userInstallDateTime);
			return obj;
		}

		private Offer ParseFirstEligibleOffer(IDictionary<string, object> parsedOffer, DateTime userInstallDateTime)
		{
			// A FirstEligibleOffer gets only its nested Offers; none of the common properties are
			// read for it. The "offers" value must be an IList<object> or the resulting null fails
			// inside ParseOffersForGroup.
			return new FirstEligibleOffer
			{
				Offers = ParseOffersForGroup((IList)parsedOffer["offers"] as IList<object>, userInstallDateTime)
			};
		}

		/// <summary>
		/// Expiration and Promo are parsed before the check that rejects having both. Adornments
		/// are parsed last because angled banners need to know whether either one is set.
		/// </summary>
		private void PopulateCommonOfferProperties(Offer offer, IDictionary<string, object> parsedOffer, DateTime userInstallDateTime)
		{
			offer.Image = OptionalStringProperty("image", parsedOffer);
			offer.Heading = ParseOptionalLocalizedStringProperty("headingTextKey", parsedOffer);
			offer.Description = ParseOptionalLocalizedStringProperty("descriptionKey", parsedOffer);
			offer.SpecialOfferText = ParseOptionalLocalizedStringProperty("specialOfferTextKey", parsedOffer);
			offer.Expiration = ParseExpiration(parsedOffer, userInstallDateTime);
			offer.Promo = ParsePromo(parsedOffer);
			if (offer.Expiration.HasValue && offer.Promo != null)
			{
				throw new TargetedOffersServiceException("Offer has both an expiration and a promo");
			}
			offer.HeadingColor = ParseOptionalColor("headingColor", parsedOffer);
			offer.BackgroundColor = ParseOptionalColor("backgroundColor", parsedOffer);
			offer.IsTutorial = ParseOptionalBool("tutorial", parsedOffer);
			parsedOffer.TryGetValue("imageAdornments", out object obj);
			// Either a fixed expiration or a promo counts as expiring, and that blanks
			// angled-banner text.
			bool offerHasExpiration = offer.Expiration.HasValue || offer.Promo != null;
			offer.ImageAdornments = ParseImageAdornments(obj as IList, offerHasExpiration);
			offer.HeroRequired = OptionalStringProperty("heroRequired", parsedOffer);
			offer.BadgeKey = OptionalStringProperty("badgeKey", parsedOffer);
		}

		/// <summary>
		/// A missing or non-list value gives null. A list must hold exactly four numbers in r, g,
		/// b, a order; for example, [1, 0.5, 0, 1] gives orange at full alpha. Convert.ToSingle
		/// accepts the double or long values that JSON decoding produces.
		/// </summary>
		private Color? ParseOptionalColor(string propertyName, IDictionary<string, object> parsedOffer)
		{
			parsedOffer.TryGetValue(propertyName, out object value);
			IList<object> list = value as IList<object>;
			if (list == null)
			{
				return null;
			}
			if (list.Count != 4)
			{
				throw new TargetedOffersServiceException("Wrong number of arguments for color in property: " + propertyName);
			}
			return new Color(Convert.ToSingle(list[0]), Convert.ToSingle(list[1]), Convert.ToSingle(list[2]), Convert.ToSingle(list[3]));
		}

		private string ParseOptionalLocalizedStringProperty(string propertyName, IDictionary<string, object> parsedOffer)
		{
			string text = OptionalStringProperty(propertyName, parsedOffer);
			// A missing or empty key gives null instead of being translated.
			return (!string.IsNullOrEmpty(text)) ? LocalizationMapper.TranslateString(text) : null;
		}

		private IList<string> ParseSkusForOffer(IDictionary<string, object> parsedOffer)
		{
			// Indexer access makes "skus" mandatory, and each element must be a string or the cast
			// throws.
			IList list = (IList)parsedOffer["skus"];
			List<string> list2 = new List<string>(list.Count);
			foreach (object current in list)
			{
				list2.Add((string)current);
			}
			return list2;
		}

		/// <summary>
		/// Each key is translated in list order, so SkuNames lines up index by index with the keys
		/// given.
		/// </summary>
		private IList<string> ParseSkuNamesForOffer(IDictionary<string, object> parsedOffer)
		{
			parsedOffer.TryGetValue("skuNameKeys", out object value);
			IList list = value as IList;
			if (list == null)
			{
				return null;
			}
			List<string> list2 = new List<string>(list.Count);
			foreach (object item in list)
			{
				list2.Add(LocalizationMapper.TranslateString((string)item));
			}
			return list2;
		}

		private IList<ImageAdornment> ParseImageAdornments(IList parsedImageAdornments, bool offerHasExpiration)
		{
			// Absence gives an empty list rather than null, so callers can always iterate
			// ImageAdornments.
			if (parsedImageAdornments == null)
			{
				return new List<ImageAdornment>(0);
			}
			List<ImageAdornment> list = new List<ImageAdornment>(parsedImageAdornments.Count);
			foreach (object parsedImageAdornment in parsedImageAdornments)
			{
				// An entry that is not a dictionary becomes null, and reading its "type" then
				// throws.
				list.Add(ParseImageAdornment(parsedImageAdornment as IDictionary<string, object>, offerHasExpiration));
			}
			return list;
		}

		private ImageAdornment ParseImageAdornment(IDictionary<string, object> parsedImageAdornment, bool offerHasExpiration)
		{
			string text = RequiredStringProperty("type", parsedImageAdornment);
			switch (text)
			{
			case "smallImage":
				return ParseSmallImageAdornment(parsedImageAdornment);
			case "angledBanner":
				return ParseAngledBannerAdornment(parsedImageAdornment, offerHasExpiration);
			default:
				throw new TargetedOffersServiceException("Invalid adornment type : " + text);
			}
		}

		private ImageAdornment ParseSmallImageAdornment(IDictionary<string, object> parsedImageAdornment)
		{
			return new ImageAdornment
			{
				Type = "smallImage",
				Text = ParseImageAdornmentText(parsedImageAdornment)
			};
		}

		private ImageAdornment ParseAngledBannerAdornment(IDictionary<string, object> parsedImageAdornment, bool offerHasExpiration)
		{
			// The text is dropped whenever the offer expires or has a promo, even if a textKey is
			// given.
			ImageAdornment imageAdornment = new ImageAdornment();
			imageAdornment.Type = "angledBanner";
			imageAdornment.Text = ((!offerHasExpiration) ? ParseImageAdornmentText(parsedImageAdornment) : null);
			return imageAdornment;
		}

		/// <summary>
		/// Returns null when "textKey" is absent. Otherwise the translated text is used as a format
		/// string; for example, "Save {0}%" with [50] gives "Save 50%".
		/// </summary>
		private string ParseImageAdornmentText(IDictionary<string, object> parsedImageAdornment)
		{
			string text = OptionalStringProperty("textKey", parsedImageAdornment);
			if (text == null)
			{
				return null;
			}
			string localizedString = LocalizationMapper.TranslateString(text);
			parsedImageAdornment.TryGetValue("textPlaceholderValues", out object obj);
			return (obj == null) ? localizedString : StringFromStringWithPlaceholders(localizedString, obj as IList<object>);
		}

		/// <summary>
		/// Copies the values into an array so string.Format receives them as separate arguments.
		/// Fewer values than placeholders raise FormatException.
		/// </summary>
		private string StringFromStringWithPlaceholders(string localizedString, ICollection<object> placeholderValues)
		{
			object[] args = new object[placeholderValues.Count];
			placeholderValues.CopyTo(args, 0);
			return string.Format(localizedString, args);
		}

		private DateTime? ParseExpiration(IDictionary<string, object> parsedOffer, DateTime userInstallDateTime)
		{
			// An absent "expiration" gives no expiry, while a present one must name a known type.
			parsedOffer.TryGetValue("expiration", out object value);
			if (value == null)
			{
				return null;
			}
			IDictionary<string, object> expirationDefinition = (IDictionary<string, object>)value;
			string requiredPropertyValue = RequiredStringProperty("type", expirationDefinition);
			switch (requiredPropertyValue)
			{
			case "iso-8601":
				return ExpirationFromIso8601(expirationDefinition);
			case "userInstall":
				return ExpirationForUserInstall(expirationDefinition, userInstallDateTime);
			default:
				throw new TargetedOffersServiceException("Unhandled expiration type: " + requiredPropertyValue);
			}
		}

		private Promo ParsePromo(IDictionary<string, object> parsedOffer)
		{
			// "id" and "duration" are required. "localNoteLocKey" becomes required only when
			// "localNoteId" is non-empty.
			parsedOffer.TryGetValue("promo", out object value);
			if (value == null)
			{
				return null;
			}
			IDictionary<string, object> promoDefinition = (IDictionary<string, object>)value;
			string text = OptionalStringProperty("localNoteId", promoDefinition);
			string localNoteLocKey = (!string.IsNullOrEmpty(text)) ? RequiredStringProperty("localNoteLocKey", promoDefinition) : null;
			return new Promo
			{
				Id = RequiredStringProperty("id", promoDefinition),
				Duration = (EditorTimeSpan)RequiredTimeSpanProperty("duration", promoDefinition),
				LocalNoteId = text,
				LocalNoteLocKey = localNoteLocKey
			};
		}

		/// <summary>
		/// For example, install time 1 Jan 10:00 with offset "3.00:00:00" expires on 4 Jan 10:00.
		/// </summary>
		private DateTime ExpirationForUserInstall(IDictionary<string, object> expirationDefinition, DateTime userInstallDateTime)
		{
			TimeSpan timeSpan = RequiredTimeSpanProperty("offset", expirationDefinition);
			return userInstallDateTime.Add(timeSpan);
		}

		private TimeSpan RequiredTimeSpanProperty(string propertyName, IDictionary<string, object> propertiesDictionary)
		{
			string text = RequiredStringProperty(propertyName, propertiesDictionary);
			// TimeSpan.Parse expects forms such as "3.00:00:00" (days.hours:minutes:seconds) and
			// throws FormatException otherwise.
			return TimeSpan.Parse(text);
		}

		private DateTime ExpirationFromIso8601(IDictionary<string, object> expirationDefinition)
		{
			string text = RequiredStringProperty("value", expirationDefinition);
			// RoundtripKind keeps the zone marker: a trailing "Z" gives a Utc DateTime, and a
			// value without a zone gives Unspecified.
			return DateTime.Parse(text, null, System.Globalization.DateTimeStyles.RoundtripKind);
		}

		/// <summary>
		/// A missing key or a null value gives null, and an empty string is returned as is. A
		/// non-string value makes the cast throw InvalidCastException.
		/// </summary>
		private string OptionalStringProperty(string propertyName, IDictionary<string, object> jsonObject)
		{
			jsonObject.TryGetValue(propertyName, out object value);
			return (string)value;
		}

		/// <summary>
		/// The value must be the string "true" or "false" (case-insensitive), not a JSON boolean,
		/// or the cast throws. An absent key gives false.
		/// </summary>
		private bool ParseOptionalBool(string propertyName, IDictionary<string, object> jsonObject)
		{
			jsonObject.TryGetValue(propertyName, out object value);
			return value != null && bool.Parse((string)value);
		}

		/// <summary>
		/// Only absence fails here; an empty string passes as a valid value.
		/// </summary>
		private string RequiredStringProperty(string propertyname, IDictionary<string, object> jsonObject)
		{
			string text = OptionalStringProperty(propertyname, jsonObject);
			if (text == null)
			{
				throw new TargetedOffersServiceException("Missing required property: " + propertyname);
			}
			return text;
		}
	}
}
