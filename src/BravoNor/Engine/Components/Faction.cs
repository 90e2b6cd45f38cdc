namespace BravoNor.Engine.Components
{
    /// <summary>
    /// Marks the side a card or player belongs to.
    /// </summary>
    public interface Faction : Component
    {
    }
}
