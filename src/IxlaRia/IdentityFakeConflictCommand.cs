/*
 * Passes an injected array of conflicting IDs straight to the reconciliation controller's flow,
 * with no checks of its own.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
	public class IdentityFakeConflictCommand : Command
	{
		[Inject]
		public IdentityReconciliationController ReconciliationController
		{
			private get;
			set;
		}
		[Inject]
		public string[] conflictingIds
		{
			private get;
			set;
		}
		public override void Execute()
		{
			this.ReconciliationController.InitiateIdentityReconciliationFlow(this.conflictingIds);
		}
	}
}
