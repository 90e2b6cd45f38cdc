/*
 * Registers the authentication wiring for the IxlaRia context. The four login and logout result
 * signals become singletons so every injected user shares one instance. The three request signals
 * are each bound to a command that runs when that signal is dispatched.
 */
using NimbleCommands;
namespace IxlaRia
{
	public class AuthenticatorBinder : BinderHelper
	{
		public AuthenticatorBinder()
		{
		}

		public override void BindInjections()
		{
			BindTypeToSingleton<LoginToFacebookSignalSuccessful>();
			BindTypeToSingleton<LoginToFacebookSignalFailed>();
			BindTypeToSingleton<LogoutFromFacebookSignal>();
			BindTypeToSingleton<LogoutFromFacebookSignalSuccessful>();
		}

		public override void BindMediators()
		{

		}

		public override void BindCommands()
		{
			BindSignalToCommand<InitializeNimbleIdentitySignal, InitializeNimbleIdentityCommand>();
			BindSignalToCommand<LoginToFacebookSignal, LoginToFacebookCommand>();
			BindSignalToCommand<LogoutFromFacebookSignal, LogoutFromFacebookCommand>();
		}
	}

}
