/*
 * Holds the mulligan screen's parts: the cards on offer, one refresh button per card, the speech
 * bubble, the done button, the scrim, the timer and the spinner. StartMulligan builds the scrim
 * and plays the enter animations, and AddCard places each card's button. The mediator resolves
 * taps through the lookup methods to a card, a refresh button or the done button.
 * ShowEndMulliganButtonPressed or VisualEndMulligan sets the visual end state. EndMulligan or
 * EndMulliganPrematurely then destroys the scrim and buttons and clears the card list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TouchScript.Gestures;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// TapGesture is required so that Awake can fetch it; the mediator subscribes to its Tapped
    /// event.
    /// </summary>
    [RequireComponent(typeof(TapGesture))]
    public class MulliganViewComponent : View, MulliganView, ViewObject
    {
        static readonly AnimationParameter StopTrigger = "StopWaitTrigger";
        [HideInInspector] public TapGesture TapGesture;
        public List<Vector3> CardPositions;
        public string RefreshButtonPrefab;
        public string ScrimPrefab;

        public Signal MulliganStartedSignal = new Signal();
        public MulliganDropAnimationProperties DropAnimProperties;
        public LocalDrawCardForMulliganAnimationProperties DrawCardAnimProperties;
        public MecanimControlledViewComponent SpeechBubble;
        public MecanimControlledViewComponent DoneButton;
        public TMPro.TextMeshProUGUI SpeechBubbleText;
        public TurnTimerViewController MulliganTimerView;

        public MulliganSpinnerView Spinner;
        public Vector3 DoneButtonOffsetFromCard = new Vector3(0, -1.2f, 0);

        /// <summary>
        /// Cards and Buttons grow together in AddCard; each button keeps a reference to its card
        /// instead of relying on matching indices.
        /// </summary>
        public List<CardView> Cards = new List<CardView>();
        public List<MulliganButton> Buttons = new List<MulliganButton>();
        MecanimControlledViewComponent Scrim;
        private bool IsActive;

        protected override void Awake()
        {
            base.Awake();
            TapGesture = GetComponent<TapGesture>();
        }

        public void SetSpeechBubbleTextString(string text)
        {
            SpeechBubbleText.text = text;
        }

        public void StartMulligan(ResourceInstantiator instantiator)
        {
            IsActive = true;

            Scrim = instantiator.InstantiatePrefab<MecanimControlledViewComponent>(ScrimPrefab, gameObject);
            SpeechBubble.SendTrigger(AnimatorParameters.EnterTrigger);
            DoneButton.SendTrigger(AnimatorParameters.EnterTrigger);
            Scrim.SendTrigger(AnimatorParameters.EnterTrigger);
            GetComponent<BoxCollider>().enabled = true;

            MulliganStartedSignal.Dispatch();
        }

        /// <summary>
        /// Stops the timer, exits the done button and every refresh button, shows the spinner and
        /// disables the tap collider. It runs after a done tap, after a forced end, or from
        /// VisualEndMulligan.
        /// </summary>
        public void ShowEndMulliganButtonPressed()
        {
            MulliganTimerView.StopObservingTimer();
            HideAllButtons();
            ShowSpinner();
            GetComponent<BoxCollider>().enabled = false;
        }

        private void ShowSpinner()
        {
            if (null != Spinner)
                Spinner.Show();
        }

        private void HideAllButtons()
        {
            DoneButton.SendTrigger(AnimatorParameters.HiddenTrigger);
            foreach (MulliganButton button in Buttons)
            {
                button.ButtonObj.HandleExit();
            }
        }

        // There's probably a better way to do this. But I can't think of it.
        // This handles the animation for the all the stuff.
        public void VisualEndMulligan()
        {
            SpeechBubble.SendTrigger(AnimatorParameters.HiddenTrigger);
            // The scrim gets its next trigger rather than a hidden one; it is destroyed only in
            // EndMulligan.
            Scrim.SendTrigger(AnimatorParameters.NextTrigger);
            ShowEndMulliganButtonPressed();
        }

        public void EndMulligan(ObjectLifecycleManager killer)
        {
            IsActive = false;
            killer.Destroy(Scrim);
            // Card views are only dropped from the list here, not destroyed;
            // EndMulliganPrematurely deletes them first.
            Cards.Clear();
            DestroyButtons(killer);
            HideSpinner();
        }

        private void HideSpinner()
        {
            if (null != Spinner)
                Spinner.Hide();
        }

        private void DestroyButtons(ObjectLifecycleManager killer)
        {
            foreach (MulliganButton button in Buttons)
            {
                killer.Destroy(button.ButtonObj.gameObject);
            }
            Buttons.Clear();
        }

        public void EndMulliganPrematurely(ObjectLifecycleManager killer, CardViewDeleter cardDeleter)
        {
            IsActive = false;
            foreach (CardView cardView in Cards)
            {
                cardDeleter.DeleteCard(cardView);
            }
            EndMulligan(killer);
        }

        public void AddCard(CardView cardView, int index, ResourceInstantiator instantiator)
        {
            SimpleTapOnceButtonView button = instantiator.InstantiatePrefab<SimpleTapOnceButtonView>(RefreshButtonPrefab, gameObject);
            // The button sits at the card's slot plus DoneButtonOffsetFromCard, so a slot at (2,
            // 0, 0) puts it at (2, -1.2, 0). index must be a valid CardPositions index.
            button.transform.position = CardPositions[index] + DoneButtonOffsetFromCard;
            Buttons.Add(new MulliganButton()
            {
                ButtonObj = button,
                AssociatedCard = cardView
            });
            Cards.Add(cardView);
        }

        public CardView GetCardTappedAt(Vector3 pos)
        {
            CardView cardTapped = null;
            // Every card is checked, so when several cards overlap the point the last one in the
            // list wins; the result is null if none is hit.
            foreach (CardView card in Cards)
            {
                if (card.Overlaps(pos))
                {
                    cardTapped = card;
                }
            }

            return cardTapped;
        }

        public MulliganButton FindTappedMulliganButton(Vector3 pos)
        {
            foreach (MulliganButton button in Buttons)
            {
                if (button.ButtonObj.Overlaps(pos))
                {
                    return button;
                }
            }

            return null;
        }

        public bool HasTappedButton(Vector3 pos)
        {
            return DoneButton.GetComponent<BoxCollider2D>().OverlapPoint(pos);
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public bool Overlaps(Vector2 point)
        {
            // Always false: the screen itself is never a tap target.
            return false;
        }

        public void ReplaceCard(CardView oldCard, CardView newCard)
        {
            EndWaitingForCardReplacementAnimation(oldCard);

            // Inserting before removing keeps the new card at the old index: replacing B with D in
            // [A, B, C] gives [A, D, B, C] and then [A, D, C]. oldCard must be in Cards, since
            // IndexOf returns -1 otherwise and Insert then throws.
            int cardIndex = Cards.IndexOf(oldCard);
            Cards.Insert(cardIndex, newCard);
            Cards.Remove(oldCard);

            // The new card takes the final scale from the draw animation settings and is snapped
            // to its slot without a tween.
            Vector3 scale = GetDrawCardAnimProperties().FinalScale;
            newCard.GetGameObject().transform.localScale = scale;

            newCard.GetGameObject().transform.position = CardPositions[cardIndex];
        }

        private void EndWaitingForCardReplacementAnimation(CardView oldCard)
        {
            MulliganButton button = GetButtonForView(oldCard);
            if (button != null)
            {
                // The old card's button gets StopWaitTrigger; a card with no button is skipped.
                button.ButtonObj.SetTrigger(StopTrigger);
            }
        }

        private MulliganButton GetButtonForView(CardView card)
        {
            foreach (MulliganButton button in Buttons)
            {
                if (button.AssociatedCard == card)
                    return button;
            }

            return null;
        }

        public List<CardView> GetCards()
        {
            // Returns the live list, so changes made by callers affect this view.
            return Cards;
        }

        public List<Vector3> GetCardPositions()
        {
            return CardPositions;
        }

        public MulliganDropAnimationProperties GetDropAnimProperties()
        {
            return DropAnimProperties;
        }

        public LocalDrawCardForMulliganAnimationProperties GetDrawCardAnimProperties()
        {
            return DrawCardAnimProperties;
        }

        public bool GetIsActive()
        {
            return IsActive;
        }

        public void AnimateRefreshedCard(CardView card)
        {
            // Rotates the card out through CardRotationTweener; the mediator calls this after
            // sending the mulligan signal.
            CardRotationTweener.RotateCardOut(card);
        }

        /// <summary>
        /// Pairs a refresh button with its card. The mediator sets WasTapped so that each button
        /// triggers at most one mulligan.
        /// </summary>
        public class MulliganButton
        {
            public SimpleTapOnceButtonView ButtonObj;
            public CardView AssociatedCard;
            public bool WasTapped;
        }

    }
}
