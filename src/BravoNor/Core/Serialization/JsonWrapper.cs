using MiniJSON;

namespace BravoNor.Core.Serialization
{
    /// <summary>
    /// Reads and writes plain JSON: objects as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;.
    /// </summary>
    public class JsonWrapper
    {
        private static JsonWrapper Instance;

        public static JsonWrapper GetInstance()
        {
            return Instance = Instance ?? new JsonWrapper();
        }

        /// <summary>
        /// Returns null when the text is not valid JSON.
        /// </summary>
        public virtual object Deserialize(string json)
        {
            return Json.Deserialize(json);
        }

        public virtual string Serialize(object obj)
        {
            return Json.Serialize(obj);
        }
    }
}
