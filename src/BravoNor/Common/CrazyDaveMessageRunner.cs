/*
 * Drives a sequence of character messages through signals. Start stores the list, listens for
 * intro and outro completion and asks the view to appear. When the intro ends, taps start being
 * handled and the first message is shown. Each later tap advances only if the list's TapDelay has
 * passed since the previous message. After the last message the view is told to hide. When its
 * outro finishes, the listeners are removed, the list is dropped and CompleteSignal fires. Start
 * does not reset NextMessageIndex.
 */
using System;
using BravoNor.Store;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;
using Object = UnityEngine.Object;


namespace BravoNor.Common
{
    public class CrazyDaveMessageRunner
    {
        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject]
        public TimeProvider TimeProvider { private get; set; }

        [Inject]
        public CrazyDaveIntroCompleteSignal CrazyDaveIntroCompleteSignal { private get; set; }
        [Inject]
        public CrazyDaveOutroCompleteSignal CrazyDaveOutroCompleteSignal { private get; set; }
        [Inject]
        public ShowCrazyDaveMessageSignal ShowCrazyDaveMessageSignal { private get; set; }
        [Inject]
        public ShowCrazyDaveSignal ShowCrazyDaveSignal { private get; set; }
        [Inject]
        public HideCrazyDaveSignal HideCrazyDaveSignal { private get; set; }
        [Inject]
        public CrazyDaveTappedSignal CrazyDaveTappedSignal { private get; set; }

        /// <summary>
        /// Fires once per run, after the outro animation ends, not when the last message is
        /// dismissed.
        /// </summary>
        public readonly Signal CompleteSignal = new Signal();

        MessageList Messages;
        /// <summary>
        /// The index of the next message to show. GetNextMessageId advances it.
        /// </summary>
        int NextMessageIndex;
        /// <summary>
        /// Unscaled time of the last message shown, used to throttle taps.
        /// </summary>
        float TimeLastMessageShown;

        public void Start (MessageList messages)
        {
            Messages = messages;

            CrazyDaveIntroCompleteSignal.AddListener (HandleIntroComplete);
            CrazyDaveOutroCompleteSignal.AddListener(HandleOutroComplete);

            ShowCrazyDaveSignal.Dispatch();
        }
        
        void HandleIntroComplete ()
        {
            // The intro listener is removed so a later intro cannot restart the sequence. The tap
            // listener is added only now, so taps during the intro are ignored.
            CrazyDaveIntroCompleteSignal.RemoveListener (HandleIntroComplete);
            CrazyDaveTappedSignal.AddListener(HandleInputReceived);
            ShowNextMessage();
        }

        void ShowNextMessage()
        {
            if(HasMoreMessages())
            {
                var messageId = GetNextMessageId();
                // An empty or null id produces an empty speech bubble without a lookup, but it
                // still uses up a tap.
                var message = string.IsNullOrEmpty(messageId)
                    ? string.Empty
                    : LocalizationMapper.TranslateString(messageId);

                TimeLastMessageShown = TimeProvider.GetUnscaledTime();
                ShowCrazyDaveMessageSignal.Dispatch(message);
            }
            else
            {
                // HideView removes the tap listener, so taps during the outro cannot move past the
                // end.
                HideView();
            }
        }

        void HandleInputReceived()
        {
            var timeNow = TimeProvider.GetUnscaledTime();
            var enoughTimePassed = EnoughTimePassedSinceLastMessage(timeNow);

            // Taps that come too early are dropped, not queued. With TapDelay 1.5 and a message
            // shown at 10.0, a tap at 11.0 (1.0 elapsed) does nothing and a tap at 11.6 advances.
            if(enoughTimePassed)
            {
                ShowNextMessage();
            }
        }

        void HideView()
        {
            CrazyDaveTappedSignal.RemoveListener(HandleInputReceived);
            HideCrazyDaveSignal.Dispatch();
        }

        void HandleOutroComplete()
        {
            CrazyDaveOutroCompleteSignal.RemoveListener(HandleOutroComplete);
            // Covers an outro that ends without HideView having run, so no tap listener is left
            // behind.
            CrazyDaveTappedSignal.RemoveListener(HandleInputReceived);

            // Clearing the list makes HasMoreMessages return false from now on.
            Messages = null;
            CompleteSignal.Dispatch();
        }
        
        public bool HasMoreMessages()
        {
            // Returns false both after completion and when Start received null. A null list makes
            // ShowNextMessage hide straight away.
            return Messages != null
                && NextMessageIndex < Messages.MessageIds.Count;
        }

        public string GetNextMessageId()
        {
            // Post-increment returns the current id and then advances. Callers must check
            // HasMoreMessages first.
            return Messages.MessageIds[NextMessageIndex++];
        }

        public bool EnoughTimePassedSinceLastMessage (float currentTime)
        {
            var timeSinceLastMessage = currentTime - TimeLastMessageShown;
            // The comparison uses >=, so a tap exactly TapDelay seconds after the last message
            // advances. Unscaled time keeps the throttle working while Time.timeScale is zero.
            return timeSinceLastMessage >= Messages.TapDelay;
        }
    }
}
