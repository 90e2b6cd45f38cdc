/*
 * Fetches the player's own Facebook info and their friends' info through IxlaRiaWrapper, then
 * turns each result into a signal. StartFetchFacebookInfoCommand dispatches both fetch signals one
 * after the other. Each fetch command reports success on its own signal, and both report failure
 * on the one shared SecondaryAuthenticatorDataFetchUnsuccessfulSignal. The Process commands relay
 * success onward to the user-data and friends-fetched signals, and InvalidateFacebookInfoCommand
 * asks for the friends database to be invalidated.
 */
using NimbleCommands;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class FetchFacebookUserInfoSucceededSignal : Signal { }

    public class FetchFacebookFriendsInfoSucceededSignal : Signal { }

    /// <summary>
    /// After a Facebook login, the player's own info and then their friends' info are fetched.
    /// </summary>
    public class StartFetchFacebookInfoCommand : Command
    {
        [Inject]
        public FetchFacebookUserInfoSignal FetchFacebookUserInfoSignal { private get; set; }

        [Inject]
        public FetchFacebookFriendsInfoSignal FetchFacebookFriendsInfoSignal { private get; set; }

        public override void Execute()
        {
            FetchFacebookUserInfoSignal.Dispatch();
            // The friends fetch is started right after the user fetch, not from its result
            // callback, so neither fetch depends on the other.
            FetchFacebookFriendsInfoSignal.Dispatch();
        }
    }

    public class FetchFacebookUserInfoCommand : Command
    {
        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        [Inject]
        public FetchFacebookUserInfoSucceededSignal FetchFacebookUserInfoSucceededSignal { private get; set; }

        [Inject]
        public SecondaryAuthenticatorDataFetchUnsuccessfulSignal SecondaryAuthenticatorDataFetchUnsuccessfulSignal { private get; set; }

        public override void Execute()
        {
            // Success dispatches the user-info signal, and any other status dispatches the shared
            // failure signal.
            IxlaRiaWrapper.RequestFacebookUserInfo(status =>
            {
                if (status == NimbleCommandStatus.Success)
                {
                    FetchFacebookUserInfoSucceededSignal.Dispatch();
                }
                else
                {
                    SecondaryAuthenticatorDataFetchUnsuccessfulSignal.Dispatch();
                }
            });
        }
    }

    public class FetchFacebookFriendsInfoCommand : Command
    {
        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        [Inject]
        public FetchFacebookFriendsInfoSucceededSignal FetchFacebookFriendsInfoSucceededSignal { private get; set; }

        [Inject]
        public SecondaryAuthenticatorDataFetchUnsuccessfulSignal SecondaryAuthenticatorDataFetchUnsuccessfulSignal { private get; set; }

        public override void Execute()
        {
            // Any status other than Success goes to the same failure signal as the user fetch,
            // which carries no argument, so listeners cannot tell which fetch failed.
            IxlaRiaWrapper.RequestFacebookFriendsInfo(status =>
            {
                if (status == NimbleCommandStatus.Success)
                {
                    FetchFacebookFriendsInfoSucceededSignal.Dispatch();
                }
                else
                {
                    SecondaryAuthenticatorDataFetchUnsuccessfulSignal.Dispatch();
                }
            });
        }
    }

    public class ProcessFBUserInfoCommand : Command
    {
        [Inject]
        public UserDataFetchForSecondaryAuthenticatorSuccessSignal UserDataFetchForSecondaryAuthenticatorSuccessSignal { private get; set; }

        public override void Execute()
        {
            // Relays the user-info result to the secondary-authenticator success signal without
            // reading any data.
            UserDataFetchForSecondaryAuthenticatorSuccessSignal.Dispatch();
        }
    }

    public class ProcessFBFriendsInfoCommand : Command
    {
        [Inject]
        public OnFacebookFriendsFetchedSignal OnFacebookFriendsFetchedSignal { private get; set; }

        public override void Execute()
        {
            // Relays the friends result to the friends-fetched signal without reading any data.
            OnFacebookFriendsFetchedSignal.Dispatch();
        }
    }

    /// <summary>
    /// Facebook info is dropped with the friends it brought in.
    /// </summary>
    public class InvalidateFacebookInfoCommand : Command
    {
        [Inject]
        public InvalidateFriendsDatabaseSignal InvalidateFriendsDatabaseSignal { private get; set; }

        public override void Execute()
        {
            // Only the invalidate signal is dispatched; any other Facebook-specific data is left
            // as it is.
            InvalidateFriendsDatabaseSignal.Dispatch();
        }
    }
}
