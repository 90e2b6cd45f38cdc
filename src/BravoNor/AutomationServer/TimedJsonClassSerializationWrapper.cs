/*
 * Times each class serialization and deserialization call. The elapsed seconds are recorded under
 * a name that joins the operation and the type's full name.
 */
using System;
using BravoNor.Engine.Data;

namespace BravoNor.AutomationServer
{
    /// <summary>
    /// The class serializer with each serialization and deserialization timed by type, as
    /// TimedJsonWrapper times the plain JSON wrapper.
    /// </summary>
    public class TimedJsonClassSerializationWrapper : JsonClassDeserializationWrapper
    {
        [Inject]
        public AutomationTimeRecorder TimeRecorder { private get; set; }

        public override string Serialize(Type type, object value)
        {
            float startTime = TimeRecorder.GetCurrentTime();
            string result = base.Serialize(type, value);
            // Only the base call is timed, and if it throws, nothing is recorded. With
            // DefaultAutomationTimeRecorder, a call on type A.B that starts at 2.0 and ends at 2.5
            // appends 0.5 to the list under FullSerializer.Serialize:A.B.
            TimeRecorder.RecordTime(string.Format("FullSerializer.Serialize:{0}", type.FullName), startTime);
            return result;
        }

        public override object Deserialize(Type type, string serializedState)
        {
            float startTime = TimeRecorder.GetCurrentTime();
            object result = base.Deserialize(type, serializedState);
            TimeRecorder.RecordTime(string.Format("FullSerializer.Deserialize:{0}", type.FullName), startTime);
            return result;
        }

        public override void DeserializeInto<T>(string serializedState, ref T deserializeTarget)
        {
            float startTime = TimeRecorder.GetCurrentTime();
            base.DeserializeInto(serializedState, ref deserializeTarget);
            // Named by the static type T and recorded under the Deserialize prefix, so these times
            // share one list with Deserialize calls for the same type.
            TimeRecorder.RecordTime(string.Format("FullSerializer.Deserialize:{0}", typeof(T).FullName), startTime);
        }
    }
}
