/*
 * Internal view contract that puts a settable IIxlaRiaConfig on a Strange IView.
 */
using strange.extensions.mediation.api;

namespace IxlaRia
{
    internal interface IIxlaRiaConfigurableView : IView
    {
        IIxlaRiaConfig IxlaRiaConfig { get; set; }
    }
}
