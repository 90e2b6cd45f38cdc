/*
 * Parameterless signal; dispatching it carries no data to listeners.
 */
namespace BravoNor.Purchasing
{
    public class InitiateCheatPurchaseSignal : strange.extensions.signal.impl.Signal { }
}
