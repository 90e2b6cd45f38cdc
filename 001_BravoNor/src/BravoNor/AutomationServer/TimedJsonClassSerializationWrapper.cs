using System;
using BravoNor.Engine.Data;

namespace BravoNor.AutomationServer
{
    /// <summary>
    /// Records how long each class (de)serialization takes, one timing entry a type.
    /// </summary>
    public class TimedJsonClassSerializationWrapper : JsonClassDeserializationWrapper
    {
        [Inject]
        public AutomationTimeRecorder TimeRecorder { private get; set; }

        public override object Deserialize(Type type, string serializedState)
        {
            float startTime = TimeRecorder.GetCurrentTime();
            object result = base.Deserialize(type, serializedState);
            TimeRecorder.RecordTime(string.Format("FullSerializer.Deserialize:{0}", type.FullName), startTime);
            return result;
        }

        public override string Serialize(Type type, object value)
        {
            float startTime = TimeRecorder.GetCurrentTime();
            string result = base.Serialize(type, value);
            TimeRecorder.RecordTime(string.Format("FullSerializer.Serialize:{0}", type.FullName), startTime);
            return result;
        }
    }
}
