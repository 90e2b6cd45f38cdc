/*
 * Routes native-ad actions from a payload's "action" entry, written as "Type:Argument", to game
 * signals. Purchase and OpenScreen dispatch StartOneClickPurchaseSignal or ShowScreenSignal with
 * the argument. Rate dispatches RateUsAdClickedSignal and then passes a rewritten payload to
 * DefaultHandler. Any other payload goes unchanged to DefaultHandler, which must be set before
 * HandleAction is first called.
 */
using strange.extensions.signal.impl;
using System;
using System.Collections;
using LanroNix.DraperClient;

namespace BravoNor.Draper
{
    public class StartOneClickPurchaseSignal : Signal<string> { }

    public class ShowScreenSignal: Signal<string> { }

    public class HeroesNativeAdProviderActionDelegatee
    {
        [Inject]
        public StartOneClickPurchaseSignal StartOneClickPurchaseSignal { private get; set; }
        [Inject]
        public ShowScreenSignal ShowScreenSignal { private get; set; }

        [Inject]
        public RateUsAdClickedSignal RateUsAdClickedSignal { private get; set; }

        private const string ACTION_TYPE_SEPARATOR = ":";
        private const string ACTION_PAYLOAD_KEY = "action";

        private const string PURCHASE_ACTION_TYPE = "Purchase";
        private const string OPEN_SCREEN_ACTION_TYPE = "OpenScreen";
        private const string RATE_US_ACTION_TYPE = "Rate";

        public DraperNativeCanvasAdProvider.HandleActionDelegate DefaultHandler { private get; set; }

        /// <summary>
        /// Only a string value with a separator after at least one character is split, and only at
        /// the first colon. "OpenScreen:a:b" gives type "OpenScreen" and argument "a:b". A
        /// non-string value becomes empty, and a value such as ":x" has the separator at index 0,
        /// so both fall through to DefaultHandler.
        /// </summary>
        public void HandleAction(Hashtable payload, bool actionNeedsHandling)
        {
            //"action" : "Purchase:$1"
            if (payload.Contains(ACTION_PAYLOAD_KEY))
            {
                var actionKey = payload[ACTION_PAYLOAD_KEY] as string ?? string.Empty;
                var separatorIndex = actionKey.IndexOf(ACTION_TYPE_SEPARATOR, StringComparison.InvariantCulture);
                if(separatorIndex > 0){
                    var actionType = actionKey.Substring(0, separatorIndex);
                    var actionArg  = actionKey.Substring(separatorIndex + 1);
                    HandleCustomAction(actionNeedsHandling, actionType, actionArg, payload);
                    return;
                }
            }
            DefaultHandler(payload, actionNeedsHandling);
        }

        /// <summary>
        /// actionNeedsHandling gates the Purchase and Rate signals. OpenScreen dispatches
        /// regardless of it. Purchase and OpenScreen never reach DefaultHandler.
        /// </summary>
        private void HandleCustomAction(bool actionNeedsHandling, string actionType, string actionArg, Hashtable payload)
        {
            switch (actionType)
            {
                case (PURCHASE_ACTION_TYPE):
                    if (actionNeedsHandling)
                    {
                        StartOneClickPurchaseSignal.Dispatch(actionArg);
                    }
                    break;
                case (OPEN_SCREEN_ACTION_TYPE):
                    ShowScreenSignal.Dispatch(actionArg);
                    break;
                case (RATE_US_ACTION_TYPE):
                    if (actionNeedsHandling)
                    {
                        RateUsAdClickedSignal.Dispatch();
                    }
                    // Pass the action (scope of the user's "Rate Us" request --- App, Game or both) to the Draper.
                    payload[ACTION_PAYLOAD_KEY] = actionArg;

                    DefaultHandler(payload, actionNeedsHandling);
                    break;
                default:
                    DefaultHandler(payload, actionNeedsHandling);
                    break;
            }
        }
    }
}
