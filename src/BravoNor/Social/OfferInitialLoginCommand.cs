/*
 * A startup command that can hold the command chain while the player deals with login. It first
 * allows the reconciliation screen, then ends at once if social is kill-switched or the player is
 * not age compliant. Otherwise it retains itself. With no identity conflicts, it releases straight
 * away if the prompt was already seen; if not, it shows the prompt and releases when the prompt's
 * callback runs. With conflicts, it shows the reconciliation screen and waits for the outcome.
 */
using BravoNor.LocalDataStore;
using BravoNor.Utilities;
using strange.extensions.command.impl;

namespace BravoNor.Social
{
    public class SocialIdentityReconciliationSignal: strange.extensions.signal.impl.Signal<SocialIdentityReconciliationStatus>
    {
    }

    public class OfferInitialLoginCommand: Command
    {
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public SocialService SocialService { private get; set; }

        [Inject]
        public PlayerPrefsProvider PlayerPrefsProvider { private get; set; }

        [Inject]
        public ShowInitialLoginPromptSignal ShowInitialLoginPromptSignal { private get; set; }

        [Inject]
        public SocialIdentityReconciliationSignal SocialIdentityReconciliationSignal { private get; set; }

        public override void Execute()
        {
            SocialService.SetAllowIdentityReconciliationScreen(true);
            if (SocialService.IsKillSwitched()) return;
            if (!LocalDataProvider.GetLocalData().IsAgeCompliant) return;

            // Retain keeps the command alive after Execute returns, so every path below has to end
            // in Release or Fail for the chain to continue.
            Retain();

            if (!SocialService.IdentityHasConflicts())
            {
                bool hasSeenLoginPrompt = PlayerPrefsProvider.GetBool("SeenLoginPrompt", false);
                if (hasSeenLoginPrompt)
                {
                    HandleInitialLoginHandled();
                    return;
                }
                else
                    ShowInitialLoginPromptSignal.Dispatch(HandleInitialLoginHandled);

                return;   
            } 
            else
            {
                SocialIdentityReconciliationSignal.AddListener(HandleSocialIdentityReconciliation);
                SocialService.ShowIdentityReconciliationScreen();
            }
        }

        private void HandleInitialLoginHandled()
        {
            Release();
        }
        
        private void HandleSocialIdentityReconciliation(SocialIdentityReconciliationStatus newStatus)
        {
            // Statuses other than these two are ignored and leave the listener in place. A
            // restart-needed result fails the command instead of releasing it.
            switch (newStatus)
            {
                case SocialIdentityReconciliationStatus.ConflictResolvedNoRestartNeeded:
                    SocialIdentityReconciliationSignal.RemoveListener(HandleSocialIdentityReconciliation);
                    Release();
                    break;
                case SocialIdentityReconciliationStatus.ConflictResolvedRestartNeeded:
                    SocialIdentityReconciliationSignal.RemoveListener(HandleSocialIdentityReconciliation);
                    Fail();
                    break;
            }
        }
    }
}
