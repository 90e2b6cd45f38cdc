/*
 * Parameterless signal to which NarrativeDismisserMediator responds by hiding its cutscene.
 */
namespace BravoNor.Game
{
    public class ForceHideSignal : strange.extensions.signal.impl.Signal
    {
    }
}
