/*
 * Turns an object into bytes and back; Deserialize takes a T to fill and returns a T.
 */
namespace BravoNor.Engine.Dtos
{
    public interface ISerializationPlatform
    {
        byte[] Serialize(object unserialized);
        T Deserialize<T>(byte[] bytes, T toFill);
    }
}
