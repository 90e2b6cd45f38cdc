/*
 * Relays each SetFadeStateSignal payload to the injected FadeLayersView.
 */
using BravoNor.Common;
using BravoNor.Utilities;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.api;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.UI
{
    public class SetFadeStateSignal : Signal<FadeStateValues>
    {
    }

    public class FadeLayersViewMediator : Mediator
    {
        [Inject]
        public FadeLayersView View { private get; set; }

        [Inject]
        public SetFadeStateSignal FadeSignal { private get; set; }

        public override void OnRegister()
        {
            // Added on register and removed on removal so the view stops receiving fades once this
            // mediator goes away.
            this.FadeSignal.AddListener(this.SetFadeStateOnView);
        }

        public override void OnRemove()
        {
            this.FadeSignal.RemoveListener(this.SetFadeStateOnView);
        }

        private void SetFadeStateOnView(FadeStateValues values)
        {
            // Layer indexes FadeLayersView's list of fades; a null ToBackdrop only resets the
            // fade's sorting layer to Default.
            this.View.SetFadeState(values.IsFaded, values.Layer, values.FadeAlpha, values.ToBackdrop);
        }
    }
}
