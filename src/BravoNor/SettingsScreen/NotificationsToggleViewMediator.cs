/*
 * Binds the notifications toggle to the stored SendNotifications flag. The toggle starts from the
 * saved value, each change is written and persisted at once, and the toggle is hidden when
 * DefineReader reports Windows.
 */
using BravoNor.SettingsScreen;
using BravoNor.LocalDataStore;
using strange.extensions.mediation.impl;

namespace BravoNor.SettingsScreen
{
    public class NotificationsToggleViewMediator : Mediator
    {
        [Inject]
        public NotificationsToggleView View { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        public override void OnRegister()
        {
            View.ToggleChangedSignal.AddListener(ChangeNotifcationsSetting);
            View.SetToggleValue(LocalDataProvider.GetLocalData().SendNotifications);
            View.SetEnabled(!Application.DefineReader.GetInstance().IsWindows(true));
        }

        public override void OnRemove()
        {
            View.ToggleChangedSignal.RemoveListener(ChangeNotifcationsSetting);
        }

        private void ChangeNotifcationsSetting(bool value)
        {
            LocalDataProvider.GetLocalData().SendNotifications = value;
            LocalDataProvider.PersistLocalData();
        }
    }
}
