using System;
using System.Collections.Generic;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Store {

    /// <summary>
    /// Inherit from this class if you wish to create a specific offer type.
    /// For example, look at <see cref="ScriptableSkuOffer"/>.
    /// </summary>
    public class ScriptableOffer : ScriptableObject {
        public OfferExpirationType ExpirationType;
        public DateTime Expiration;
        public string Heading;

        public bool UseHeadingColor;
        public Color HeadingColor;

        public bool UseBackgroundColor;
        public Color BackgroundColor;

        public string Image;
        public List<ImageAdornment> ImageAdornments;

        public string SpecialOfferText;
        public string Description;

        public bool IsTutorial;

        public Promo Promo;

        public string HeroRequired;

        public override string ToString () {
            return string.Format ("Heading: {0}, HeadingColor: {1}, BackgroundColor: {2}, Image: {3}, " +
                "ImageAdornments: {4}, Expiration: {5}, SpecialOfferText: {6}, Description: {7}, IsTutorial: {8}, " +
                "Promo: {9}, HeroRequired: {10}", Heading, HeadingColor, BackgroundColor, Image, ImageAdornments,
                Expiration, SpecialOfferText, Description, IsTutorial, Promo, HeroRequired);
        }

        /// <summary>
        /// Calculates the expiration time based on the set expiration type.
        /// </summary>
        private DateTime? ToExpirationTime(DateTime userInstallDateTime) {
            if (ExpirationType == OfferExpirationType.FromUserInstall) {
                // For FromUserInstall, Expiration is read as an offset from DateTime's zero value
                // rather than as a date. For example, an Expiration of day 3 (two days past the
                // zero date) lands two days after the install time.
                TimeSpan expiryFromUserInstall = Expiration - new DateTime();
                return userInstallDateTime + expiryFromUserInstall;
            }
            else if (ExpirationType == OfferExpirationType.FixedTime) {
                return Expiration;
            }
            // Any other expiration type gives a null expiry.
            return null;
        }

        private Promo GetPromo(Utilities.LocalizationMapper locMapper) {
            // A Promo with an empty or null Id means no promo, so the offer gets null instead of a
            // copy.
            if (string.IsNullOrEmpty(this.Promo.Id)) {
                return null;
            }
            // Only Id is translated; LocalNoteId keeps the untranslated Id key.
            return new Promo {
                Id = locMapper.TranslateString(this.Promo.Id),
                Duration = this.Promo.Duration,
                LocalNoteId = this.Promo.Id,
                LocalNoteLocKey = this.Promo.LocalNoteLocKey
            };
        }

        /// <summary>
        /// Translates the ScriptableOffer into an Offer using the localization mapper.
        /// This is used to use a passed in offer, in cases where you want information available from
        /// the backend along with the offer.
        /// </summary>
        /// <param name="inOffer">Offer to be filled in.</param>
        /// <param name="userInstallDateTime">Time the user installed the game, if the scriptable offer has an
        /// expiration configured to be the time since installation.
        /// Will be ignored if this offer has a fixed expiration time (and the default expiration type).</param>
        /// <param name="locMapper">Mapper for list between localization strings.
        /// Converts string keys data scripted offers into localized data.</param>
        protected void ToOffer (Offer inOffer, DateTime userInstallDateTime,
            Utilities.LocalizationMapper locMapper) {
            // Empty or null text fields become null rather than being translated, so views can
            // test for absence. The same rule holds for SpecialOfferText and Description.
            inOffer.Heading =
                (string.IsNullOrEmpty (Heading)) ? null : locMapper.TranslateString (Heading);
            // The Use flags decide whether a color is set at all; a null color means the view
            // keeps its default.
            inOffer.HeadingColor = (UseHeadingColor == true) ? HeadingColor : (Color?)null;
            inOffer.BackgroundColor = (UseBackgroundColor == true) ? BackgroundColor : (Color?)null;
            inOffer.Image = Image;
            // A fresh list is built each call, so the produced Offer never shares adornment
            // objects with the asset. ImageAdornments must not be null, or this loop throws.
            inOffer.ImageAdornments = new List<ImageAdornment>();
            for (int index = 0; index < ImageAdornments.Count; ++index) {
                ImageAdornment imageAdornment = new ImageAdornment {
                    Type = ImageAdornments[index].Type,
                    Text = locMapper.TranslateString (ImageAdornments[index].Text)
                };
                inOffer.ImageAdornments.Add (imageAdornment);
            }
            // Computed per call from the supplied install time, so the same asset can yield
            // different expiries for different users.
            inOffer.Expiration = ToExpirationTime (userInstallDateTime);
            inOffer.SpecialOfferText =
                (string.IsNullOrEmpty (SpecialOfferText)) ? null : locMapper.TranslateString (SpecialOfferText);
            inOffer.Description =
                (string.IsNullOrEmpty (Description)) ? null : locMapper.TranslateString (Description);
            inOffer.IsTutorial = IsTutorial;
            inOffer.Promo = GetPromo (locMapper);
            inOffer.HeroRequired = HeroRequired;
        }

        /// <summary>
        /// Translates the ScriptableOffer into an Offer using the localization mapper.
        /// This is used when you only have the mapper for local data, like for <see cref="ScriptableSkuOffer"/>.
        /// </summary>
        /// <param name="userInstallDateTime">Time the user installed the game, if the scriptable offer has an
        /// expiration configured to be the time since installation.
        /// Will be ignored if this offer has a fixed expiration time (and the default expiration type).</param>
        /// <param name="locMapper">Mapper for list between localization strings.
        /// Converts string keys data scripted offers into localized data.</param>
        public virtual Offer ToOffer (DateTime userInstallDateTime, Utilities.LocalizationMapper locMapper) {
            // Subclasses override this to create their own Offer type and reuse the protected
            // filler.
            Offer newOffer = new Offer ();
            ToOffer (newOffer, userInstallDateTime, locMapper);
            return newOffer;
        }
    }
}
