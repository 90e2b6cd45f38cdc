namespace BravoNor.Engine.Components
{
    /// <summary>
    /// A test an effect entity must pass before its effects are created.
    /// </summary>
    public interface Condition : Component
    {
    }
}
