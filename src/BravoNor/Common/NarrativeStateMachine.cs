/*
 * Advances on Update, reacts to NarrativeEvent inputs and reports animation completion.
 */
namespace BravoNor.Common
{
    public interface NarrativeStateMachine
    {
        void Update();

        void HandleEvent(NarrativeEvent eventType);
        bool IsAnimationComplete();
    }
}
