
/*
 * Carries an audio event name together with a dictionary of values keyed by AudioRTPCList.
 */
using System.Collections.Generic;

namespace BravoNor.Common
{
    public class AudioEventParameters
    {
        public AudioEventParameters(string eventName)
        {
            EventName = eventName;
            RtpcValues = new Dictionary<AudioRTPCList, object>();
        }

        public AudioEventParameters(string eventName, Dictionary<AudioRTPCList, object> rtpcValues) : this(eventName)
        {
            // Entries are copied into this object's own dictionary, so later changes to the
            // caller's dictionary don't show here. A null argument throws in the foreach.
            foreach (KeyValuePair<AudioRTPCList, object> kvp in rtpcValues)
            {
                RtpcValues.Add(kvp.Key, kvp.Value);
            }
        }

        public Dictionary<AudioRTPCList, object> RtpcValues { get; private set; }

        public string EventName { get; private set; }
    }
}
