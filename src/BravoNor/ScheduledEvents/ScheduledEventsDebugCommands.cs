/*
 * Defines shared scheduled-event constants and builds the scheduled-events section of the debug
 * menu. ScheduledEventsDebugScopeCommand hands its entry set to the injected
 * ScheduledEventsDebugEntrySetBuilder, which adds per-event submenus, boost controls and purchase
 * shortcuts. Per-event entries shift the apparent time through
 * DebugConfig.ScheduledEventsCurrentTimeOffset, add points or flip seen flags by dispatching
 * signals, and show labels made by lambdas that read state when they run. Purchase and
 * boost-balance entries read their values once, when the entries are built, so they show the state
 * at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.Multiplayer.Networking;
using BravoNor.Purchasing;
using BravoNor.Utilities;
using CardColor = BravoNor.Engine.Components.CardColor;

namespace BravoNor.ScheduledEvents
{
    /// <summary>
    /// Keys, default values and label formats shared by scheduled-event code.
    /// </summary>
    public static class ScheduledEventsConstants
    {
        
        /// <summary>
        /// Sentinel for no event; ScheduledEventsSnapshotModel uses it as the initial
        /// LockedEventIdForCurrentGame.
        /// </summary>
        public const int INVALID_EVENT_ID = -1;
        public const float NO_MULTIPLIER_APPLIED = 0f;
        
        /// <summary>
        /// Reward lookup keys, each paired with a DEFAULT_ constant below: 15 points for each PvP
        /// mode and 5 for PvE and PvE boss wins.
        /// </summary>
        public const string GATS_CASUAL_PVP_WIN_EVENT_POINTS_REWARDS_KEY = "casualPvpWinEventPoints";
        public const string GATS_CHALLENGE_PVP_WIN_EVENT_POINTS_REWARDS_KEY = "challengePvpWinEventPoints";
        public const string GATS_RANKED_PVP_WIN_EVENT_POINTS_REWARDS_KEY = "rankedPvpWinEventPoints";
        public const string GATS_PVE_WIN_EVENT_POINTS_REWARDS_KEY = "pveWinEventPoints";
        public const string GATS_PVE_BOSS_WIN_EVENT_POINTS_REWARDS_KEY = "pveBossWinEventPoints";
        public const int DEFAULT_CHALLENGE_PVP_WIN_EVENT_POINTS_REWARDS = 15;
        public const int DEFAULT_CASUAL_PVP_WIN_EVENT_POINTS_REWARDS = 15;
        public const int DEFAULT_RANKED_PVP_WIN_EVENT_POINTS_REWARDS = 15;
        public const int DEFAULT_PVE_WIN_EVENT_POINTS_REWARDS = 5;
        public const int DEFAULT_PVE_BOSS_WIN_EVENT_POINTS_REWARDS = 5;

        /// <summary>
        /// Boost multiplier keys, paired with defaults of 2 for one match and 4 for two matches.
        /// </summary>
        public const string GATS_EVENT_BOOST_MULTIPLIER_ONE_MATCH_KEY = "eventPointBoostOneMatch";
        public const string GATS_EVENT_BOOST_MULTIPLIER_TWO_MATCHES_KEY = "eventPointBoostTwoMatches";
        public const float DEFAULT_EVENT_BOOST_MULTIPLIER_ONE_MATCH = 2f;
        public const float DEFAULT_EVENT_BOOST_MULTIPLIER_TWO_MATCHES = 4f;

        /// <summary>
        /// The custom formats take one argument through string.Format, e.g. 3 gives
        /// SCHEDULED_EVENTS_HEADER_CUSTOM_3; the default labels are the same text without a suffix.
        /// </summary>
        public const string EVENT_HUB_CUSTOM_HEADER_LABEL_FORMAT_STRING = "SCHEDULED_EVENTS_HEADER_CUSTOM_{0}";
        public const string EVENT_HUB_DEFAULT_HEADER_LABEL = "SCHEDULED_EVENTS_HEADER";
        public const string EVENT_HUB_CUSTOM_BUTTON_LABEL_FORMAT_STRING = "SCHEDULED_EVENTS_HUB_BUTTON_CUSTOM_{0}";
        public const string EVENT_HUB_DEFAULT_BUTTON_LABEL = "SCHEDULED_EVENTS_HUB_BUTTON";
        
        public static readonly CardColor[] OrderedBonusColors = {
            CardColor.Solar,
            CardColor.Hearty,
            CardColor.MegaGro,
            CardColor.Kabloom,
            CardColor.Hungry,
            CardColor.Sneaky,
            CardColor.Guardian,
            CardColor.Smarty,
            CardColor.Madcap,
            CardColor.Brainy, CardColor.Sneaky,CardColor.Guardian,CardColor.MegaGro, CardColor.Kabloom,CardColor.Hungry,CardColor.Solar,CardColor.Hearty,CardColor.Brainy,CardColor.Madcap, CardColor.Smarty,
            (CardColor)771, (CardColor)204, (CardColor)561, (CardColor)390, (CardColor)120, (CardColor)773, (CardColor)170, (CardColor)340, (CardColor)649, (CardColor)306,
            (CardColor)581, (CardColor)394, (CardColor)561, (CardColor)198, (CardColor)312, (CardColor)579, (CardColor)172, (CardColor)338, (CardColor)649, (CardColor)116,
            (CardColor)387, (CardColor)108, (CardColor)785, (CardColor)166, (CardColor)344, (CardColor)645, (CardColor)298, (CardColor)596, (CardColor)393, (CardColor)562,
            (CardColor)197, (CardColor)298, (CardColor)593, (CardColor)166, (CardColor)344, (CardColor)643, (CardColor)108, (CardColor)786, (CardColor)201, (CardColor)564,
            (CardColor)323, (CardColor)652, (CardColor)305, (CardColor)582, (CardColor)408, (CardColor)549, (CardColor)202, (CardColor)308, (CardColor)585, (CardColor)178,
            (CardColor)325, (CardColor)650, (CardColor)113, (CardColor)774, (CardColor)216, (CardColor)547, (CardColor)396, (CardColor)114, (CardColor)777, (CardColor)180,
            (CardColor)579, (CardColor)396, (CardColor)561, (CardColor)198, (CardColor)312, (CardColor)581, (CardColor)170, (CardColor)340, (CardColor)649, (CardColor)114,
            (CardColor)773, (CardColor)202, (CardColor)561, (CardColor)390, (CardColor)120, (CardColor)771, (CardColor)172, (CardColor)338, (CardColor)649, (CardColor)308
        };
    }
    
    /// <summary>
    /// Debug menu scope whose entries all come from the injected builder.
    /// </summary>
    public class ScheduledEventsDebugScopeCommand : AddDebugMenuScopeCommand
    {
        /// <summary>
        /// The injector sets this and only this class reads it, because the getter is private.
        /// </summary>
        [Inject]
        public ScheduledEventsDebugEntrySetBuilder RelevantSet
        {
            private get;
            set;
        }
        
        protected override void BuildEntries(DebugMenuEntrySet entrySet)
        {
            RelevantSet.AddEntries(entrySet);
        }
    }
    
    /// <summary>
    /// Adds scheduled-event debug entries. Its dependencies arrive through public setters with
    /// private getters, so they have to be injected before AddEntries runs.
    /// </summary>
    public class ScheduledEventsDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        [Inject]
        public EventsConfigurationDataService EventsConfigurationDataService { private get; set; }
        [Inject]
        public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }
        [Inject]
        public ScheduledEventBoostProvider ScheduledEventBoostProvider { private get; set; }
        [Inject]
        public PurchaseEventPointsUtility PurchaseEventPointsUtility { private get; set; }
        [Inject]
        public PurchaseEventBoostsTopOffUtility PurchaseEventBoostsTopOffUtility { private get; set; }
        [Inject]
        public AddEventPointsToLocalPlayerInventorySignal AddEventPointsToLocalPlayerInventorySignal { private get; set; }
        [Inject]
        public HandlePurchaseOrPopGemStoreSignal HandlePurchaseOrPopGemStoreSignal { private get; set; }
        [Inject]
        public MarkScheduledEventsAsStartedOrDoneSignal MarkScheduledEventsAsStartedOrDoneSignal { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }
        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }
        [Inject]
        public DebugConfig DebugConfig { private get; set; }
        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        
        /// <summary>
        /// Entry groups are added in a fixed order: per-event menus, then boosts, then purchase
        /// shortcuts for the current event.
        /// </summary>
        public void AddEntries( DebugMenuEntrySet entrySet )
        {
            AddScheduledEventSpecificEntries(entrySet);
            AddBoostSpecificEntries(entrySet);
            AddPurchaseEventPointsEntries(entrySet);
        }

        #region Scheduled Event
        
        private void AddScheduledEventSpecificEntries(DebugMenuEntrySet entrySet)
        {
            // Path segments carry prefixes such as 000 and ZZZ, while the text the user sees is
            // the separate label argument.
            entrySet.AddActionEntry("Scheduled Events/000ClearOverrides", "-Clear Overrides-", ClearEventOverrides);
            
            // The lambda reads the local inventory's EventPoints each time the label is produced.
            entrySet.AddInfoEntry("Scheduled Events/ZZZ000LifetimePoints",
                () => string.Format("Lifetime Points:\n{0}", PlayerInventoryHolder.GetLocalPlayerInventory().EventPoints));
            
            entrySet.AddActionEntry("Scheduled Events/ZZZ001LogSchedule", "Log Schedule", ShowEventsSchedule);
            entrySet.AddActionEntry("Scheduled Events/ZZZ002ValidateSchedule", "Validate Schedule", ValidateEventsSchedule);
            
            // sorted list of eventIds
            List<int> eventIds = ScheduledEventsUtility.GetKnownEventIdsSortedByStartTime();
            
            // Submenus exist only for ids returned when the entries are built, and any id with no
            // configuration is skipped.
            foreach( int id in eventIds )
            {
                EventConfiguration eventConfig = ScheduledEventsUtility.FindEventConfiguration( id );
                if (eventConfig == null)
                {
                    continue;
                }
                // Each closure below captures this iteration's eventConfig and localEventId, so
                // every submenu acts on its own event.
                int localEventId = id;

                // Padded node name, e.g. id 42 gives Scheduled Events/00000042.
                string nodePath = "Scheduled Events/" + GetNodeNameForEventId( localEventId );
                // Because the label is a lambda, whether this event is marked current is decided
                // when the label is produced, not at build time.
                entrySet.AddInfoEntry( nodePath, () => GetNodeLabelForEventId( eventConfig ) );
                // Both force actions only set a time offset; Clear Overrides resets it.
                entrySet.AddActionEntry( nodePath + "/001ForceJustStarted", "*Force Just Started*", () => { ForceEventJustStarted( eventConfig ); } );
                entrySet.AddActionEntry( nodePath + "/002ForceAlmostDone", "*Force Almost Done*", () => { ForceEventNearlyDone( eventConfig ); } );
                
                entrySet.AddInfoEntry( nodePath + "/100Separator", "-------");
                entrySet.AddInfoEntry( nodePath + "/101StartEndTime", () => GetStartEndTimeStringForEvent( eventConfig ) );
                entrySet.AddInfoEntry( nodePath + "/102BonusColors", () => GetBonusColorStringForEvent( eventConfig ) );
                entrySet.AddInfoEntry( nodePath + "/103RewardPayout", () => GetPayoutStringForEvent( eventConfig ) );
                
                entrySet.AddInfoEntry( nodePath + "/200Separator", "-------");
                // AlwaysRefreshLabel is set on this entry only; the lambda re-reads the earned
                // count for this event id each time it runs.
                entrySet.AddInfoEntry( nodePath + "/201EarnedPoints", () => string.Format("Earned Tickets\n{0}", ScheduledEventsUtility.GetEarnedEventPointsForEvent( eventConfig.EventId )) ).AlwaysRefreshLabel = true;
                // Fixed amounts go through the same add-points signal, keyed by this event's id.
                entrySet.AddActionEntry( nodePath + "/202Add10Points", "Add 10 tix", () =>
                {
                    AddEventPointsToLocalPlayerInventorySignal.Dispatch(new AddEventPointsConfig
                    {
                        EventId = localEventId,
                        PointsToAdd = 10
                    });
                }  );
                entrySet.AddActionEntry( nodePath + "/203Add100Points", "Add 100 tix", () =>
                {
                    AddEventPointsToLocalPlayerInventorySignal.Dispatch(new AddEventPointsConfig
                    {
                        EventId = localEventId,
                        PointsToAdd = 100
                    });
                }   );
                // The label shows the remaining count when it is produced, while the action
                // recomputes it on tap, so the two can differ if points changed in between.
                entrySet.AddActionEntry( nodePath + "/204AddEnoughPointsToFinish", () => string.Format("Add {0} tix (finish event)", ScheduledEventsUtility.GetRemainingPointsToFinishEvent(localEventId)), () =>
                {
                    AddEventPointsToFinishEvent(localEventId);
                }   );
                
                // Tapping dispatches with only MarkAsStarted set; the label reports the current
                // seen state as Yes or No.
                entrySet.AddActionEntry( nodePath + "/205Started", () => string.Format("Seen Start\n{0}", ScheduledEventsUtility.HasScheduledEventBeenSeenByPlayer(localEventId) ? "Yes" : "No"), () =>
                {
                    MarkScheduledEventsAsStartedOrDoneSignal.Dispatch(new MarkScheduledEventsAsStartedOrDoneParams
                    {
                        EventIds = new List<int>() { localEventId},
                        MarkAsStarted = true
                    });
                } );
                // Same pattern as the entry above, but with only MarkAsDone set and the wrap-up
                // seen state in the label.
                entrySet.AddActionEntry( nodePath + "/206Done", () => string.Format("Seen Wrap-up\n{0}", ScheduledEventsUtility.HasScheduledEventWrapUpBeenSeenByPlayer(localEventId) ? "Yes" : "No"), () =>
                {
                    MarkScheduledEventsAsStartedOrDoneSignal.Dispatch(new MarkScheduledEventsAsStartedOrDoneParams
                    {
                        EventIds = new List<int>() { localEventId},
                        MarkAsDone = true
                    });
                } );
                entrySet.AddActionEntry( nodePath + "/207ClearStartedAndDone", "Clear 'Seen' Values" , () => { ClearStartedAndDone(localEventId); } );
            }
        }

        /// <summary>
        /// Recomputes the shortfall at tap time. A result of zero or less dispatches nothing; e.g.
        /// a remaining count of 35 dispatches PointsToAdd = 35.
        /// </summary>
        private void AddEventPointsToFinishEvent( int eventId )
        {
            int pointsToFinishEvent = ScheduledEventsUtility.GetRemainingPointsToFinishEvent(eventId);
            if (pointsToFinishEvent <= 0)
            {
                return;
            }
            AddEventPointsToLocalPlayerInventorySignal.Dispatch(new AddEventPointsConfig
            {
                EventId = eventId,
                PointsToAdd = pointsToFinishEvent
            });
        }

        #endregion //Scheduled Event
        #region Boost
        /// <summary>
        /// The balance entry starts from CurrentBoostCount as read at build time and writes changes
        /// through SetBoostBalanceValue.
        /// </summary>
        private void AddBoostSpecificEntries(DebugMenuEntrySet entrySet)
        {
            entrySet.AddIntDataEntry("Scheduled Event Boosts/Boost Balance", ScheduledEventBoostProvider.CurrentBoostCount, SetBoostBalanceValue, false);
            entrySet.AddActionEntry("Scheduled Event Boosts/Boost Timer to 1m", SetLastRecharge);
            AddPurchaseEventBoostTopOffEntries(entrySet);
        }

        #endregion //Boost

        /// <summary>
        /// StartDate and EndDate are Unix seconds. Each date is wrapped in nobr tags so it stays on
        /// one line, with a -to- line between them.
        /// </summary>
        private string GetStartEndTimeStringForEvent(EventConfiguration eventConfig)
        {
            DateTime startDate = DateTimeUtils.UnixTimestampInSecondsToDateTime(eventConfig.StartDate);
            DateTime endDate = DateTimeUtils.UnixTimestampInSecondsToDateTime(eventConfig.EndDate);

            return string.Format("<nobr>{0}</nobr>\n-to-\n<nobr>{1}</nobr>", startDate.ToString("yyyy-MM-dd HH:mm"), endDate.ToString("yyyy-MM-dd HH:mm"));
        }

        /// <summary>
        /// Builds 'CardName @ t1,t2,...', e.g. thresholds 100, 250 and 500 give 'CardName @
        /// 100,250,500'. A card id with no card data shows as UnknownCard:id, and an empty
        /// threshold list leaves just 'CardName @ '.
        /// </summary>
        private string GetPayoutStringForEvent(EventConfiguration eventConfig)
        {
            CardData cardData = CardDataProvider.GetCardData(eventConfig.Card);
            string cardName = cardData != null ? LocalizationMapper.TranslateString(CardTextConstants.GetName(cardData.PrefabName)) : string.Format("UnknownCard:{0}", eventConfig.Card);

            StringBuilder str = new StringBuilder();
            str.AppendFormat("{0} @ ", cardName);
            for (int index = 0; index < eventConfig.Thresholds.Count; index++)
            {
                str.Append(eventConfig.Thresholds[ index ]);
                // A comma goes only between items, so none follows the last threshold.
                if (index != eventConfig.Thresholds.Count - 1)
                {
                    str.Append(",");
                }
            }
            return str.ToString();
        }
        
        /// <summary>
        /// Wraps the label in &gt;&gt;&gt; and &lt;&lt;&lt; when this event's id matches the
        /// current event, e.g. '&gt;&gt;&gt; 7 - Name &lt;&lt;&lt;'. With no current event, no
        /// label is marked.
        /// </summary>
        private string GetNodeLabelForEventId(EventConfiguration eventConfig)
        {
            EventConfiguration currentEvent = ScheduledEventsUtility.GetEventConfigurationForCurrentUtcTime();
            bool isCurrent = currentEvent != null && currentEvent.EventId == eventConfig.EventId;
                
            return string.Format("<nobr>{0}{1} - {2}{3}</nobr>", 
                isCurrent ? ">>> " : string.Empty, 
                eventConfig.EventId , eventConfig.Name,
                isCurrent ? " <<<" : string.Empty);
        }
        
        /// <summary>
        /// Undoes both force actions by setting the offset they write back to 0.
        /// </summary>
        private void ClearEventOverrides()
        {
            DebugConfig.ScheduledEventsCurrentTimeOffset = 0;
        }
        
        /// <summary>
        /// D8 zero-pads to eight digits, so names of equal length compare in numeric order as
        /// strings. Longer ids are not truncated, and a negative id keeps its minus sign.
        /// </summary>
        private string GetNodeNameForEventId( int eventId )
        {
            return eventId.ToString( "D8" );
        }

        /// <summary>
        /// Plant colors come first, one per line, and zombie colors follow with no newline after
        /// the last one. Each line opens a color tag with the color's hex value and prints the enum
        /// name. With no zombie colors, the text ends with the last plant line's newline.
        /// </summary>
        private string GetBonusColorStringForEvent(EventConfiguration eventConfig)
        {
            GetFactionSpecificColorsFromCompositeColor(ScheduledEventsUtility.GetBonusColorsForLocalUserInEvent(eventConfig), out List<CardColor> plantColors, out List<CardColor> zombieColors);

            StringBuilder str = new StringBuilder();
            foreach (CardColor plantColor in plantColors)
            {
                str.AppendFormat("<color={0}>{1}\n", plantColor.GetUnityColorForCardColor().ColorToHex(), plantColor);
            }
            for (int i = 0 ; i < zombieColors.Count ; i++)
            {
                CardColor zombieColor = zombieColors[ i ];
                bool isLast = i == zombieColors.Count - 1;
                str.AppendFormat("<color={0}>{1}{2}", zombieColor.GetUnityColorForCardColor().ColorToHex(), zombieColor, isLast ? string.Empty : "\n");
            }
            return str.ToString();
        }
        
        /// <summary>
        /// Splits a composite color into its parts through GetColors and keeps their order. Any
        /// color whose faction is not Plants goes to the zombie list.
        /// </summary>
        private static void GetFactionSpecificColorsFromCompositeColor(CardColor bonusColors, out List<CardColor> plantColors, out List<CardColor> zombieColors)
        {
            List<CardColor> colors = bonusColors.GetColors();

            plantColors = new List<CardColor>();
            zombieColors = new List<CardColor>();

            foreach (CardColor currColor in colors)
            {
                if ( currColor.GetFactionForColor() == FactionType.Plants)
                {
                    plantColors.Add(currColor);
                }
                else
                {
                    zombieColors.Add(currColor);
                }
            }
        }
        
        /// <summary>
        /// Sets the offset so that now plus offset equals StartDate, e.g. StartDate 1,000,600 and
        /// now 1,000,000 give 600. A start in the past gives a negative offset. The offset is fixed
        /// at tap time, so the shifted time keeps moving forward from there.
        /// </summary>
        private void ForceEventJustStarted(EventConfiguration eventConfig)
        {
            DateTime now = DateTimeFactory.UtcNow();
            long epochSeconds = now.ToEpochTimeSecondsInt64();
            long offsetFromUtcToForceEvent = eventConfig.StartDate - epochSeconds;
            DebugConfig.ScheduledEventsCurrentTimeOffset = offsetFromUtcToForceEvent;
        }

        /// <summary>
        /// Works like ForceEventJustStarted but aims 60 seconds before EndDate, e.g. EndDate
        /// 2,000,000 and now 1,000,000 give 999,940.
        /// </summary>
        private void ForceEventNearlyDone(EventConfiguration eventConfig)
        {
            DateTime now = DateTimeFactory.UtcNow();
            long epochSeconds = now.ToEpochTimeSecondsInt64();
            long offsetFromUtcToForceEvent = eventConfig.EndDate - epochSeconds - 60; 
            DebugConfig.ScheduledEventsCurrentTimeOffset = offsetFromUtcToForceEvent;
        }

        /// <summary>
        /// Logs the ToString output of the whole events configuration on the scheduled-events
        /// channel at warning level.
        /// </summary>
        private void ShowEventsSchedule()
        {
            EventsConfiguration eventsConfig = EventsConfigurationDataService.GetEventsConfiguration();
            ChannelLogger.LogWarning(LogChannels.SCHEDULED_EVENTS, eventsConfig.ToString());
        }

        /// <summary>
        /// Builds a new validator on each call and passes it the shared logger; this method logs
        /// only the pass or fail summary.
        /// </summary>
        private void ValidateEventsSchedule()
        {
            ScheduledEventsConfigurationValidator validator = new ScheduledEventsConfigurationValidator(ChannelLogger);
            bool configIsValid = validator.ValidateEventsConfiguration(EventsConfigurationDataService.GetEventsConfiguration());
            if (configIsValid)
            {
                ChannelLogger.LogWarning(LogChannels.SCHEDULED_EVENTS, "EventsSchedule is valid!");
            }
            else
            {
                ChannelLogger.LogWarning(LogChannels.SCHEDULED_EVENTS, "EventsSchedule is not valid! Check log.");
            }
        }

        /// <summary>
        /// Does nothing unless the local inventory has an Events entry keyed by the id's decimal
        /// string. Otherwise it dispatches one request with both flags and ClearInsteadOfSet set,
        /// so both seen values are cleared together.
        /// </summary>
        private void ClearStartedAndDone(int localEventId)
        {
            PlayerInventory localInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            if (localInventory.Events == null)
            {
                return;
            }

            string eventIdKey = localEventId.ToString();
            if (!localInventory.Events.ContainsKey(eventIdKey))
            {
                return;
            }

            MarkScheduledEventsAsStartedOrDoneParams param = new MarkScheduledEventsAsStartedOrDoneParams();
            param.EventIds.Add( localEventId );
            param.MarkAsDone = true;
            param.MarkAsStarted = true;
            param.ClearInsteadOfSet = true;
            
            MarkScheduledEventsAsStartedOrDoneSignal.Dispatch(param);
        }
        
        #region Purchase Event Points
        
        /// <summary>
        /// Adds entries only when an event is current at build time. The points needed, the sku and
        /// the target event are captured then, so the labels and the Buy It request do not follow
        /// later changes. With no sku, only the points-needed line is added.
        /// </summary>
        private void AddPurchaseEventPointsEntries( DebugMenuEntrySet entrySet )
        {
            EventConfiguration currentEvent = ScheduledEventsUtility.GetEventConfigurationForCurrentUtcTime();
            if (currentEvent == null)
            {
                return;
            }
            
            PurchaseEventPointsInfo eventPurchaseInfo = PurchaseEventPointsUtility.GetNextThresholdPurchaseInfo(currentEvent);
            entrySet.AddInfoEntry(string.Format("Scheduled Events/Purchase Points for Current Event/{0}", "Points Needed: " + eventPurchaseInfo.PointsToNextThreshold));
            if (eventPurchaseInfo.Sku == null)
            {
                return;
            }
            entrySet.AddInfoEntry(string.Format("Scheduled Events/Purchase Points for Current Event/{0}", "Sku offered: " + eventPurchaseInfo.Sku.Id));
            entrySet.AddActionEntry(string.Format("Scheduled Events/Purchase Points for Current Event/{0}", "Buy It"), () =>
            {
                // EventId is sent as the id's string form; the top-off request further down
                // carries no EventId.
                PurchaseRequest request = new PurchaseRequest
                {
                    PlatformSkuId = eventPurchaseInfo.Sku.Id,
                    EventId = currentEvent.EventId.ToString()
                };
                HandlePurchaseOrPopGemStoreSignal.Dispatch(request);
            });
        }

        #endregion //Purchase Event Points
        
        #region Purchase Event Boosts Top Off

        /// <summary>
        /// Turns an absolute target into a delta, e.g. current 3 and target 5 add 2, while target 1
        /// passes -2.
        /// </summary>
        private void SetBoostBalanceValue(int newAmt)
        {
            int boostCountDelta = newAmt - ScheduledEventBoostProvider.CurrentBoostCount;
            ScheduledEventBoostProvider.AddBoosts(boostCountDelta);
        }
        
        /// <summary>
        /// Backdates the last charge to RechargeHours ago plus one minute. With RechargeHours 4 at
        /// 12:00, it becomes 08:01, so a full recharge period ends at 12:01.
        /// </summary>
        public void SetLastRecharge()
        {
            DateTime time = DateTimeFactory.UtcNow().AddHours(-ScheduledEventBoostProvider.RechargeHours).AddMinutes(1);
            
            ScheduledEventBoostProvider.SetLastCharge(time);
        }
        
        /// <summary>
        /// Follows the event-points purchase entries: quantity and sku are read once at build time,
        /// and with no sku only the quantity line is added.
        /// </summary>
        private void AddPurchaseEventBoostTopOffEntries( DebugMenuEntrySet entrySet )
        {
            EventTopOffPurchaseInfo purchaseInfo = PurchaseEventBoostsTopOffUtility.GetTopOffPurchaseInfo();
            entrySet.AddInfoEntry(string.Format("Scheduled Event Boosts/Purchase Event Boosts Top Off/{0}", "Boosts to purchase: " + purchaseInfo.QuantityNeeded));
            if (purchaseInfo.Sku == null)
            {
                return;
            }
            entrySet.AddInfoEntry(string.Format("Scheduled Event Boosts/Purchase Event Boosts Top Off/{0}", "Sku offered: " + purchaseInfo.Sku.Id));
            entrySet.AddActionEntry(string.Format("Scheduled Event Boosts/Purchase Event Boosts Top Off/{0}", "Buy It"), () =>
            {
                PurchaseRequest request = new PurchaseRequest
                {
                    PlatformSkuId = purchaseInfo.Sku.Id
                };
                HandlePurchaseOrPopGemStoreSignal.Dispatch(request);
            });
        }
        
        #endregion //Purchase Event Boosts Top Off
    }
}
