/*
 * Wires the bootstrap part of the program into the dependency injection container. BindInjections
 * registers the bootstrap controller, the shared lifecycle signals and the local databases by
 * calling BindTypeToSingleton. BindCommands maps each signal to the command or commands it
 * triggers, so dispatching a signal drives the flow: identity start, service setup, failure,
 * retry, social flow and completion. Some bindings depend on the platform, as reported by
 * DefineReader.
 */
namespace IxlaRia
{
	/// <summary>
	/// 	This is the binder for bootstrap namespace, it contains all the injections, command bindings and mediator
	///  bindings in the component space of 'Bootstrap'.
	/// </summary>
	public class BootstrapBinder : BinderHelper
	{
		/// <summary>
		///	This contains the binding for injections used in Bootstrap namespace.
		/// </summary>
		public override void BindInjections()
		{
			// BootstrapInitiateCommand, BootstrapDoneCommand and StartSocialFlowCommand all inject
			// this controller, so its connecting flag and retry counters only carry from one
			// command to the next if they receive the same instance.
			BindTypeToSingleton<BootstrapController>();
			
			// This signal is also bound to FetchCoppaInfoCommand in BindCommands, so dispatching
			// it reads the birthdate and updates the COPPA flag.
			BindTypeToSingleton<OnNimbleInitializeInvokedSignal>();
			BindTypeToSingleton<OnNimbleInitializeFailedWithoutIdentitySignal>();

			BindTypeToSingleton<NimbleNexusReadySignal>();

			BindTypeToSingleton<MessagingServiceConnectedSignal>();
			BindTypeToSingleton<PresenceServiceConnectedSignal>();
			BindTypeToSingleton<FriendNotificationsConnectedSignal>(); 
			
			InjectDatabases();
		}

		private void InjectDatabases()
		{
			BindTypeToSingleton<FriendsDatabase>();
			BindTypeToSingleton<InvitationsDatabase>();
			BindTypeToSingleton<ChatLogDatabase>();
			BindTypeToSingleton<InboxDatabase>();
		}


		/// <summary>
		/// This allows us to bind signals to commands.
		/// </summary>
		public override void BindCommands()
		{
			// Called first so the identity-flow bindings exist before any service bindings.
			SetupBootflowBindings();

			BindSignalToCommand<CustomMessageServiceSetupSignal, CustomMessageServiceSetupCommand> ();
			BindSignalToCommand<SetupMessagingServiceFailedSignal, CustomMessageServiceSetupFailedCommand> ();
			// The controller dispatches these retry signals after its growing delay, starting at
			// 0.5 s and then 0.75 s, 1.125 s and so on.
			BindSignalToCommand<RetrySetupMessagingServiceSignal, CustomMessageServiceSetupRetryCommand> ();

			BindSignalToCommand<PresenceServiceSetupSignal, PresenceServiceSetupCommand> ();
			BindSignalToCommand<SetupPresenceServiceFailedSignal, PresenceServiceSetupFailedCommand> ();
			BindSignalToCommand<RetrySetupPresenceServiceSignal, PresenceServiceSetupRetryCommand> ();

			BindSignalToCommand<FriendNotificationsServiceSetupSignal, FriendNotificationsServiceSetupCommand> ();
			BindSignalToCommand<SetupFriendNotificationsServiceFailedSignal, FriendNotificationsServiceSetupFailedCommand> ();
			BindSignalToCommand<RetrySetupFriendNotificationsSignal, FriendNotificationsServiceSetupRetryCommand> ();
			// The inbox retry signal runs the connect command directly.
			BindSignalToCommand<RetrySetupInboxNotificationsSignal, InboxNotificationServiceConnectCommand > ();

			// The age-gate binding in SetupBootflowBindings also runs FetchCoppaInfoCommand.
			BindSignalToCommand<OnNimbleInitializeInvokedSignal, FetchCoppaInfoCommand> ();
			BindSignalToCommand<UpdateNexusStatusSignal, UpdateNexusStatusCommand> ();

			// StartSocialFlowCommand dispatches the enabled setup signals one at a time and always
			// dispatches BootstrapDoneSignal last.
			BindSignalToCommand<StartSocialFlowSignal, StartSocialFlowCommand> ();
			BindSignalToCommand<StartDisabledSocialFlowSignal, BootstrapSocialDisabledDoneCommand> ();

			// BootstrapDoneCommand clears the controller's connecting flag before it fetches
			// friends, broadcasts presence and caches the identity.
			BindSignalToCommand<BootstrapDoneSignal, BootstrapDoneCommand> ();

			// The Origin error binding exists only when IsWindows(true) returns true.
			if (BravoNor.Application.DefineReader.GetInstance().IsWindows(true))
				BindSignalToCommand<BravoNor.Origin.OriginErrorSignal, BravoNor.Origin.ShowOriginErrorCommand>();
		}

		private void SetupBootflowBindings()
		{
			BravoNor.Application.DefineReader defineReader = BravoNor.Application.DefineReader.GetInstance();
			// The editor is checked first, so an editor running on Windows gets the editor
			// initializer. BootstrapInitiateCommand is listed before each initializer and marks
			// the flow as connecting.
			if (defineReader.IsEditor())
				BindSignalToCommands<StartIdentityFlowSignal, BootstrapInitiateCommand, InitializeNimbleEditorCommand> ();
			else if (defineReader.IsWindows(false))
				BindSignalToCommands<StartIdentityFlowSignal, BootstrapInitiateCommand, InitializeNimbleEaPcIdentityCommand> ();
			else
				BindSignalToCommands<StartIdentityFlowSignal, BootstrapInitiateCommand, InitializeNimbleIdentityCommand> ();

			// After the age gate, COPPA information is fetched again, then
			// PresenceBroadcastAfterCoppaCommand runs.
			BindSignalToCommands<AgeGateSelectionCompleteSignal, FetchCoppaInfoCommand, PresenceBroadcastAfterCoppaCommand> ();
		}
	}
}
