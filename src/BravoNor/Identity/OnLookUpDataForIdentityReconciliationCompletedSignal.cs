/*
 * Carries the IdentityDataSet produced by the reconciliation lookup command.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	public class OnLookUpDataForIdentityReconciliationCompletedSignal : Signal<IdentityDataSet>
	{
	}
}
