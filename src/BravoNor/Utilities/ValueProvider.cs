namespace BravoNor.Utilities
{
    /// <summary>
    /// Produces the current value each time it is called.
    /// </summary>
    public delegate int ValueProvider();
}
