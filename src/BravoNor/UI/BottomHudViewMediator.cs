/*
 * Connects EnableBottomHudSignal to the bottom HUD view, turning its buttons' interaction on when
 * the signal fires.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.UI
{
    public class EnableBottomHudSignal : Signal { }

    public class BottomHudViewMediator : Mediator
    {
        [Inject] public BottomHudView View { private get; set; }
        [Inject] public EnableBottomHudSignal EnableBottomHudSignal { private get; set; }

        /// <summary>
        /// The listener added here is removed in OnRemove, so a removed view no longer reacts to
        /// the signal.
        /// </summary>
        public override void OnRegister()
        {
            EnableBottomHudSignal.AddListener(EnableBottomHud);
        }

        public override void OnRemove()
        {
            EnableBottomHudSignal.RemoveListener(EnableBottomHud);
        }

        /// <summary>
        /// Only enables the buttons; nothing here disables them again.
        /// </summary>
        private void EnableBottomHud()
        {
            View.SetInteractionDisabled(false);
        }
    }
}
