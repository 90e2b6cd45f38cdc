namespace BravoNor.Engine.Components
{
    /// <summary>
    /// Marks an effect entity that takes over an effect aimed elsewhere.
    /// </summary>
    public interface Redirector : Component
    {
    }
}
