/*
 * Raised when a serialized type name can't be resolved to a Type.
 */
namespace BravoNor.Core.Serialization
{
    public class TypeNotFoundException : SerializationException
    {
        public TypeNotFoundException(string message)
            : base(message)
        { }
    }
}
