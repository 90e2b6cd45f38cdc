/*
 * Builds an analytics event as a name plus a dictionary of named parameters, which subclasses fill
 * through the typed add methods. Each typed method passes its value to AddParameter. AddParameter
 * stores the value under its key and replaces any earlier value for that key. It rejects a null
 * only when the parameter is required.
 */
using System;
using System.Collections.Generic;

namespace Tracking
{
    /// <summary>
    /// An analytics event: its name and the parameters added to it. A required parameter must have
    /// a value; an optional one without a value is left out.
    /// </summary>
    abstract class PinEvent
    {
        public readonly string Name;

        public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();

        protected PinEvent(string name)
        {
            Name = name;
        }

        protected void addRequiredParameterAsString(string key, string value)
        {
            addParameterAsString(key, value, true);
        }

        protected void addParameterAsString(string key, string value, bool required)
        {
            AddParameter(key, value, required);
        }

        protected void addParameterAsLong(string key, long value, bool required)
        {
            AddParameter(key, value, required);
        }

        protected void addParameterAsFloat(string key, float value, bool required)
        {
            AddParameter(key, value, required);
        }

        protected void addParameterAsBool(string key, bool value, bool required)
        {
            AddParameter(key, value, required);
        }

        private void AddParameter(string key, object value, bool required)
        {
            // Only strings can be null here: long, float and bool values arrive boxed, so they are
            // stored whatever the required flag.
            if (value == null)
            {
                if (required)
                {
                    throw new ArgumentNullException(key, "Required parameter of event " + Name);
                }
                return;
            }
            Parameters[key] = value;
        }
    }
}
