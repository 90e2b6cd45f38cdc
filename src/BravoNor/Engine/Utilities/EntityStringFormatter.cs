/*
 * Turns an entity id into a string.
 */
namespace BravoNor.Engine.Utilities
{
    public interface EntityStringFormatter
    {
        string Convert(int entityId);
    }
}
