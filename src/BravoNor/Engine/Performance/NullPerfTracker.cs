/*
 * Ignores every event; the log generator is never called, so no log string is built.
 */
using System;

namespace BravoNor.Engine.Performance
{
    public class NullPerfTracker : PerfTracker
    {
        public override void StartEvent(Type eventCategory, Type eventType, EventLogGenerator eventLog)
        {
            // no op
        }

        public override void EndEvent()
        {
            // no op
        }
    }
}
