/*
 * A timed command whose work is a single call asking SocialService to notify about cached friends
 * information.
 */
using BravoNor.Application;

public class FetchFriendsInformationCacheFromLocalDataCommand : TimedCommand
{
    [Inject]
    public BravoNor.Social.SocialService SocialService { private get; set; }

    protected override void OnExecute()
    {
        SocialService.NotifyAboutFriendsInformationCache();
    }
}
