/*
 * Times each JSON deserialize and serialize call made through the base wrapper. It reads the
 * recorder's clock before the base call and records the span after the call returns.
 */
using BravoNor.Core;
using BravoNor.Core.Serialization;

namespace BravoNor.AutomationServer
{
    public class TimedJsonWrapper : JsonWrapper
    {
        [Inject]
        public AutomationTimeRecorder TimeRecorder { private get; set; }

        public override object Deserialize(string json)
        {
            float startTime = TimeRecorder.GetCurrentTime();
            object result = base.Deserialize(json);

            TimeRecorder.RecordTime("MiniJson.Deserialize", startTime);

            return result;
        }

        public override string Serialize(object obj)
        {
            System.Type objType = obj.GetType();
            // Serialize timings are keyed by the runtime type's full name, so each serialized type
            // gets its own entry. A null obj throws at GetType before any timing starts.
            string startTimeName = string.Format("MiniJson.Serialize:{0}", objType.FullName);
            float startTime = TimeRecorder.GetCurrentTime();

            string result = base.Serialize(obj);

            TimeRecorder.RecordTime(startTimeName, startTime);

            return result;
        }
    }
}
