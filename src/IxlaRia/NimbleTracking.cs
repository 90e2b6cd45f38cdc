/*
 * Tracking contract that logs typed or custom events with string parameter maps, and builds such a
 * map from an ordered array.
 */
using UnityEngine;
using System.Collections.Generic;

namespace IxlaRia
{
    public interface NimbleTracking
    {
        void LogEvent(string type, Dictionary<string, string> parameters);
        void LogCustomEvent(string type, string eventName, Dictionary<string, string> parameters);
        Dictionary<string, string> BuildNimbleParameterData(string[] orderedParameters);
    }
}
