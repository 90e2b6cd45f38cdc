/*
 * Inputs for a narrative state machine, numbered from Start at zero.
 */
namespace BravoNor.Common
{
	public enum NarrativeEvent
	{
		Start,
		GracePeriodComplete,
		Tap,
		TapToSkipDelayComplete,
		AnimationFinished,
		AllowDismiss
	}
}
