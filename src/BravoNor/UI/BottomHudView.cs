/*
 * Groups the bottom HUD's store, collection and chat buttons, and starts them with interaction
 * disabled until told otherwise.
 */
using BravoNor.CollectionScreen;
using BravoNor.Social;
using BravoNor.Store;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.UI
{
    public class BottomHudView : View
    {
        public StoreButtonView StoreButtonView;
        public CollectionButtonView CollectionButtonView;
        public ChatHudIconView ChatHudIconView;

        /// <summary>
        /// Interaction stays off from Start until EnableBottomHudSignal fires and the mediator
        /// turns it back on.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            SetInteractionDisabled(true);
        }

        /// <summary>
        /// Passes the same flag to all three buttons so they switch together.
        /// </summary>
        public void SetInteractionDisabled(bool disable)
        {
            StoreButtonView.SetInteractionDisabled(disable);
            CollectionButtonView.SetInteractionDisabled(disable);
            ChatHudIconView.SetInteractionDisabled(disable);
        }
    }
}
