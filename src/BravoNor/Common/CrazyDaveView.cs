/*
 * Unity view for the message character. It turns animator state exits and input into local signals
 * and exposes Show, ShowMessage and Hide as animator triggers. Awake wires input start events to
 * InputReceivedSignal and registers exit handlers. Leaving the enter state fires
 * IntroCompleteSignal and leaving the exit state fires OutroCompleteSignal. The mediator relays
 * these local signals to the shared ones, so the view holds no message state of its own.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;
using TMPro;
using BravoNor.Application;

namespace BravoNor.Common
{
    /// <summary>
    /// These attributes make Unity add the components, so the GetComponent calls in Awake find
    /// them.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(InputNotifier))]
    [RequireComponent(typeof(StateMachineBehaviourListener))]
    public class CrazyDaveView : View
    {
        public const string PREFAB_PATH = "Prefabs/FTUE/CrazyDave";
        
        public TextMeshProUGUI SpeechBubbleText;

        /// <summary>
        /// When true, the mediator hides this view only after a scrim-hole click has been received.
        /// </summary>
        public bool WaitForCutoutClicked;

        private Animator Animator;
        private StateMachineBehaviourListener AnimatorListener;
        private InputNotifier InputNotifier;

        public Signal IntroCompleteSignal = new Signal();
        public Signal OutroCompleteSignal = new Signal();
        public Signal InputReceivedSignal = new Signal();

        private static readonly AnimationParameter ShowSpeechBubbleTrigger = "ShowSpeechBubbleTrigger";
        private static readonly AnimationParameter HideScrimTrigger = "HideScrimTrigger";

        protected override void Awake()
        {
            base.Awake();

            InputNotifier = GetComponent<InputNotifier>();
            // Every input start is forwarded, whether or not a message is showing. The runner
            // decides whether a tap advances.
            InputNotifier.AddInputStartHandler(InputReceivedSignal.Dispatch);

            Animator = GetComponent<Animator>();
            AnimatorListener = GetComponent<StateMachineBehaviourListener>();
            // The intro counts as complete when the animator leaves the enter state, not when it
            // enters it.
            AnimatorListener.RegisterExitAction(AnimatorStates.EnterState.Id, HandleIntroComplete);
            AnimatorListener.RegisterExitAction(AnimatorStates.ExitState.Id, HandleOuttroComplete);
            
        }

        private void HandleOuttroComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
        {
            OutroCompleteSignal.Dispatch();
        }

        private void HandleIntroComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs) 
        {
            IntroCompleteSignal.Dispatch ();
        }

        public void ShowMessage (string text)
        {
            // The text is set before the trigger fires, so the speech bubble animation shows the
            // new message.
            SpeechBubbleText.text = text;
            Animator.SetTrigger(ShowSpeechBubbleTrigger.Id);
        }

        public void Show ()
        {
            Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
        }

        public void Hide ()
        {
            Animator.SetTrigger (AnimatorParameters.ExitTrigger.Id);
            // Hiding sets two triggers: the exit animation and the one that hides the scrim.
            Animator.SetTrigger(HideScrimTrigger.Id);
        }
    }
}
