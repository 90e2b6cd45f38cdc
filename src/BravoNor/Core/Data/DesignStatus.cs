namespace BravoNor.Core.Data
{
    /// <summary>
    /// How far a node's design has come.
    /// </summary>
    public enum DesignStatus
    {
    }
}
