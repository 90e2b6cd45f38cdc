using System;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
    public class ScreenView : View, IIxlaRiaConfigurableView
    {
        public string StartAnimation = "Start";
        public string EndAnimation = "End";
        public Button CloseButton;
        public IIxlaRiaConfig IxlaRiaConfig { get; set; }

        /// <summary>
        /// Signal for handling users hitting the close button
        /// </summary>
        public Signal OnCloseButtonClickedSignal = new Signal();

        /// <summary>
        /// A signal that notifies listeners that a view was closed.
        /// </summary>
        public Signal OnViewClosedSignal = new Signal();

        protected Animator Animator;

        bool playing;
        int currentAnimationHash;
        Action currentOnDoneAction;

        protected override void Awake()
        {
            // The close button is bound before base.Awake so the signal is wired before
            // registration reaches the mediator.
            ViewUtils.BindSignalToButton(CloseButton, OnCloseButtonClickedSignal);
            base.Awake();
            // Reset before PlayAnimation, which may set it to true.
            playing = false;
            Animator = GetComponentInChildren<Animator>();
            // If the Start state is missing, OnViewReady runs synchronously inside Awake.
            PlayAnimation(StartAnimation, OnViewReady);
        }

        protected virtual void OnViewReady()
        {
            // NOP Derived classes can do whatever they want.
        }

        /// <summary>
        /// Determines whether or not the view is lockable.
        /// 
        /// The meaning of lockable for views is that the JUICE FX classes
        /// lock down the view so that all input is disabled to prevent closing
        /// the screen multiple times.
        /// </summary>
        public virtual bool CanForceClose()
        {
            return true;
        }

        /// <summary>
        /// Kicks off the (lockable) end animation. After this is done, the
        /// OnViewClosedSignal.Disptach method will be invoked.
        /// 
        /// NOTE: This doesn't necessarily destroy the view. The sub-classes
        /// have to do that logically, either here or within the OnViewClosedSignal
        /// listener methods.
        /// </summary>
        public virtual void Close()
        {
            // With no End state, OnCloseDone runs at once and the view is destroyed in this call.
            PlayAnimation(EndAnimation, OnCloseDone);
        }

        /// <summary>
        /// Closes the view immediately, no animations, no nothing.
        /// As expected, this doesn't happen often, but can in
        /// extreme cases where Unity is on its way out.
        /// </summary>
        public virtual void CloseImmediately()
        {
            OnCloseDone();
        }

        /// <summary>
        /// Destroys the <see cref="GameObject"/> and sends out through any interested
        /// listeners that we've closed.
        /// </summary>
        protected virtual void OnCloseDone()
        {
            // Listeners are notified before Destroy; Unity destroys the object at the end of the
            // frame, so they can still read it.
            OnViewClosedSignal.Dispatch();
            Destroy(gameObject);
        }

        protected void PlayAnimation(string animationName, Action onDone)
        {
            // Only states on layer 0 are checked, matching the layer polled in Update.
            bool validAnimation = Animator != null &&
                Animator.HasState(0, Animator.StringToHash(animationName));
            if (validAnimation)
            {
                playing = true;
                // Starting a new animation replaces the pending callback; the earlier one is never
                // called.
                currentOnDoneAction = onDone;
                currentAnimationHash = Animator.StringToHash(animationName);
                Animator.Play(animationName);
            }
            else
            {
                // With no Animator or no such state the callback runs immediately, so callers must
                // tolerate synchronous completion.
                onDone();
            }
        }

        public void Update()
        {
            if (playing && Animator != null)
            {
                var state = Animator.GetCurrentAnimatorStateInfo(0);
                // normalizedTime reaches 1.0 at the end of the first loop, so looping states also
                // complete after one pass.
                if (state.shortNameHash == currentAnimationHash &&
                    state.normalizedTime >= 1.0f)
                {
                    // Cleared before invoking, so a callback that starts another animation is not
                    // overwritten.
                    playing = false;
                    currentOnDoneAction();
                }
            }
        }

    }
}
