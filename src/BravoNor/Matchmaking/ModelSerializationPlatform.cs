using System.IO;
using ProtoBuf.Meta;
using BravoNor.Engine.Dtos;

namespace BravoNor.Matchmaking
{
    /// <summary>
    /// Serializes and deserializes through the protobuf-net TypeModel given at construction (or the default model), so
    /// only types known to that model round-trip.
    /// </summary>
    public class ModelSerializationPlatform : ISerializationPlatform
    {
        private readonly TypeModel Model;

        public ModelSerializationPlatform(TypeModel model = null)
        {
            Model = model ?? RuntimeTypeModel.Default;
        }

        public byte[] Serialize(object unserialized)
        {
            using (MemoryStream mem = new MemoryStream())
            {
                Model.Serialize(mem, unserialized);

                return mem.ToArray();
            }
        }

        /// <summary>
        /// Merges the bytes into toFill when one is given and returns the result cast to T; the
        /// stream is disposed before the caller sees the object.
        /// </summary>
        public T Deserialize<T>(byte[] bytes, T toFill)
        {
            using (MemoryStream mem = new MemoryStream(bytes))
            {
                return (T)Model.Deserialize(mem, toFill, typeof(T));
            }
        }

        /// <summary>
        /// Non-generic form for callers that only know the target type at runtime.
        /// </summary>
        public object Deserialize(byte[] bytes, object toFill, System.Type type)
        {
            using (MemoryStream mem = new MemoryStream(bytes))
            {
                return Model.Deserialize(mem, toFill, type);
            }
        }
    }
}
