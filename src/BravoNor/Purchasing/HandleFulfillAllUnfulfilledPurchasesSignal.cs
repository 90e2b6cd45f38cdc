/*
 * Typed signal whose dispatch passes a single parameterless Action argument.
 */
namespace BravoNor.Purchasing
{
    public class HandleFulfillAllUnfulfilledPurchasesSignal : strange.extensions.signal.impl.Signal<System.Action> {}
}
