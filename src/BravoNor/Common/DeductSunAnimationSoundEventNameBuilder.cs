/*
 * Implements SoundEventNameBuilder with an event name that is always the empty string.
 */
using BravoNor.Common;

namespace BravoNor.Common
{
    public class DeductSunAnimationSoundEventNameBuilder : SoundEventNameBuilder
    {
        public string EventName
        {
            get { return string.Empty; }
        }
    }
}
