/*
 * Narrative state values from Initialized through Complete, numbered in declaration order.
 */
namespace BravoNor.Common
{
	public enum NarrativeState
	{
		Initialized,
		Started,
		CanTapToSkip,
		WaitingOnSkipDelay,
		TapToComplete,
		Complete
	}
}
