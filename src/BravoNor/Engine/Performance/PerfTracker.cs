/*
 * Base for performance trackers. The log text comes from a delegate, so it is built only when a
 * tracker calls it.
 */
using System;

namespace BravoNor.Engine.Performance
{
    public abstract class PerfTracker
    {
        public delegate string EventLogGenerator();
        
        public abstract void StartEvent(Type eventCategory, Type eventType, EventLogGenerator eventLog);
        
        public abstract void EndEvent();
    }
}
