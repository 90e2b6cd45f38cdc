/*
 * Parameterless signal; dispatching it sends no data to its listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{

    public class ShowUploadLogScreenSignal : Signal
    {
    }
}
