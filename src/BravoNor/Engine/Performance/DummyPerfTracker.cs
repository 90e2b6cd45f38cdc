/*
 * Writes each started event's category, type and generated log text to the console, and ignores
 * EndEvent.
 */
using System;

namespace BravoNor.Engine.Performance
{
    public class DummyPerfTracker : PerfTracker
    {
        public override void StartEvent(Type eventCategory, Type eventType, EventLogGenerator eventLog)
        {
            Console.WriteLine(eventCategory.ToString() + eventType + eventLog());
        }

        public override void EndEvent()
        {
        }
    }
}
