namespace BravoNor.Engine.Components
{
    /// <summary>
    /// Marks the event that makes an effect entity fire: the entity's effects are created when an
    /// effect of the matching kind happens.
    /// </summary>
    public interface Trigger : Component
    {
    }
}
