namespace BravoNor.Engine
{
    /// <summary>
    /// A piece of an entity's data. Components are pooled by the InstanceManager and copied whole
    /// when an entity is copied; an entity holds at most one of each exact type.
    /// </summary>
    public interface Component : Poolable, DeepCopyable
    {
    }
}
