/*
 * Wires secondary-authenticator and conflict-resolution signals. BindInjections makes nine signals
 * singletons so dispatchers and listeners share instances. BindCommands maps ten signals to
 * commands through BinderHelper's sequenced binding, where each target command runs after its
 * LogCommand. Four of the login and logout signals appear in both methods, so they can be injected
 * as well as trigger commands.
 */
namespace IxlaRia
{
    public class SecondaryAuthenticatorBinder : BinderHelper
    {
        public override void BindInjections()
        {
            // Binding these as singletons lets any class inject the same instance and dispatch it.
            BindTypeToSingleton<StartedLoginToSecondaryAuthenticatorSignal>();
            BindTypeToSingleton<LoginToSecondaryAuthenticatorFailedSignal>();
            BindTypeToSingleton<LoginToSecondaryAuthenticatorSuccessfulSignal>();
            // IxlaRiaClientDispatcher listens to these two conflict signals and the history save
            // signal.
            BindTypeToSingleton<ConflictResolveWithIdentityChangeSignal>();
            BindTypeToSingleton<ConflictResolveWithoutIdentityChangeSignal>();
            BindTypeToSingleton<SaveToIdentityReconciliationHistorySignal>();
            BindTypeToSingleton<OnIdentityReconciliationHistoryFetchedSignal>();
            BindTypeToSingleton<UserDataFetchForSecondaryAuthenticatorSuccessSignal>();
            BindTypeToSingleton<LogoutFomSecondaryAuthenticatorSuccessfulSignal>();
        }

        public override void BindMediators()
        {
        }

        public override void BindCommands()
        {
            // Every call uses the overload without a feature flag, so all ten commands are bound
            // unconditionally, each one sequenced after its LogCommand.
            BindSignalToCommand<StartFetchFacebookInfoSignal, StartFetchFacebookInfoCommand>();
            BindSignalToCommand<InvalidateFacebookInfoSignal, InvalidateFacebookInfoCommand>();
            BindSignalToCommand<FetchFacebookUserInfoSignal, FetchFacebookUserInfoCommand>();
            BindSignalToCommand<FetchFacebookFriendsInfoSignal, FetchFacebookFriendsInfoCommand>();
            BindSignalToCommand<FetchFacebookUserInfoSucceededSignal, ProcessFBUserInfoCommand>();
            BindSignalToCommand<FetchFacebookFriendsInfoSucceededSignal, ProcessFBFriendsInfoCommand>();
            BindSignalToCommand<StartedLoginToSecondaryAuthenticatorSignal, StartedLoginToSecondaryAuthenticatorCommand>();
            BindSignalToCommand<LoginToSecondaryAuthenticatorFailedSignal, LoginToSecondaryAuthenticatorFailedCommand>();
            BindSignalToCommand<LoginToSecondaryAuthenticatorSuccessfulSignal, LoginToSecondaryAuthenticatorSuccessfulCommand>();
            BindSignalToCommand<LogoutFomSecondaryAuthenticatorSuccessfulSignal, LogoutFomSecondaryAuthenticatorSuccessfulCommand>();
        }
    }
}
