/*
 * A null-object state machine: its shared Instance ignores updates and events and reports the
 * animation as never complete; NarrativeScreenView uses it before Awake.
 */
namespace BravoNor.Common
{
    public class NullNarrativeStateMachine : NarrativeStateMachine
    {
        public static readonly NarrativeStateMachine Instance = new NullNarrativeStateMachine();

        public void Update()
        {
            //Do nothing
        }

        public void HandleEvent(NarrativeEvent eventType)
        {
            //Do nothing
        }

        public bool IsAnimationComplete()
        {
            return false;
        }
    }
}
