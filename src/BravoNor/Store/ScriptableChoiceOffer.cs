/*
 * Editor-created asset that describes a choice offer. At runtime it is converted into a
 * ChoiceOffer that carries the SKU ids and a freshly translated list of SKU names.
 */
using System;
using System.Collections.Generic;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Store
{
    [CreateAssetMenu(fileName = "ChoiceOffer", menuName = "Store/Choice Offer", order = 2)]
    public class ScriptableChoiceOffer : ScriptableOffer
    {
        public List<string> SkuIds;

        public List<string> SkuNames;

        public override string ToString()
        {
            return $"{base.ToString()}, SkuIds: {SkuIds}, SkuNames: {SkuNames}";
        }

        private void ToOffer(ChoiceOffer inOffer, DateTime userInstallDateTime, LocalizationMapper locMapper)
        {
            base.ToOffer(inOffer, userInstallDateTime, locMapper);
            // The list is assigned by reference, so the resulting offer and the asset share the
            // same SkuIds list.
            inOffer.SkuIds = SkuIds;
            inOffer.SkuNames = new List<string>();
            // Each name is translated in turn and appended, so the translated list keeps the
            // asset's order.
            for (int i = 0; i < SkuNames.Count; i++)
            {
                inOffer.SkuNames.Add(locMapper.TranslateString(SkuNames[i]));
            }
        }

        /// <summary>
        /// The public entry point creates the concrete ChoiceOffer, then the private overload fills
        /// in the base fields and the choice fields.
        /// </summary>
        public override Offer ToOffer(DateTime userInstallDateTime, LocalizationMapper locMapper)
        {
            ChoiceOffer result = new ChoiceOffer();
            ToOffer(result, userInstallDateTime, locMapper);
            return result;
        }
    }
}
