/*
 * A Unity view for a full-screen narrative. Awake sizes a collider so the TapGesture receives
 * taps, then builds a state machine from the animator, the sound manager, tap timings and a
 * notifier wrapping this view's three public signals. Start enables the animator and sends the
 * Start event. After that, frames, taps and AllowDismiss calls are forwarded as state machine
 * updates and events.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TouchScript.Gestures;
using System;

namespace BravoNor.Common
{
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(TapGesture))]
    [RequireComponent(typeof(BoxCollider))]
    public class NarrativeScreenView : View
    {
        /// <summary>
        /// Read once, when the state machine is built in Awake, so changing it afterwards does not
        /// affect the timings.
        /// </summary>
        public bool UseTapToSkipGracePeriod = false;

        public readonly Signal StartSignal = new Signal();
        public readonly Signal DoneSignal = new Signal();
        public readonly Signal TapToSkipSignal = new Signal();

        /// <summary>
        /// The null object lets Update, taps or IsAnimationComplete arrive before Awake without a
        /// null check; they do nothing or return false.
        /// </summary>
        private NarrativeStateMachine StateMachine = NullNarrativeStateMachine.Instance;

        private TapGesture TapGesture;
        private BoxCollider BoxCollider;
        private Animator Animator;

        protected override void Awake()
        {
            base.Awake();

            SetupBoxCollider();
            SetupTapGesture();

            // Must be fetched before CreateStateMachine, which passes Animator into the state
            // machine's constructor.
            Animator = GetComponent<Animator>();
            StateMachine = CreateStateMachine();
        }

        private void SetupTapGesture()
        {
            TapGesture = GetComponent<TapGesture>();
            TapGesture.Tapped += HandleTapped;
        }

        private void SetupBoxCollider()
        {
            BoxCollider = GetComponent<BoxCollider>();
            // The collider is centred 5 units along -z and uses screen pixel counts directly as
            // local size, e.g. a 1920x1080 screen gives 1920x1080x1.
            BoxCollider.center = new Vector3(0, 0, -5);
            BoxCollider.size = new Vector3(Screen.width, Screen.height, 1);
        }

        private NarrativeStateMachine CreateStateMachine()
        {
            NarrativeTapTimings tapTimings = new NarrativeTapTimings(UseTapToSkipGracePeriod);

            NarrativeNotifier notifier = new NarrativeNotifier(
                DoneSignal,
                TapToSkipSignal,
                StartSignal
            );

            return new DefaultNarrativeStateMachine(
                SoundManager.GetInstance(),
                notifier,
                Animator,
                tapTimings
            );
        }

        public void AllowDismiss()
        {
            StateMachine.HandleEvent(
                NarrativeEvent.AllowDismiss
            );
        }

        protected override void Start()
        {
            base.Start();

            Animator.enabled = true;

            StateMachine.HandleEvent(
                NarrativeEvent.Start
            );
        }

        protected override void OnDestroy()
        {
            // Unsubscribing keeps the gesture from calling HandleTapped on a destroyed view.
            TapGesture.Tapped -= HandleTapped;
            base.OnDestroy();
        }

        public void Update()
        {
            StateMachine.Update();
        }

        public void HandleTapped(object sender, EventArgs e)
        {
            StateMachine.HandleEvent(
                NarrativeEvent.Tap
            );
        }

        public bool IsAnimationComplete()
        {
            return StateMachine.IsAnimationComplete();
        }
    }
}
