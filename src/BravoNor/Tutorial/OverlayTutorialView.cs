/*
 * Holds an overlay tutorial's ordered message IDs with the animator triggers for each message, and
 * turns animator state entries into signals. Awake hooks a StateMachineBehaviourListener to
 * TutorialAnimator, so entering the SequenceComplete, WaitForInput and Complete states dispatches
 * ReadyForNextSequenceSignal, WaitForInputSignal and CompleteSignal. Its mediator builds a message
 * runner from GetMessageList and calls TriggerAnimations with a running message index, so the
 * order of EventList ties each message to its animations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BravoNor.Common;
using BravoNor.Store;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Tutorial
{
    /// <summary>
    /// One tutorial step: the message to show and the animator trigger IDs passed to
    /// Animator.SetTrigger(int) when that message appears.
    /// </summary>
    [Serializable]
    public class TutorialEvent
    {
        public string MessageId;
        public List<int> AnimationTriggers = new List<int>();
    }

    [Serializable]
    [RequireComponent(typeof(MessageList))]
    [RequireComponent(typeof(StateMachineBehaviourListener))]
    public class OverlayTutorialView : View
    {
        public readonly Signal WaitForInputSignal = new Signal();
        public readonly Signal ReadyForNextSequenceSignal = new Signal();
        public readonly Signal CompleteSignal = new Signal();

        /// <summary>
        /// SequenceComplete.Id is used in Awake as the key for a state-enter action.
        /// </summary>
        public static AnimationParameter ShowScrim = new AnimationParameter() { Name = "ScrimIntroTrigger" };
        public static AnimationParameter ShowArrow = new AnimationParameter() { Name = "ArrowTrigger" };
        public static AnimationParameter SequenceComplete = new AnimationParameter() { Name = "SequenceComplete" };

        public float TapDelay;
        public Animator TutorialAnimator;
        public List<TutorialEvent> EventList = new List<TutorialEvent>();
        /// <summary>
        /// Filled in at runtime by OverlayTutorialLoadableScreen after the prefab is instantiated,
        /// not in the inspector.
        /// </summary>
        [HideInInspector] public string BaseScreenName;
        [HideInInspector] public Signal TutorialDismissedSignal;

        private StateMachineBehaviourListener AnimatorListener;

        /// <summary>
        /// Uses the MessageList that RequireComponent keeps on this object and appends IDs in
        /// EventList order, so message i matches EventList[i]; a second call would append every ID
        /// again.
        /// </summary>
        public MessageList GetMessageList()
        {
            var messageList = gameObject.GetOrAddComponent<MessageList>();
            messageList.TapDelay = TapDelay;
            foreach (var evt in EventList)
            {
                messageList.MessageIds.Add(evt.MessageId);
            }

            return messageList;
        }

        protected override void Awake()
        {
            base.Awake();
            AnimatorListener = GetComponent<StateMachineBehaviourListener>();
            // TutorialAnimator must be assigned in the inspector before Awake, since the listener
            // reports state entries from that animator.
            AnimatorListener.SetAnimator(TutorialAnimator);

            AnimatorListener.RegisterEnterAction(SequenceComplete.Id, HandleReadyForNextSequence);
            AnimatorListener.RegisterEnterAction(AnimatorTags.WaitForInput.Id, HandleEnteredWaitForInputState);
            AnimatorListener.RegisterEnterAction(AnimatorTags.Complete.Id, HandleViewComplete);
        }

        private void HandleReadyForNextSequence(object sender, BravoNor.Common.StateMachineBehaviourListener.AnimatorEventArgs e)
        {
            ReadyForNextSequenceSignal.Dispatch();
        }

        private void HandleViewComplete(object sender, //the animator
                                        StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
        {
            CompleteSignal.Dispatch();
        }

        private void HandleEnteredWaitForInputState(object sender, //the animator
                                                     StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
        {
            WaitForInputSignal.Dispatch();
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        /// <summary>
        /// Reports no overlap for any point.
        /// </summary>
        public bool Overlaps(Vector2 point)
        {
            return false;
        }

        public void TriggerAnimations(int eventIndex)
        {
            // Indexes outside EventList are ignored: with 3 events, index 3 sets no triggers.
            if(eventIndex < 0 || eventIndex >= EventList.Count)
                return;
            var currentEvent = EventList[eventIndex];
            foreach (int animationTrigger in currentEvent.AnimationTriggers)
            {
                TutorialAnimator.SetTrigger(animationTrigger);
            }
        }
    }
}
