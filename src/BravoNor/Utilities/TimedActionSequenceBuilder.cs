/*
 * Scripts a timeline against a TimedActionSequencer by moving a time cursor: Wait advances it,
 * Rewind moves it back, and Do schedules an action at the cursor plus an offset. Example: Wait(1)
 * then Do(a, 0.5f) schedules a at 1.5.
 */
using System;

namespace BravoNor.Utilities
{
    public class TimedActionSequenceBuilder
    {
        private readonly TimedActionSequencer TimedActionSequencer;
        private float CurrentTime;
        
        public TimedActionSequenceBuilder(TimedActionSequencer sequencer)
        {
            TimedActionSequencer = sequencer;
        }

        public void Wait(float time)
        {
            CurrentTime += time;
        }

        public void Rewind(float time)
        {
            CurrentTime -= time;
        }
        
        public void Do(Action action, float timeOffset = 0f)
        {
            // The sequencer sorts by time, so actions placed after a Rewind can run before ones
            // added earlier.
            TimedActionSequencer.AddAction(CurrentTime + timeOffset, action);
        }
    }
}
