namespace Carrot
{
    /// <summary>
    /// The level of a log entry, from the most detailed to errors.
    /// </summary>
    public enum CarrotLogVerbosity
    {
        Verbose,
        Debug,
        Info,
        Warn,
        Error
    }
}
