/*
 * View that watches for a touch swipe to open or close the debug menu and drives the renderer
 * while the menu is shown. Update checks for the gesture each frame and, when a renderer exists,
 * updates it. A detected gesture only dispatches ShowOrHideMenuGestureDetected; the menu is
 * actually shown and hidden through ShowMenu and HideMenu. When cheats are off, Start disables the
 * component, which stops Update from running.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using BravoNor.Application;

namespace BravoNor.Utilities
{
    public class DebugMenuComponent : View
    {
        public Signal ShowOrHideMenuGestureDetected = new Signal();

        public Sprite MenuButtonSprite;

        [Inject]
        public DefineReader DefineReader { private get; set; }

        public void ShowMenu(DebugEntryNode rootEntry)
        {
            if (RenderStrategy == null)
            {
                RenderStrategy = new UguiDebugMenuRenderer(MenuButtonSprite);
            }

            RenderStrategy.DrawTree(this, rootEntry);
        }

        public void HideMenu()
        {
            // Requires an earlier ShowMenu call, because RenderStrategy is null otherwise.
            RenderStrategy.Disable();
            RenderStrategy = null;
        }

        protected override void Start()
        {
            if (!DefineReader.IsCheatsEnabled())
            {
                enabled = false;
                return;
            }

            base.Start();
        }

        void Update()
        {
            CheckForShowOrHideGesture();
            if (RenderStrategy != null)
            {
                RenderStrategy.UpdateView();
            }
        }

        private void CheckForShowOrHideGesture()
        {
            // Counts down in unscaled time, so pausing or slowing the game does not stall the
            // cooldown; it is clamped at zero.
            ActivationCooldown = Mathf.Max(ActivationCooldown - Time.unscaledDeltaTime, 0f);
            if (!IsGestureDetected() || ActivationCooldown > 0f)
                return;

            // Blocks another trigger for 0.2 seconds after a gesture fires.
            ActivationCooldown = ACTIVATION_COOLDOWN_INTERVAL;
            ShowOrHideMenuGestureDetected.Dispatch();
        }

        private bool IsGestureDetected()
        {
            bool swipe = TrackSwipe();

            return swipe;
        }

        private bool TrackSwipe()
        {
            // Only touches[0] is tracked, and the Moved and Stationary phases are ignored.
            // FirstTouch is not cleared on Ended; the next Began replaces it.
            if (Input.touchCount > 0)
            {
                Touch touch = Input.touches[0];
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        FirstTouch = touch;
                        break;
                    case TouchPhase.Canceled:
                        FirstTouch = null;
                        break;
                    case TouchPhase.Ended:
                        return IsDebugSwipe(touch);
                }
            }

            return false;
        }

        private bool IsDebugSwipe(Touch endTouch)
        {
            if (FirstTouch == null)
                return false;

            // Example: on a 1080x1920 screen, a swipe must cover more than 864 px horizontally and
            // less than 384 px vertically.
            float SwipeDistanceX = Mathf.Abs(((Touch)FirstTouch).position.x - endTouch.position.x);
            float SwipeDistanceY = Mathf.Abs(((Touch)FirstTouch).position.y - endTouch.position.y);

            return
                SwipeDistanceX / Screen.width > 0.8 &&
                SwipeDistanceY / Screen.height < 0.2;
        }

        private const float ACTIVATION_COOLDOWN_INTERVAL = 0.2f;

        private DebugRenderer RenderStrategy;

        private float ActivationCooldown;
        private Touch? FirstTouch;
    }
}
