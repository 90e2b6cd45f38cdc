/*
 * Forwards each AddScreenToLayerSignal payload to LayersView.AddScreenToLayer, listening from
 * registration until removal.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.UI
{
    using strange.extensions.signal.impl;

    /// <summary>
    /// The payload carries the screen object and the target layer index.
    /// </summary>
    public class AddScreenToLayerSignal : Signal<ScreenToLayerValues> { }

    public class LayersViewMediator : Mediator
    {
        [Inject]
        public LayersView View { private get; set; }
        [Inject]
        public AddScreenToLayerSignal AddScreenToLayerSignal { private get; set; }

        public override void OnRegister()
        {
            AddScreenToLayerSignal.AddListener(AddScreenToLayer);
        }

        public override void OnRemove()
        {
            AddScreenToLayerSignal.RemoveListener(AddScreenToLayer);
        }

        private void AddScreenToLayer(ScreenToLayerValues values)
        {
            View.AddScreenToLayer(values.Screen, values.Layer);
        }
    }
}
