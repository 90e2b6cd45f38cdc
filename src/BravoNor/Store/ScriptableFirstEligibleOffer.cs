/*
 * Asset for a first-eligible offer that holds an ordered list of other offer assets and turns them
 * into a FirstEligibleOffer. Conversion is recursive: each child asset's own ToOffer runs with the
 * same install date and localization mapper.
 */
using System;
using System.Collections.Generic;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Store
{

    [CreateAssetMenu(fileName = "FirstEligibleOffer", menuName = "Store/First Eligible Offer", order = 3)]
    public class ScriptableFirstEligibleOffer : ScriptableOffer
    {
        public List<ScriptableOffer> Offers;

        public override string ToString()
        {
            return $"{base.ToString()}, Offers: {Offers}";
        }

        private void ToOffer(FirstEligibleOffer inOffer, DateTime userInstallDateTime, LocalizationMapper locMapper)
        {
            base.ToOffer(inOffer, userInstallDateTime, locMapper);

            List<Offer> offers = new List<Offer>();
            // A new list is built on each conversion and keeps the children in the order the asset
            // lists them.
            for (int i = 0; i < Offers.Count; i++)
            {
                offers.Add(Offers[i].ToOffer(userInstallDateTime, locMapper));
            }
            inOffer.Offers = offers;
        }

        /// <summary>
        /// The public entry point creates the concrete FirstEligibleOffer, then the private
        /// overload fills in the base fields and the converted children.
        /// </summary>
        public override Offer ToOffer(DateTime userInstallDateTime, LocalizationMapper locMapper)
        {
            FirstEligibleOffer result = new FirstEligibleOffer();
            ToOffer(result, userInstallDateTime, locMapper);
            return result;
        }
    }
}
