namespace BravoNor.Engine.Components
{
    /// <summary>
    /// Marks the kind of ground a lane has.
    /// </summary>
    public interface Terrain : Component
    {
    }
}
