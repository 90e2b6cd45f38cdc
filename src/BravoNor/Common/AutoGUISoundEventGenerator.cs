/*
 * Attaches sound events to the UI controls under a screen or under any GameObject hierarchy. For
 * each Button and ScrollRect it gets or adds an audio event generator on the control's GameObject
 * and hands it the injected sound signal or manager. For each HeroesProgressBar it sets the audio
 * fields on the bar itself. Event names come from the format strings, filled with the screen name
 * and the control's name through GenerateEventName. The injected GenericSoundSignal and
 * SoundManager must be set before any AddHandlers call, because they are copied into each control
 * at that moment.
 */
using System;
using BravoNor.Audio;
using BravoNor.Game;
using BravoNor.UI;
using BravoNor.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Common
{
    public class AutoGUISoundEventGenerator : MonoBehaviour
    {
        [Inject]
        public GenericSoundSignal GenericSoundSignal { private get; set; }

        [Inject]
        public SoundManagerInterface SoundManager { private get; set; }

        [Tooltip("Specifies the format of the event to send to WWise when a touch event begins. {0} will be replaced with the current screen name, and {1} will be replaced with the object name.")]
        public string PointerDownFormatString;

        [Tooltip("Specifies the format of the event to send to WWise when a touch event ends. {0} will be replaced with the current screen name, and {1} will be replaced with the object name.")]
        public string PointerUpFormatString;

        [Tooltip("Specifies the format of the event to send to WWise when a click event occurs. {0} will be replaced with the current screen name, and {1} will be replaced with the object name.")]
        public string PointerClickFormatString;

        [Tooltip("Specifies the format of the event to send to WWise when the user begins to drag a scroller. {0} will be replaced with the current screen name, and {1} will be replaced with the scroller name.")]
        public string ScrollerBeginDragFormatString;

        [Tooltip("Specifies the format of the event to send to WWise when the user stops dragging a scroller. {0} will be replaced with the current screen name, and {1} will be replaced with the scroller name.")]
        public string ScrollerEndDragFormatString;

        public string ProgressBarIncrementFormatString;
        public string ProgressBarDecrementFormatString;
        public string ProgressBarFillAmountRtpcFormatString;

        public void AddHandlersForScreen(ScreenRequest screen)
        {
            AddHandlersForGameObjectsInHierarchy(screen.RootGameObject, screen.Name);
        }

        public void AddHandlersForGameObjectsInHierarchy(GameObject rootGameObject, string namePrefix)
        {
            // Passing true includes inactive buttons, so buttons on hidden panels get events too;
            // the scroller and progress bar searches omit the flag and find only active ones. Each
            // search also includes the root object itself.
            Button[] buttons = rootGameObject.GetComponentsInChildren<Button>(true);
            AddHandlersForButtons(buttons, namePrefix);

            ScrollRect[] scrollers = rootGameObject.GetComponentsInChildren<ScrollRect>();
            AddHandlersForScrollers(scrollers, namePrefix);

            HeroesProgressBar[] progressBar = rootGameObject.GetComponentsInChildren<HeroesProgressBar>();
            AddHandlersForProgressBars(progressBar, namePrefix);
        }

        public void AddHandlersForButtons(Button[] buttons, string screenName)
        {
            foreach (Button button in buttons)
            {
                // Button generators receive only the signal; the SoundManager goes only to
                // scroller generators and progress bars.
                TouchableAudioEventGenerator soundGen = button.gameObject.GetOrAddComponent<TouchableAudioEventGenerator>();
                soundGen.GenericSoundSignal = GenericSoundSignal;
                SetTouchableEvents(soundGen, screenName, button.name);
            }
        }

        public void AddHandlersForScrollers(ScrollRect[] scrollers, string screenName)
        {
            foreach (ScrollRect scroller in scrollers)
            {
                ScrollerAudioEventGenerator scrollerSoundGen = scroller.gameObject.GetOrAddComponent<ScrollerAudioEventGenerator>();
                // SetScroller is called before SoundManager is assigned, because the generator's
                // Update reads the ScrollRect whenever SoundManager is non-null.
                scrollerSoundGen.SetScroller(scroller);
                scrollerSoundGen.GenericSoundSignal = GenericSoundSignal;
                scrollerSoundGen.SoundManager = SoundManager;
                // ScrollerAudioEventGenerator derives from TouchableAudioEventGenerator, so
                // scrollers get the down, up and click names as well as the drag ones.
                SetTouchableEvents(scrollerSoundGen, screenName, scroller.name);
                SetScrollerEvents(scrollerSoundGen, screenName, scroller.name);
            }
        }

        public void AddHandlersForProgressBars(HeroesProgressBar[] progressBars, string screenName)
        {
            foreach (HeroesProgressBar progressBar in progressBars)
            {
                // No component is added for progress bars; their audio fields are set directly on
                // the bar.
                SetProgressBarEvents(progressBar, screenName, progressBar.name);
            }
        }

        private void SetTouchableEvents(TouchableAudioEventGenerator touchableEventGenerator, string screenName, string objectName)
        {
            touchableEventGenerator.DownEvent = GenerateEventName(PointerDownFormatString, screenName, objectName);
            touchableEventGenerator.UpEvent = GenerateEventName(PointerUpFormatString, screenName, objectName);
            touchableEventGenerator.ClickEvent = GenerateEventName(PointerClickFormatString, screenName, objectName);
        }

        private void SetScrollerEvents(ScrollerAudioEventGenerator scrollerEventGenerator, string screenName, string objectName)
        {
            scrollerEventGenerator.BeginDragEvent = GenerateEventName(ScrollerBeginDragFormatString, screenName, objectName);
            scrollerEventGenerator.EndDragEvent = GenerateEventName(ScrollerEndDragFormatString, screenName, objectName);
        }

        private void SetProgressBarEvents(HeroesProgressBar bar, string screenName, string objectName)
        {
            bar.GenericSoundSignal = GenericSoundSignal;
            bar.SoundManager = SoundManager;
            bar.IncrementAudioEvent = GenerateEventName(ProgressBarIncrementFormatString, screenName, objectName);
            bar.DecrementAudioEvent = GenerateEventName(ProgressBarDecrementFormatString, screenName, objectName);
            bar.FillAmountRtpc = GenerateEventName(ProgressBarFillAmountRtpcFormatString, screenName, objectName);
        }

        /// <summary>
        /// Builds one audio name. It formats with {0} as the screen name and {1} as the object
        /// name, drops every "(Clone)" that Unity appends to instantiated objects, then passes the
        /// result through AudioEventNameSanitizer. For example, "Play_{0}_{1}" with "Shop" and
        /// "BuyButton(Clone)" gives "Play_Shop_BuyButton" before sanitizing. A null format string
        /// makes string.Format throw ArgumentNullException, and a placeholder above {1} throws
        /// FormatException.
        /// </summary>
        public static string GenerateEventName(string formatString, string screenName, string objectName)
        {
            var eventName = string.Format(formatString, screenName, objectName);
            eventName = eventName.Replace("(Clone)", string.Empty);
            eventName = AudioEventNameSanitizer.Sanitize(eventName);

            return eventName;
        }
    }
}
