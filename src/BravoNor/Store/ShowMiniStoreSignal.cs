/*
 * Declares the signal that opens the mini store and the request config it carries to
 * ShowMiniStoreCommand.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.UI;
using strange.extensions.signal.impl;
using ValidationAndParsing;

namespace BravoNor.Store {

    /// <summary>
    /// The signal to show a mini store.
    /// </summary>
    public class ShowMiniStoreSignal : Signal<MiniStoreRequestConfig> { }

    public class MiniStoreRequestConfig {
        public IList<string> OfferIds;
        public string TitleLocalizationKey;
        public CopernicusGameCurrencySource GameCurrencyConsumedSource = CopernicusGameCurrencySource.Purchase;
        /// <summary>
        /// Null keeps the screen's own value when the mini store is opened.
        /// </summary>
        public UIBehaviorEntrySource? ScreenEntrySource;
        public UIBehaviorType? UIBehaviorType;
    }
}
