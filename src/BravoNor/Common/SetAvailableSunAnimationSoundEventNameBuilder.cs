/*
 * Supplies a sound event name that is always the empty string.
 */
namespace BravoNor.Common
{
	public class SetAvailableSunAnimationSoundEventNameBuilder : SoundEventNameBuilder
	{
		public string EventName => string.Empty;
	}
}
