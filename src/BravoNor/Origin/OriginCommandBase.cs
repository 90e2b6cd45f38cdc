/*
 * Base for commands that talk to Origin: it injects the shared client and the error signal for
 * subclasses.
 */
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Origin
{
    public abstract class OriginCommandBase : TimedCommand
    {
        protected OriginCommandBase() { }

        [Inject]
        public IOriginClient Client { get; set; }

        [Inject]
        public OriginErrorSignal OriginError { get; set; }
    }
}
