/*
 * Dispatching IdentitySetReconciliationScreenAllowedSignal runs this command, which stores the
 * inverse of its bool as the prevent-screen config flag read by
 * NimbleIdentityConflictManager.HandleConflict.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
	public class IdentitySetReconciliationScreenAllowedSignal : strange.extensions.signal.impl.Signal<bool>
	{
	}
	
	public class IdentitySetReconciliationScreenAllowedCommand : Command
	{
		[Inject] public bool ShouldAllowIdentityReconciliationScreen { private get; set; }
		[Inject] public IIxlaRiaConfig IxlaRiaConfig { private get; set; }
		public override void Execute()
		{
			IxlaRiaConfig.Set(GeneralConfigKey.PreventIdentityReconciliationScreenFromShowing, !ShouldAllowIdentityReconciliationScreen, true);
		}
	}
}
