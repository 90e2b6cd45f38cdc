/*
 * Registers the reconciliation wiring. Each of the three game views is paired with its mediator.
 * The conflict-resolver visibility signal is bound to its command, so dispatching the signal runs
 * the command.
 */
namespace IxlaRia
{
	public class IdentityReconciliationViewBinder : BinderHelper
	{
		#region implemented abstract members of BinderHelper

		public override void BindMediators()
		{
			BindViewToMediator<GameIdentityReconciliationEntryView, GameIdentityReconciliationEntryMediator>();
			BindViewToMediator<GameIdentityReconciliationMenuView, GameIdentityReconciliationMenuMediator>();
			BindViewToMediator<GameIdentityReconciliationConfirmationMenuView, GameIdentityReconciliationConfirmationMenuMediator>();
		}

		public override void BindCommands()
		{
			BindSignalToCommand<IdentityPersonaConflictResolverSetVisibilitySignal, IdentityPersonaConflictResolverSetVisibilityCommand>();
		}

		#endregion
	}
}
