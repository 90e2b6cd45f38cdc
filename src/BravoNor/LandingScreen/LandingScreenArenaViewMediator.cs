/*
 * Connects the arena view to app signals: a click on the view dispatches ShowPVPSignal, and the
 * locked and unlocked signals drive the view's animator. On registration it also pushes the
 * current rank profile data once. OnRemove removes the same three listeners that OnRegister adds,
 * so a removed view no longer reacts.
 */
using BravoNor.PVP;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.LandingScreen
{
    public class LandingScreenArenaViewMediator : Mediator
    {
        [Inject]
        public LandingScreenArenaView View { private get; set; }

        [Inject]
        public ShowArenaAsLockedSignal ShowArenaAsLockedSignal { private get; set; }

        [Inject]
        public ShowArenaAsUnlockedSignal ShowArenaAsUnlockedSignal { private get; set; }

        [Inject]
        public ShowPVPSignal ShowPvpSignal { private get; set; }

        [Inject]
        public PvpRankViewDataProvider RankDataProvider { private get; set; }

        public override void OnRegister()
        {
            View.ButtonClickedSignal.AddListener(HandleButtonClicked);
            // The lock state is not read at registration; the view changes only when one of these
            // signals is dispatched after this point.
            ShowArenaAsLockedSignal.AddListener(HandleShowArenaAsLocked);
            ShowArenaAsUnlockedSignal.AddListener(HandleShowArenaAsUnlocked);

            // Sets rank data once here; this mediator does not refresh it later.
            View.SetRankData(RankDataProvider.GetCurrentProfileData());
        }

        public override void OnRemove()
        {
            View.ButtonClickedSignal.RemoveListener(HandleButtonClicked);
            ShowArenaAsLockedSignal.RemoveListener(HandleShowArenaAsLocked);
            ShowArenaAsUnlockedSignal.RemoveListener(HandleShowArenaAsUnlocked);
        }

        private void HandleShowArenaAsUnlocked()
        {
            View.ShowAsUnlocked();
        }

        private void HandleShowArenaAsLocked()
        {
            View.ShowAsLocked();
        }

        private void HandleButtonClicked()
        {
            ShowPvpSignal.Dispatch();
        }
    }
}
