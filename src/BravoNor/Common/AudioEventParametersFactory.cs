/*
 * Builds the audio event parameters for an effect animation by joining an event name from one
 * injected builder factory with RTPC values from another. The name decides everything: without it
 * no parameters are made, while missing RTPC values just become an empty dictionary. Both
 * factories must be injected before CreateAudioEventParameters is called.
 */
using BravoNor.Game;

using System.Collections.Generic;

namespace BravoNor.Common
{
    public class AudioEventParametersFactory
    {
        [Inject]
        public SoundEventNameBuilderFactory SoundEventNameBuilderFactory { private get; set; }

        [Inject]
        public SoundEventParametersBuilderFactory SoundEventParametersBuilderFactory { private get; set; }

        /// <summary>
        /// Returns null when no event name can be built for the animation. RTPC values are
        /// optional.
        /// </summary>
        public virtual AudioEventParameters CreateAudioEventParameters(EffectAnimation animation)
        {
            string audioEventName = GetAudioEventName(animation);
            if (audioEventName == null)
            {
                return null;
            }
            Dictionary<AudioRTPCList, object> rtpcParameters = GetRtpcParameters(animation);
            return new AudioEventParameters(audioEventName, rtpcParameters);
        }

        private string GetAudioEventName(EffectAnimation animation)
        {
            SoundEventNameBuilder soundEventNameBuilder = SoundEventNameBuilderFactory.CreateBuilder(animation);
            // A null builder becomes a null name, which makes CreateAudioEventParameters return
            // null.
            if (soundEventNameBuilder == null)
            {
                return null;
            }
            // A builder whose EventName is null has the same effect as having no builder.
            return soundEventNameBuilder.EventName;
        }

        private Dictionary<AudioRTPCList, object> GetRtpcParameters(EffectAnimation animation)
        {
            SoundEventParametersBuilder rtpcBuilder = SoundEventParametersBuilderFactory.CreateBuilder(animation);
            // A missing builder or missing parameters gives an empty dictionary, never null.
            if (rtpcBuilder != null && rtpcBuilder.Parameters != null)
            {
                // The builder's own dictionary is returned here; the AudioEventParameters
                // constructor then copies it entry by entry.
                return rtpcBuilder.Parameters;
            }
            return new Dictionary<AudioRTPCList, object>();
        }
    }
}
