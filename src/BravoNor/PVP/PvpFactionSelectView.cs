/*
 * Unity view for picking a PvP faction: SelectPlants and SelectZombies set animator flags, swap
 * which button is shown as selected and then dispatch FactionChosenSignal with the faction for the
 * mediator. SetMode and Play drive the same animator from outside, and the optional new-deck root
 * can be shown or hidden.
 */
using BravoNor.Decks;
using BravoNor.DeckSelector;
using BravoNor.Engine;
using BravoNor.ScheduledEvents;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace BravoNor.PVP
{
    public class PvpFactionSelectView : View
    {
        public GameObject NewDeckSelectionRoot;
        public FancyDeckSelectionPanelView DeckSelectionPanel;
        public ScheduledEventsBoostMultiplierView ScheduledEventsBoostMultiplierView;

        public Signal<FactionType> FactionChosenSignal;
        public Button PlantButton;
        public Button ZombieButton;

        private Animator Animator;

        protected override void Awake()
        {
            base.Awake();
            Animator = GetComponent<Animator>();
            // FactionChosenSignal exists only after Awake, so a mediator must not touch it any
            // earlier.
            FactionChosenSignal = new Signal<FactionType>();
        }

        public void SetMode(PvpMode mode)
        {
            // Any mode other than PvpMode.None counts as chosen.
            var isModeChosen = mode != PvpMode.None;
            Animator.SetBool(PvpModeSelectAnimatorProperty.IsModeChosen.Id, isModeChosen);
        }

        public void SelectPlants()
        {
            // The animator and buttons are updated before the dispatch, so listeners see the view
            // already in its chosen state.
            ToggleFaction(true);

            FactionChosenSignal.Dispatch(FactionType.Plants);
        }

        public void SelectZombies()
        {
            ToggleFaction(false);

            FactionChosenSignal.Dispatch(FactionType.Zombies);
        }

        public void SetNewDeckSelectionPanelVisibility(bool newVisible)
        {
            // The root is optional; when none is assigned the call does nothing.
            if (NewDeckSelectionRoot != null)
            {
                NewDeckSelectionRoot.SetActive(newVisible);
            }
        }

        /// <summary>
        /// For plants this sets IsFactionChosen and Plants to true and Zombies to false, marks
        /// PlantButton selected and non-interactable, and leaves ZombieButton unmarked and
        /// interactable; choosing zombies mirrors this.
        /// </summary>
        private void ToggleFaction(bool isPlants)
        {
            Animator.SetBool(PvpModeSelectAnimatorProperty.IsFactionChosen.Id, true);
            Animator.SetBool(PvpModeSelectAnimatorProperty.Plants.Id, isPlants);
            Animator.SetBool(PvpModeSelectAnimatorProperty.Zombies.Id, !isPlants);

            SetIsSelected(PlantButton, isPlants);
            SetIsSelected(ZombieButton, !isPlants);
        }

        private void SetIsSelected(Selectable button, bool isSelected)
        {
            button.interactable = !isSelected;
            button.animator.SetBool(PvpModeSelectAnimatorProperty.IsSelected.Id, isSelected);
        }

        public void Play()
        {
            Animator.SetTrigger(PvpModeSelectAnimatorProperty.PlayTrigger.Id);
        }
    }
}
