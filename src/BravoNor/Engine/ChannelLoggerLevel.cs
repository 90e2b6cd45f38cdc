namespace BravoNor.Engine {
    /// <summary>
    /// Verbose is -1 so it sorts below Debug; the rest count up from 0, with Off last.
    /// </summary>
    public enum ChannelLoggerLevel {
        Verbose = -1,
        Debug = 0,
        Information,
        Warning,
        Error,
        Off
    }
}
