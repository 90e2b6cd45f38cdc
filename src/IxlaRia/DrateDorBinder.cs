/*
 * Registers the account-flow signals as shared instances and binds request signals to their
 * commands. The config flag EnableDrateDorService is read once while the commands are bound and
 * passed to the first four bindings. The telemetry and cheat bindings are made without that flag.
 * Registration, password login and resend-code signals are only registered as shared instances and
 * get no command binding here.
 */
namespace IxlaRia
{
    /// <summary>
    /// The account login flow: its signals are shared, and each request signal runs the command
    /// that talks to the account service.
    /// </summary>
    public class DrateDorBinder : BinderHelper
    {
        public override void BindInjections()
        {
            BindTypeToSingleton<InitiateDrateDorLoginFlowSignal>();
            BindTypeToSingleton<InitiateDrateDorRegistrationSignal>();
            BindTypeToSingleton<LoginToDrateDorWithCodeSignal>();
            BindTypeToSingleton<LoginToDrateDorWithPaswordSignal>();
            BindTypeToSingleton<ResendDrateDorAuthorizeCodeSignal>();
            BindTypeToSingleton<DrateDorRegistrationCompleteSignal>();
            BindTypeToSingleton<LogoutOfDrateDorSignal>();
            BindTypeToSingleton<EAProgressiveRegistrationTelemetrySignal>();
            BindTypeToSingleton<CheatTestRegistrationResponseSignal>();
        }

        public override void BindMediators()
        {
        }

        public override void BindCommands()
        {
            // The flag is read at binding time, so a later config change does not affect these
            // bindings.
            bool enabled = IxlaRiaConfig.Instance.GetBool(GeneralConfigKey.EnableDrateDorService);
            BindSignalToCommand<InitiateDrateDorLoginFlowSignal, InitiateDrateDorLoginFlowCommand>(enabled);
            BindSignalToCommand<LoginToDrateDorWithCodeSignal, AuthorizeDrateDorUsingCodeCommand>(enabled);
            BindSignalToCommand<DrateDorRegistrationCompleteSignal, DrateDorRegistrationCompleteCommand>(enabled);
            BindSignalToCommand<LogoutOfDrateDorSignal, LogoutOfDrateDorCommand>(enabled);
            BindSignalToCommand<EAProgressiveRegistrationTelemetrySignal, EAProgressiveRegistrationTelemetryCommand>();
            BindSignalToCommand<CheatTestRegistrationResponseSignal, CheatTestRegistrationResponseCommand>();
        }
    }

    public class LogoutOfDrateDorCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        public override void Execute()
        {
            // The logout is forwarded to the wrapper as it stands, without a callback.
            IxlaRiaWrapper.LogoutOfDrateDor();
        }
    }
}
