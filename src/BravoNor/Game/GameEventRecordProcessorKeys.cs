/*
 * Processor keys: PreAnimation (the default) and PostAnimation.
 */
namespace BravoNor.Game
{
	public enum GameEventRecordProcessorKeys
	{
		PreAnimation,
		PostAnimation
	}
}
