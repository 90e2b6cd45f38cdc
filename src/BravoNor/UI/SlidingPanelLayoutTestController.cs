/*
 * Drives a SlidingPanelLayout from test UI. It forwards next, previous and jump calls, and at
 * Start it spawns one numbered button per step under each assigned parent: one set animates to the
 * step and the other jumps there instantly. If no layout is assigned, it uses one found in the
 * scene. Each set's heading text is shown only when that set's parent exists and there is at least
 * one step.
 */
using System;
using TMPro;
using UnityEngine;

namespace BravoNor.UI {
    public class SlidingPanelLayoutTestController : MonoBehaviour {
        [SerializeField]
        public SlidingPanelLayout SlidingPanel;
        
        [SerializeField]
        public HeroesButton HeroesButtonPrefab;
        
        [SerializeField]
        public RectTransform PanelButtonTransform;
        
        [SerializeField]
        public RectTransform PanelInstantButtonTransform;
        
        [SerializeField]
        public TextMeshProUGUI AnimateToPanelText;
        
        [SerializeField]
        public TextMeshProUGUI InstantJumpPanelText;

        public void Start() {
            // if in scene, grab reference
            if (SlidingPanel == null) {
                SlidingPanel = FindObjectOfType<SlidingPanelLayout>();
            }
            
            SpawnPanelButtons();
        }

        public void SpawnPanelButtons() {

            if (AnimateToPanelText != null) {
                AnimateToPanelText.gameObject.SetActive(
                    PanelButtonTransform != null && SlidingPanel.StepCount > 0);
            }
            
            if (PanelButtonTransform != null) {
                string gameObjectNameFormat = "btn_animateToPanel: {0}";
                // Buttons are created in step order, and the sibling-index lookup in SetupButton
                // depends on that order.
                for (int i = 0; i < SlidingPanel.StepCount; i++) {

                    SetupButton(i, SetCurrentStep, gameObjectNameFormat, PanelButtonTransform);
                }
            }

            if (InstantJumpPanelText != null) {
                InstantJumpPanelText.gameObject.SetActive(
                    PanelInstantButtonTransform != null && SlidingPanel.StepCount > 0);
            }

            if (PanelInstantButtonTransform != null) {
                string gameObjectNameFormat = "btn_instantJumpToPanel: {0}";
                for (int i = 0; i < SlidingPanel.StepCount; i++) {

                    SetupButton(i, SetActivePanelInstant, gameObjectNameFormat, PanelInstantButtonTransform);
                }
            }
        }

        void SetupButton(
            int index, 
            Action<int> tapSignalCallback, 
            string gameObjectNameFormat,
            RectTransform parentTransform) {

            // The clone is activated explicitly because Instantiate copies the prefab's active
            // state.
            var button = Instantiate(HeroesButtonPrefab);
            button.gameObject.SetActive(true);

            // Labels are one-based, so step 0 shows 1 and its object is named with 1.
            string indexDisplayValue = (index + 1).ToString();
            // The tap sends the button's sibling index rather than the loop index, so steps match
            // only when the parent holds just these buttons in creation order; the third button,
            // labelled 3, then sends 2.
            button.TapSignal.AddListener(() => {
                    tapSignalCallback(button.transform.GetSiblingIndex());
                });
            button.Label.SetText(indexDisplayValue);
            button.name = string.Format(gameObjectNameFormat, indexDisplayValue);

            button.transform.SetParent(parentTransform, false);
        }

        public void NextPanel() {
            SlidingPanel.NextPanel();
        }

        public void PreviousPanel() {
            SlidingPanel.PreviousPanel();
        }
        
        public void NextPanelInstant() {
            SlidingPanel.NextPanelInstant();
        }

        public void PreviousPanelInstant() {
            SlidingPanel.PreviousPanelInstant();
        }

        public void SetCurrentStep(int stepIndex) {
            SlidingPanel.SetCurrentStep(stepIndex);
        }

        public void SetActivePanelInstant(int panelIndex) {
            SlidingPanel.SetActivePanelInstant(panelIndex);
        }
    }
}
