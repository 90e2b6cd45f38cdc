namespace BravoNor.Core.Data
{
    /// <summary>
    /// Who speaks a game message.
    /// </summary>
    public enum MessageNarrator
    {
        IceWizard
    }
}
