/*
 * Fills the info screen's two optional text fields once, when the mediator registers, and pops the
 * screen when the view signals dismiss. Each text is made by translating its field's key into a
 * format string and then filling it with values from ScheduledEventsUtility or the local player's
 * inventory. The dismiss listener is added in OnRegister and removed in OnRemove.
 */
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Inventory;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.ScheduledEvents
{
    /// <summary>
    /// Mediator for the info screen: fills in the payout and lifetime text from localized format
    /// strings.
    /// </summary>
    public class ScheduledEventInfoScreenMediator : Mediator
    {
        [Inject]
        public ScheduledEventInfoScreenView View { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public StringFormatter StringFormatter { private get; set; }

        /// <summary>
        /// The texts are set only here, so they do not change if points change while the screen
        /// stays open.
        /// </summary>
        public override void OnRegister()
        {
            View.DismissSignal.AddListener(HandleDismiss);
            UpdateTicketPayoutText();
            UpdateLifetimeTicketText();
        }
        
        public override void OnRemove()
        {
            View.DismissSignal.RemoveListener(HandleDismiss);
        }

        private void UpdateTicketPayoutText()
        {
            // Each text field may be unassigned in the layout; when it is null, its update is
            // skipped.
            if (View.TicketPayoutText != null)
            {
                string textFmt = LocalizationMapper.TranslateString(View.TicketPayoutText.Key);
                // The format string gets four values in this order: PvE points, ranked PvP points,
                // single-type multiplier, two-type multiplier.
                var basePveChestPoints = ScheduledEventsUtility.GetBaseEventPointsForPveGame(false);
                var basePvpChestPoints = ScheduledEventsUtility.GetBaseEventPointsForPvpGame(PvpMode.Ranked);
                // These are the same multipliers that the hub screen shows on its bonus labels.
                var baseWeaknessPoints = ScheduledEventsUtility.GetEventPointMultiplier(1);
                var baseTwoTypeWeaknessPoints = ScheduledEventsUtility.GetEventPointMultiplier(2);
                // string.Format throws a FormatException if the translated string uses an index
                // above {3}; placeholders it leaves out are simply not shown.
                string text = string.Format(textFmt, basePveChestPoints, basePvpChestPoints, baseWeaknessPoints, baseTwoTypeWeaknessPoints);
                View.TicketPayoutText.SetText(text);
            }
        }

        private void UpdateLifetimeTicketText()
        {
            if (View.LifetimeTicketsText != null)
            { 
                string lifetimeTicketTextFmt = LocalizationMapper.TranslateString(View.LifetimeTicketsText.Key);
                // Lifetime total from the inventory, not points earned in one event.
                int lifetimeEventPoints = PlayerInventoryHolder.GetLocalPlayerInventory().EventPoints;
                // The lifetime total is formatted with FormatAsStoreNumber before it goes into
                // {0}.
                string text = string.Format(lifetimeTicketTextFmt, StringFormatter.FormatAsStoreNumber(lifetimeEventPoints));
                View.LifetimeTicketsText.SetText(text);
            }
        }

        private void HandleDismiss()
        {
            ScreenLoader.PopScreenByName("ScheduledEventInfo");
        }
    }
}
