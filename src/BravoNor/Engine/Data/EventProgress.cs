/*
 * Holds per-event counters (points, started, done) and a FullSerializer converter that writes them
 * as a JSON object. The converter leaves out zero fields when writing and reads only the keys that
 * are present. A missing key therefore leaves that field at the zero of the fresh instance, and
 * the round trip returns the same values. Done is stored under the key "Ended".
 */
using FullSerializer;
using System;
using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    [fsObject(Converter = typeof(EventProgressConverter))]
    public class EventProgress
    {
        public int Points;
        public int Started;
        public int Done;

        public EventProgress Clone()
        {
            return new EventProgress()
            {
                Points = Points,
                Started = Started,
                Done = Done
            };
        }

        public override string ToString()
        {
            return $"[points: {Points}, started: {Started}, done: {Done}]";
        }
    }

    public class EventProgressConverter : fsDirectConverter<EventProgress>
    {
        private const string POINTS = "Points";
        private const string STARTED = "Started";
        /// <summary>
        /// Done is read and written under "Ended", so JSON that stores the value under "Done" is
        /// ignored on read.
        /// </summary>
        private const string DONE = "Ended";

        public override object CreateInstance(fsData data, Type storageType)
        {
            return new EventProgress();
        }

        protected override fsResult DoSerialize(EventProgress model, Dictionary<string, fsData> serialized)
        {
            // Zero counters are skipped, so all-zero progress serializes to an empty object; for
            // example Points 5, Started 0 and Done 2 writes only Points and Ended.
            if (model.Points != 0)
            {
                SerializeMember(serialized, POINTS, model.Points);
            }
            if (model.Started != 0)
            {
                SerializeMember(serialized, STARTED, model.Started);
            }
            if (model.Done != 0)
            {
                SerializeMember(serialized, DONE, model.Done);
            }
            return fsResult.Success;
        }

        protected override fsResult DoDeserialize(Dictionary<string, fsData> data, ref EventProgress model)
        {
            // Each member result is added into this one, and the first failed member stops the
            // read, leaving later fields untouched.
            fsResult result = fsResult.Success;
            if (data.ContainsKey(POINTS))
            {
                result += DeserializeMember(data, POINTS, out model.Points);
                if (result.Failed)
                {
                    return result;
                }
            }
            if (data.ContainsKey(STARTED))
            {
                result += DeserializeMember(data, STARTED, out model.Started);
                if (result.Failed)
                {
                    return result;
                }
            }
            if (data.ContainsKey(DONE))
            {
                result += DeserializeMember(data, DONE, out model.Done);
                if (result.Failed)
                {
                    return result;
                }
            }

            return result;
        }
    }
}
