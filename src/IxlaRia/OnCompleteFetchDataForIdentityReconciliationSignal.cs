/*
 * Signal types for the identity conflict flow. Listeners receive the typed parameter; for the
 * dismissed signal it is true after the remote path and false after the local one.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
	public class StartFetchDataForIdentityReconciliationSignal : Signal<System.Collections.Generic.List<string>>
	{
	
	}

	public class OnCompleteFetchDataForIdentityReconciliationSignal : Signal<IdentityData[]>
	{
	
	}

	public class IdentityConflictScreenBlockingDialogDismissedSignal : Signal<bool>
	{
	}

	public class IdentityConflictStateChangeSignal : Signal<IdentityReconciliationState>
	{
	}

	public class AuthenticatorLoggedOutWhenResolvingConflictSignal : Signal
	{
			
	}
}
