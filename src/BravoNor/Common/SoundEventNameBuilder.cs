/*
 * Exposes the built sound event name as a read-only property.
 */
namespace BravoNor.Common
{
	public interface SoundEventNameBuilder
	{
		string EventName { get; }
	}
}
