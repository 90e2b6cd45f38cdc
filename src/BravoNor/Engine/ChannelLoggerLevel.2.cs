/*
 * Logging severity levels in rising order, with Off as the final value.
 */
namespace BravoNor.Engine
{
    public enum ChannelLoggerLevel
    {
        Verbose,
        Debug,
        Warning,
        Error,
        Off,
    }
}
