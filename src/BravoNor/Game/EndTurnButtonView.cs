/*
 * View for the end-turn button. Gesture callbacks are turned into press and release signals, and
 * the handler's state changes are shown through the sprite and animator flags. Press and release
 * are only reported when their gesture reaches the Recognized state. SetOptionalEarlyEnd and
 * SetDone choose between the normal sprites and the trick sprites when UseZombieOverrides is set,
 * then activate input with the matching CardsPlayable flag. EndTurn only clears InputActive.
 */
using TouchScript.Gestures;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    [RequireComponent(typeof(Gesture))]
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(ReleaseGesture))]
    public class EndTurnButtonView : View 
    {
        public Signal EndTurnButtonSignal = new Signal();
        public Signal EndTurnButtonUpSignal = new Signal();

        public Gesture PressGesture;
        public ReleaseGesture ReleaseGesture;
        public SpriteRenderer TargetRenderer;
        public Sprite CardsPlayableSprite;
        public Sprite NoCardsPlayableSprite;
        public Sprite TricksPlayableSprite;
        public Sprite NoTricksPlayableSprite;
        /// <summary>
        /// Hidden in the inspector and false by default, so it only takes effect when other code
        /// sets it.
        /// </summary>
        [HideInInspector] public bool UseZombieOverrides = false;

        private Animator ButtonAnimator;

        public EndTurnButtonView() { }

        override protected void Start() 
        {
            base.Start();
            SetupPressGesture();
            // The Animator is fetched here, so EndTurn, SetOptionalEarlyEnd and SetDone rely on
            // Start having run first.
            ButtonAnimator = GetComponent<Animator>();
        }

        override protected void OnDestroy() 
        {
            // Unsubscribing from the gesture events before base OnDestroy stops them from reaching
            // a destroyed view.
            RemovePressGesture();
            base.OnDestroy();
        }

        private void SetupPressGesture()
        {
            PressGesture.StateChanged += ButtonPressed;
            ReleaseGesture.StateChanged += ButtonUp;
        }

        private void RemovePressGesture()
        {
            PressGesture.StateChanged -= ButtonPressed;
            ReleaseGesture.StateChanged -= ButtonUp;
        }

        private void ButtonPressed(object ignoreMe, GestureStateChangeEventArgs args)
        {
            // Other gesture states, such as Began or Failed, are ignored, so one press dispatches
            // the signal once.
            if (args.State != Gesture.GestureState.Recognized) { return; }
            EndTurnButtonSignal.Dispatch();
        }

        private void ButtonUp(object ignoreMe, GestureStateChangeEventArgs args)
        {
            if (args.State != Gesture.GestureState.Recognized) { return; }
            EndTurnButtonUpSignal.Dispatch();
        }

        public void EndTurn()
        {
            // Only InputActive is cleared; the CardsPlayable flag and the sprite keep their last
            // values.
            ButtonAnimator.SetBool(EndTurnAnimatorParameters.InputActiveBool.Id, false);
        }

        public void SetOptionalEarlyEnd()
        {
            if (UseZombieOverrides) {
                TargetRenderer.sprite = TricksPlayableSprite;
            } else {
                TargetRenderer.sprite = CardsPlayableSprite;
            }
            ActivateButton(true);
        }

        public void SetDone()
        {
            if (UseZombieOverrides) {
                TargetRenderer.sprite = NoTricksPlayableSprite;
            } else {
                TargetRenderer.sprite = NoCardsPlayableSprite;
            }
            ActivateButton(false);
        }

        private void ActivateButton(bool isCardsPlayable)
        {
            // CardsPlayable is set before InputActive, so both flags are in place when input
            // becomes active. SetOptionalEarlyEnd passes true here and SetDone passes false.
            ButtonAnimator.SetBool(EndTurnAnimatorParameters.CardsPlayableBool.Id, isCardsPlayable);
            ButtonAnimator.SetBool(EndTurnAnimatorParameters.InputActiveBool.Id, true);
        }
    }
}
