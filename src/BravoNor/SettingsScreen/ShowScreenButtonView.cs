/*
 * A button view that asks for a screen by prefab path through ShowScreenSignal. After that it
 * ignores further presses until ScreenIsVisibleSignal fires. Both signal types are declared here:
 * one carries the path string, and the other has no payload.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.SettingsScreen
{
    public class ShowScreenButtonView : View
    {
        public string PrefabLocation;
        
        /// <summary>
        /// Set right after a dispatch and cleared by ScreenIsVisibleSignal; SetInteractionDisabled
        /// can also force it either way.
        /// </summary>
        private bool InteractionDisabled;

       [Inject]
       public ShowScreenSignal ShowScreenSignal { private get; set; }

        [Inject]
        public ScreenIsVisibleSignal ScreenIsVisibleSignal { private get; set; }
        
        protected override void Start()
        {
            base.Start();

            ScreenIsVisibleSignal.AddListener(HandleIsVisible);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            ScreenIsVisibleSignal.RemoveListener(HandleIsVisible);
        }

        public void HandleButtonPress()
        {
            if (InteractionDisabled)
            {
                return;
            }

            ShowScreenSignal.Dispatch(PrefabLocation);
            InteractionDisabled = true;
        }

        /// <summary>
        /// Clears the lock on any dispatch of ScreenIsVisibleSignal, with no check of which screen
        /// became visible.
        /// </summary>
        private void HandleIsVisible()
        {
            InteractionDisabled = false;
        }

        public void SetInteractionDisabled(bool disable)
        {
            InteractionDisabled = disable;
        }
    }

    public class ShowScreenSignal : Signal<string>
    {
    }

    public class ScreenIsVisibleSignal : Signal
    {
    }
}
