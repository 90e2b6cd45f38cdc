namespace BravoNor.Engine.Components
{
    /// <summary>
    /// When a player has no attack cards left in their pool, use these cards instead.
    /// </summary>
    public class CardPoolOverflow : CardIdQueue
    {
    }
}
