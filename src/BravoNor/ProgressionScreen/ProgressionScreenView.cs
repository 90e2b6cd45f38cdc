/*
 * Drives the progression screen's map area and buttons. Awake builds one shared
 * ProgressionScreenState and three transitions over it: an immediate one, and sliding ones with
 * direction 1 for Next and -1 for Previous, all dispatching MapTransitionCompleteSignal. ShowMap
 * writes the title, timing settings and new map into that state, marks it transitioning, then runs
 * the chosen transition in a coroutine. Button handlers only dispatch signals, and the play
 * button's interactable state is read and set through its Button component.
 */
using System.Collections;
using System.Collections.Generic;
using BravoNor.DeckSelector;
using BravoNor.ScheduledEvents;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.ProgressionScreen
{
    public class ProgressionScreenView : View
    {
        public enum Direction
        {
            InPlace,
            Next,
            Previous
        }

        public GameObject ProgressionScreenBackgroundObjects;
        public TextMeshProUGUI TitleText;
        public GameObject PreviousButton;
        public GameObject NextButton;
        public GameObject PlayButton;
        public GameObject TransitionDivider;
        public ProgressionScreenState State;
        ImmediateProgressionScreenTransition ImmediateTransition;
        SlidingProgressionScreenTransition NextTransition;
        SlidingProgressionScreenTransition PreviousTransition;
        
        [Header("New Deck Widget")]
        public List<GameObject> OnlyShownWithNewDeckWidget;

        public FancyDeckSelectionPanelView DeckSelectionPanel;

        public ScheduledEventsBoostMultiplierView ScheduledEventsBoostMultiplierView;

        // Fields
        public int ScreenLookaheadLimit = 3;
        public float TransitionTime = 0.5f;
        public LeanTweenType TransitionEase = LeanTweenType.easeOutQuart;
        public readonly Signal SelectNextSignal = new Signal();
        public readonly Signal SelectPreviousSignal = new Signal();
        public readonly Signal PlayPressedSignal = new Signal();
        public readonly Signal MapTransitionCompleteSignal = new Signal();
        /// <summary>
        /// The slide distance is half of this: with 25, maps move 12.5 units.
        /// </summary>
        public float MapWidth = 25.0f;

        protected override void Awake()
        {
            // Only the attach point and divider are set here; the remaining fields are filled on
            // each ShowMap call.
            State = new ProgressionScreenState
            {
                ScreenAttachPoint = ProgressionScreenBackgroundObjects,
                TransitionDivider = TransitionDivider
            };

            ImmediateTransition = new ImmediateProgressionScreenTransition(State, MapTransitionCompleteSignal);
            NextTransition = new SlidingProgressionScreenTransition(State, 1, MapTransitionCompleteSignal);
            PreviousTransition = new SlidingProgressionScreenTransition(State, -1, MapTransitionCompleteSignal);

            // The divider stays hidden until a sliding transition shows it.
            TransitionDivider.SetActive(false);
            base.Awake();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Stops any slide still running when the view is destroyed.
            NextTransition.Cancel();
            PreviousTransition.Cancel();
        }

        public void ShowMap(GameObject map, string titleText, Direction direction)
        {
            SetTitleText(titleText);

            // Copied on every call, so changes to TransitionTime, TransitionEase or MapWidth apply
            // from the next transition.
            State.TransitionTime = TransitionTime;
            State.TransitionEase = TransitionEase;
            State.ScreenWidth = MapWidth;
            State.NextScreen = map;
            // Cleared by the transition when it finishes; the IsTransitioning property reports
            // this flag.
            State.IsTransitioning = true;

            var transition = GetTransition(direction);
            StartCoroutine(RunTransition(transition));
        }

        IEnumerator RunTransition(ProgressionScreenTransition transition)
        {
            transition.SetupNextScreen();
            // Waits one frame between placing the new map and starting the transition.
            yield return null;
            transition.Start();
        }

        private ProgressionScreenTransition GetTransition(Direction direction)
        {
            if (direction == Direction.Next)
            {
                return NextTransition;
            }
            if (direction == Direction.Previous)
            {
                return PreviousTransition;
            }
            // InPlace and any other value use the immediate swap.
            return ImmediateTransition;
        }
            
        private void SetTitleText(string text)
        {
            if (null != TitleText)
            {
                TitleText.text = text;
            }
        }

        public void SetHasPrevious(bool hasPrevious)
        {
            PreviousButton.SetActive(hasPrevious);
        }

        public void SetHasNext(bool hasNext)
        {
            NextButton.SetActive(hasNext);
        }

        public bool GetPlayButtonInteractable()
        {
            var buttonComponent = PlayButton.GetComponent<Button>();
            // A play button without a Button component counts as interactable.
            return null == buttonComponent || buttonComponent.interactable;
        }

        public void SetPlayButtonInteractable(bool isEnabled)
        {
            // Ignored when the button is missing or inactive in the hierarchy, so an inactive
            // button keeps its previous interactable value.
            if (null == PlayButton || !PlayButton.gameObject.activeInHierarchy)
                return;
            
            var buttonComponent = PlayButton.GetComponent<Button>();
            if (null == buttonComponent)
                return;
            
            buttonComponent.interactable = isEnabled;
        }

        public void HandleSelectNextPressed()
        {
            SelectNextSignal.Dispatch();
        }

        public void HandleSelectPreviousPressed()
        {
            SelectPreviousSignal.Dispatch();
        }

        public void HandlePlayPressed()
        {
            PlayPressedSignal.Dispatch();
        }

        public bool IsTransitioning
        {
            get { return State.IsTransitioning; }
        }
    }
}
