namespace BravoNor.Engine
{
    /// <summary>
    /// Writes a card entity as text for logs.
    /// </summary>
    public interface CardEntityStringFormatter
    {
        string ConvertCard(Entity entity);
    }
}
