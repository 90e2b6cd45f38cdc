using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Payload-free signal asking for debug entries.
    /// </summary>
    public class RequestDebugEntriesSignal : Signal
    {
    }
}
