/*
 * A timed command whose work is a single call asking SocialService to notify about the stored
 * identity reconciliation history.
 */
using BravoNor.Application;

public class FetchIdentityReconciliationHistoryFromLocalDataCommand : TimedCommand
{
    [Inject]
    public BravoNor.Social.SocialService SocialService { private get; set; }

    protected override void OnExecute()
    {
        SocialService.NotifyAboutIdentityReconciliationHistory();
    }
}
