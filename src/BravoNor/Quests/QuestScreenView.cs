using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using BravoNor.UI;

namespace BravoNor.Quests
{
    /// <summary>
    /// Quest menu view: a standard quest tab and a hero quest tab, a panel per PanelViews entry,
    /// and a prompt to go online.
    /// </summary>
    public class QuestScreenView : View
    {
        public readonly Signal BackButtonPressedSignal = new Signal();
        public readonly Signal ReminderButtonPressedSignal = new Signal();
        public readonly Signal SkuButtonPressedSignal = new Signal();
        public readonly Signal GoOnlinePromptPressedSignal = new Signal();
        public List<QuestPanelView> ActivePanels { get; private set; }
        public GameObject QuestPanel;
        public GameObject HeroQuestPanel;
        public HeroesButton QuestButton;
        public HeroesButton HeroQuestButton;

        public List<QuestPanelQuestScreenController> PanelViews;

        public GameObject GoOnlinePrompt;

        protected override void Awake()
        {
            base.Awake();
            // Capacity only; the list stays empty until CreateViews fills it.
            ActivePanels = new List<QuestPanelView>(PanelViews.Count);
        }

        // Hook up BackButtonPressedSignal to Back Button on the controller in the ui editor via 'On Click ()'
        public void OnBackButtonPressed()
        {
            BackButtonPressedSignal.Dispatch();
        }

        // Hook up ReminderButtonPressedSignal to the ? button on the controller in the ui editor via 'On Click ()'
        public void OnReminderButtonPressed()
        {
            ReminderButtonPressedSignal.Dispatch();
        }

        // Hook up SkuButtonPressedSignal to the Gear button on the controller in the ui editor via 'On Click ()'
        public void OnSkuButtonPressed()
        {
            SkuButtonPressedSignal.Dispatch();
        }

        public void OnGoOnlinePromptPressed()
        {
            GoOnlinePromptPressedSignal.Dispatch();
        }

        /// <summary>
        /// Builds one QuestPanelView per PanelViews holder, in order, so ActivePanels[i] and
        /// PanelViews[i] always refer to the same slot and Index matches the list position.
        /// </summary>
        public void CreateViews(QuestPanelFactory factory, ResourceLoader resourceLoader)
        {
            for (int i = 0; i < PanelViews.Count; ++i)
            {
                QuestPanelQuestScreenController panelView = PanelViews[i];
                QuestPanelView questPanel = factory.Create(panelView.HolderGameObject);
                panelView.QuestPanel = questPanel;
                questPanel.Index = i;
                questPanel.SetRuntimeAnimator(resourceLoader);
                ActivePanels.Add(questPanel);
            }
        }

        public void SetOnlinePromptActive(bool isActive)
        {
            GoOnlinePrompt.SetActive(isActive);
        }

        /// <summary>
        /// The two tabs are exclusive: enabling one always hides the other.
        /// </summary>
        public void EnableQuestPanel(bool isPanelEnabled)
        {
            QuestPanel.SetActive(isPanelEnabled);
            HeroQuestPanel.SetActive(!isPanelEnabled);
        }
    }
}
