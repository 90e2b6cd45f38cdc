using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Quests.HeroQuest
{
    /// <summary>
    /// One button per quest of the hero's chain, built by the configurator it is given.
    /// </summary>
    public class HeroQuestProgressButtonPanel : MonoBehaviour
    {
        public Transform ButtonHolder;

        [NonSerialized]
        public HeroQuestChainProgress ChainProgress;

        [NonSerialized]
        public readonly List<HeroQuestProgressQuestSelectionButton> Buttons = new List<HeroQuestProgressQuestSelectionButton>();

        private HeroQuestProgressQuestSelectionButtonConfigurator Configurator;

        public void Init(HeroQuestProgressQuestSelectionButtonConfigurator configurator)
        {
            Configurator = configurator;
        }

        /// <summary>
        /// Rebuilds the buttons; nothing is built before the chain progress is set.
        /// </summary>
        public void PopulatePanel()
        {
            foreach (var button in Buttons)
            {
                if (button != null)
                {
                    Destroy(button.gameObject);
                }
            }
            Buttons.Clear();

            if (ChainProgress == null)
            {
                return;
            }

            Transform parent = ButtonHolder != null ? ButtonHolder : transform;
            for (int i = 0; i < ChainProgress.TotalQuestsInChain; i++)
            {
                var button = Configurator.CreateButton(parent, i, ChainProgress);
                if (button != null)
                {
                    Buttons.Add(button);
                }
            }
        }
    }
}
