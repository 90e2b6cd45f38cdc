/*
 * Registers the identity conflict feature with the injection container. BindInjections adds
 * singleton services and signals, BindMediators pairs the three reconciliation views with their
 * mediators, and BindCommands maps signals to the commands they run. The commands reach the
 * conflict resolver and config through these bindings, and the controller and mediators reach the
 * signals the same way. The conflict manager is bound here under both of its interfaces.
 */
namespace IxlaRia
{
	public class IdentityBinders : BinderHelper
	{
		public IdentityBinders() : base()
		{
		}

		public override void BindInjections ()
		{
			// Binds both IdentityConflictManager and IdentityConflictResolver to
			// NimbleIdentityConflictManager, which implements both interfaces.
			this.BindTypesToSingleton<IdentityConflictManager, IdentityConflictResolver, NimbleIdentityConflictManager>();
			this.BindTypeToSingleton<StartFetchDataForIdentityReconciliationSignal>();
			this.BindTypeToSingleton<OnCompleteFetchDataForIdentityReconciliationSignal>();
			this.BindTypeToSingleton<IdentityConflictScreenBlockingDialogDismissedSignal>();
			this.BindTypeToSingleton<IdentitySetReconciliationScreenAllowedSignal>();
			this.BindTypeToSingleton<IdentityConflictStateChangeSignal>();
			this.BindTypeToSingleton<AuthenticatorLoggedOutWhenResolvingConflictSignal>();
		}

		public override void BindMediators ()
		{
			this.BindViewToMediator<IdentityReconciliationEntryView, IdentityReconciliationEntryMediator>();
			this.BindViewToMediator<IdentityReconciliationMenuView, IdentityReconciliationMenuMediator>();
			this.BindViewToMediator<IdentityReconciliationConfirmationMenuView, IdentityReconciliationConfirmationMenuMediator>();
		}

		public override void BindCommands ()
		{
			this.BindSignalToCommand<IdentityPersonaReportConflictSignal, IdentityPersonaReportConflictCommand> ();
			this.BindSignalToCommand<IdentityPersonaReconcileConflictDueToGameCenterSignal, IdentityPersonaReconcileConflictDueToGameCenterCommand> ();
			this.BindSignalToCommand<IdentityChangedSignal, IdentityChangedCommand>();
			this.BindSignalToCommand<IdentityFakeConflictSignal, IdentityFakeConflictCommand>();
			// This signal is also bound as a singleton above, so the controller side and this
			// command mapping refer to the same signal type.
			this.BindSignalToCommand<IdentitySetReconciliationScreenAllowedSignal, IdentitySetReconciliationScreenAllowedCommand>();
		}
	}
}
