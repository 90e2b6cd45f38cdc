/*
 * Defines the context that hands the initial quest presentations to the rollup mediator, and the
 * MonoBehaviour view that holds the inspector-set panel holders, timings, animation names, sound
 * name and buttons. The view turns button taps and the back button into Strange signals.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Quests
{
    public class QuestRollupScreenContext
    {
        /// <summary>
        /// Starts empty, so a context with nothing added gives the mediator's loop zero passes.
        /// </summary>
        public List<QuestRollupQuestPresentation> Presentations = new List<QuestRollupQuestPresentation>();
    }

    public class QuestRollupScreenView : MonoBehaviour
    {
        public List<QuestRollupPanelHolderView> Panels;
        public GameObject InactivePanelHoldingPoint;
        public float TimeBetweenEnterAnims = 0.33f;
        public string PanelEnterAnim;
        public float TimeAfterEnterAnims = 0.25f;
        public float TimeBetweenPanelAnims = 0.15f;
        public string PanelSwapAnim;
        public string ProgressSound;
        public float TimeAfterAllCollected = 0.25f;
        public Button CollectButton;
        public Button ContinueButton;

        public Signal OnCollectButtonTapped = new Signal();
        public Signal OnContinueButtonTapped = new Signal();

        /// <summary>
        /// No bounds check: an index outside Panels throws ArgumentOutOfRangeException from List.
        /// </summary>
        public QuestRollupPanelHolderView GetPanelHolder(int panelIndex)
        {
            return Panels[panelIndex];
        }

        public int GetSupportedPanelCount()
        {
            return Panels.Count;
        }

        /// <summary>
        /// Either button may be left unassigned in the inspector. The null checks make these
        /// setters and the back-button handler do nothing for a missing button.
        /// </summary>
        public void SetCollectButtonEnabled(bool isEnabled)
        {
            if(CollectButton != null)
            {
                CollectButton.gameObject.SetActive(isEnabled);
            }
        }

        public void SetContinueButtonEnabled(bool isEnabled)
        {
            if(ContinueButton != null)
            {
                ContinueButton.gameObject.SetActive(isEnabled);
            }
        }

        public void HandleCollectButtonTapped()
        {
            OnCollectButtonTapped.Dispatch();
        }

        public void HandleContinueButtonTapped()
        {
            OnContinueButtonTapped.Dispatch();
        }

        // Hook to Back button on controller
        public void HandleBackButtonPressed()
        {
            // The two checks are independent: if both buttons are active in the hierarchy, collect
            // is dispatched first and then continue.
            if(CollectButton != null && CollectButton.gameObject.activeInHierarchy)
            {
                HandleCollectButtonTapped();
            }
            if(ContinueButton != null && ContinueButton.gameObject.activeInHierarchy)
            {
                HandleContinueButtonTapped();
            }
        }
    }
}
