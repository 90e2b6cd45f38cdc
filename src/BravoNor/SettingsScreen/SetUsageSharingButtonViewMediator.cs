/*
 * Connects a settings button to the usage-sharing choice. The mediator subscribes to the view's
 * click signal on register and unsubscribes on remove. Each click stores the view's EnableSharing
 * value in local data, persists it, and then brings analytics and telemetry in line with it.
 */
using BravoNor.SettingsScreen;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.LocalDataStore;
using strange.extensions.mediation.impl;

namespace BravoNor.SettingsScreen
{
    public class SetUsageSharingButtonViewMediator : Mediator
    {
        #region Injections
        [Inject]
        public SetUsageSharingButtonView View { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public InitializeCopernicusSignal InitializeCopernicusSignal { private get; set; }

        [Inject]
        public BravoNor.Application.NimbleTelemetry NimbleTelemetry { private get; set; }
        #endregion

        #region Lifecycle

        public override void OnRegister()
        {
            // The same method reference is removed in OnRemove, so the view's signal stops calling
            // this mediator once it is removed.
            View.ButtonClickedSignal.AddListener(HandleButtonClick);
        }

        public override void OnRemove()
        {
            View.ButtonClickedSignal.RemoveListener(HandleButtonClick);
        }

        #endregion

        /// <summary>
        /// The screen is popped first, then the choice is saved. Analytics is re-initialised and
        /// telemetry toggled so both match the new setting.
        /// </summary>
        private void HandleButtonClick()
        {
            ScreenLoader.PopScreen();
            // EnableSharing is read from the view here and again for telemetry, so the stored
            // setting and the telemetry switch both follow the same flag.
            LocalDataProvider.GetLocalData().EnableUsageSharing = View.EnableSharing;
            LocalDataProvider.PersistLocalData();
            // Dispatched only after the new value is saved.
            this.InitializeCopernicusSignal.Dispatch();
            this.NimbleTelemetry.SetEnabled(View.EnableSharing);
        }
    }
}
