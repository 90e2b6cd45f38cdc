using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using BravoNor.Engine.Data;
using BravoNor.Utilities;

namespace BravoNor.Store
{
    /// <summary>
    /// DTO for parsing the backend JSON used by an Offer.
    /// Subclasses should be used to contain the mandatory/optional fields specific to that type of offer.
    /// </summary>
    public class Offer
    {
        public String Heading;

        public Color? HeadingColor;

        public Color? BackgroundColor;

        public String Image;

        public IList<ImageAdornment> ImageAdornments;

        /// <summary>
        /// Null when the offer has no expiry.
        /// </summary>
        public DateTime? Expiration;

        public String SpecialOfferText;

        public String Description;
        
        /// <summary>
        /// Defaults to false when the backend omits it.
        /// </summary>
        public bool IsTutorial = false;

        public Promo Promo;

        public string HeroRequired;

        public string BadgeKey;

        public override string ToString()
        {
            return $"Heading: {Heading}, HeadingColor: {HeadingColor}, BackgroundColor: {BackgroundColor}, Image: {Image}, ImageAdornments: {ImageAdornments}, Expiration: {Expiration}" +
                $", SpecialOfferText: {SpecialOfferText}, Description: {Description}, IsTutorial: {IsTutorial}, Promo: [{this.Promo}], HeroRequired: {HeroRequired}, BadgeKey: {BadgeKey}";
        }
    }

    /// <summary>
    /// DTO for parsing the backend JSON used by an image adornment.
    /// Images may be attached to an offder by an art pipeline making it unknown at compile time which images will
    /// be used.
    /// </summary>
    [Serializable]
    public class ImageAdornment
    {
        public string Type;

        public string Text;

        public override string ToString() { return string.Format("Type: {0}, Text: {1}", Type, Text); }
    }

    /// <summary>
    /// DTO to parse the Promo which may provide a duration which a Sku should only be purchasable before its expiration, as well as a note.
    /// </summary>
    [Serializable]
    public class Promo
    {
        public string Id;

        public EditorTimeSpan Duration;

        public string LocalNoteId;

        public string LocalNoteLocKey;

        public override string ToString()
        {
            return string.Format("Id: {0}, Duration: {1}, LocalNoteId: {2}, LocalNoteLocKey: {3}", Id, Duration, LocalNoteId, LocalNoteLocKey);
        }
    }

    /// <summary>
    /// An offer for one sku.
    /// </summary>
    public class SkuOffer : Offer
    {
        public String SkuId;

        public DateTime? CoolOffExpiration;

        public override string ToString()
        {
            return $"{base.ToString()}, SkuId: {SkuId}";
        }
    }

    /// <summary>
    /// An offer choosing between several skus; SkuIds and SkuNames are read as separate lists.
    /// </summary>
    public class ChoiceOffer : Offer
    {
        public IList<String> SkuIds;

        public IList<String> SkuNames;

        public override string ToString()
        {
            return $"{base.ToString()}, SkuIds: {SkuIds}, SkuNames: {SkuNames}";
        }
    }

    /// <summary>
    /// Holds a list of nested offers, which may themselves be any Offer subclass.
    /// </summary>
    public class FirstEligibleOffer : Offer
    {
        public IList<Offer> Offers;

        public override string ToString()
        {
            return $"{base.ToString()}, Offers: {Offers}";
        }
    }
}
