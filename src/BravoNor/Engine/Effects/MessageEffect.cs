/*
 * An effect that turns into a Record with the help of an instance manager.
 */
namespace BravoNor.Engine.Effects
{
    public interface MessageEffect
    {
        Record ToRecord(InstanceManager instances);
    }
}
