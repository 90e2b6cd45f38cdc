/*
 * Holds the id and unscaled start time of one timed transition.
 */
namespace BravoNor.CopernicusEvents
{
    public class UIBehaviorTransitionEvent
    {
        public string TransitionID;
        public float StartGameTime;
    }
}
