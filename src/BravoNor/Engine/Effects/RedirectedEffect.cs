namespace BravoNor.Engine.Effects
{
    /// <summary>
    /// Marks an effect that was turned away from its original target by a redirector.
    /// </summary>
    public interface RedirectedEffect
    {
    }
}
