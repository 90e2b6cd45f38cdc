/*
 * Deck editor screen view holding the header panels, the deck name input, audio event names and
 * flying-card animation settings. It turns deck name clicks and entered names into signals. For a
 * card move, it picks an audio event from the destination and the card's new count in the deck.
 */
using System.Collections.Generic;
using BravoNor.Progression;
using BravoNor.UI;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Serialization;

namespace BravoNor.DeckEditor
{
    public class DeckEditorView : CardScreenView
    {
        public DeckHeaderPanelView DeckHeaderPanelView;

        public DeckHeaderDeckInfoBarView DeckHeaderDeckInfoBarView;

        public DeckNameInputView DeckNameInputView;

        public string AddFirstAudioEvent;
        public string AddSecondAudioEvent;
        public string AddThirdAudioEvent;
        public string AddFourthAudioEvent;

        public string AddFailedOutOfCardsAudioEvent;
        public string AddFailedTooManyInStackAudioEvent;
        public string AddFailedTooManyInDeckAudioEvent;

        public string RemoveFirstAudioEvent;
        public string RemoveSecondAudioEvent;
        public string RemoveThirdAudioEvent;
        public string RemoveFourthAudioEvent;

        public bool DoCardFlyingAnim;

        public float CardFlyingTime;
        public float CardFlyingFadeOutTime;
        public LeanTweenType CardFlyingTweenType;

        public List<DeckEditorCardSorter.SortInstruction> NewCardSortOrder = new List<DeckEditorCardSorter.SortInstruction>();

        /// <summary>
        /// NonSerialized keeps Unity from serializing the signal, so each instance keeps the one
        /// its initializer creates.
        /// </summary>
        [System.NonSerialized]
        public Signal<string> OnNewDeckNameEntered = new Signal<string>();

        [System.NonSerialized]
        public Signal OnDeckNameClicked = new Signal();

        public void SetupForHeroSelectedMode(string heroId, Sprite superpowerCardSprite)
        {
            DeckHeaderPanelView.ConfigureHeroSelectedPanelFor(heroId, superpowerCardSprite);
            DeckHeaderPanelView.SnapToHeroSelectedPanel();
        }

        public void OnDeckNameClick()
        {
            OnDeckNameClicked.Dispatch();
        }

        /// <summary>
        /// Reads the input field's current text at the moment the name is submitted and dispatches
        /// it; the text is empty when no input field is assigned.
        /// </summary>
        public void HandleNewDeckNameEntered()
        {
            var currentText = DeckNameInputView.GetCurrentText();
            OnNewDeckNameEntered.Dispatch(currentText);
        }

        /// <summary>
        /// Moving to the deck maps a new count of 1, 2 and 3 to the first three add events, and any
        /// other count, including 0 or 4 and above, to the fourth.
        /// </summary>
        public string GetAudioEventForMove(CardLocation targetLocation, int newCountInDeck)
        {
            if (targetLocation == CardLocation.Deck)
            {
                switch (newCountInDeck)
                {
                    case 1:
                        return AddFirstAudioEvent;
                    case 2:
                        return AddSecondAudioEvent;
                    case 3:
                        return AddThirdAudioEvent;
                    default:
                        return AddFourthAudioEvent;
                }
            }
            else
            {
                // Any target other than Deck counts as a removal. A new count of 0, 1 or 2 picks
                // the first three remove events, otherwise the fourth; removing a card that leaves
                // 2 copies returns RemoveThirdAudioEvent.
                switch (newCountInDeck)
                {
                    case 0:
                        return RemoveFirstAudioEvent;
                    case 1:
                        return RemoveSecondAudioEvent;
                    case 2:
                        return RemoveThirdAudioEvent;
                    default:
                        return RemoveFourthAudioEvent;
                }
            }
        }
    }
}
