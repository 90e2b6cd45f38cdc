namespace BravoNor.Core.Data
{
    /// <summary>
    /// The character who speaks a tutorial message.
    /// </summary>
    public enum MessageNarrator
    {
        IceWizard
    }
}
