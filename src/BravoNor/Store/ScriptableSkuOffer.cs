using System;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Store {
    /// <summary>
    /// A scriptable offer specific to a store SKU.
    /// To create an instance of this scriptable object, right click on the project window in the Unity Editor, then
    /// "Create/Store/SKU Offer".
    /// Fill in the relevant details for the offer. Make sure that the SkuID is valid.
    /// </summary>
    [CreateAssetMenu (fileName = "SkuOffer", menuName = "Store/SKU Offer", order = 1)]
    public class ScriptableSkuOffer : ScriptableOffer
    {
        public string SkuId;

        public override string ToString () {
            return string.Format ("{0}, SkuId: {1}", base.ToString (), SkuId);
        }

        /// <summary>
        /// Translates the ScriptableOffer into an Offer using the localization mapper.
        /// This is used when you only have the mapper for local data, like for <see cref="ScriptableSkuOffer"/>.
        /// </summary>
        /// <param name="inOffer">SkuOffer to be filled in.</param>
        /// <param name="userInstallDateTime">Time the user installed the game, if the scriptable offer has an
        /// expiration configured to be the time since installation.
        /// Will be ignored if this offer has a fixed expiration time (and the default expiration type).</param>
        /// <param name="locMapper">Mapper for list between localization strings.
        /// Converts string keys data scripted offers into localized data.</param>
        private void ToOffer(SkuOffer inOffer, DateTime userInstallDateTime, LocalizationMapper locMapper) {
            // Fills the shared fields first, then adds the SKU id.
            base.ToOffer ((Offer)inOffer, userInstallDateTime, locMapper);
            inOffer.SkuId = SkuId;
        }

        /// <summary>
        /// Translates the ScriptableSkuOffer into an SkuOffer using the localization mapper.
        /// This is used when you only have the mapper for local data, like for <see cref="ScriptableSkuOffer"/>.
        /// </summary>
        /// <param name="userInstallDateTime">Time the user installed the game, if the scriptable offer has an
        /// expiration configured to be the time since installation.
        /// Will be ignored if this offer has a fixed expiration time (and the default expiration type).</param>
        /// <param name="locMapper">Mapper for list between localization strings.
        /// Converts string keys data scripted offers into localized data.</param>
        public override Offer ToOffer (DateTime userInstallDateTime, LocalizationMapper locMapper) {
            // Creates a SkuOffer so the returned Offer carries SkuId.
            SkuOffer newOffer = new SkuOffer ();
            ToOffer (newOffer, userInstallDateTime, locMapper);
            return newOffer;
        }
    }
}
