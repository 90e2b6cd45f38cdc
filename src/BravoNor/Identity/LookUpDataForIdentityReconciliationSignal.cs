/*
 * Parameterless signal for starting the identity reconciliation data lookup.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	public class LookUpDataForIdentityReconciliationSignal : Signal
	{
	}
}
