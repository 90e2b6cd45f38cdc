/*
 * Immutable wrapper around one sound event string; GetInstance is a static alias for the
 * constructor.
 */
namespace BravoNor.Game
{
	public class GenericSoundData
	{
		private readonly string StringSoundEvent;

		public GenericSoundData( string soundEvent )
		{
			StringSoundEvent = soundEvent;
		}

		public string GetEvent()
		{
			return StringSoundEvent;
		}

		public static GenericSoundData GetInstance(string soundEvent)
		{
			return new GenericSoundData (soundEvent);
		}
	}
}
