using System;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine.Data;
using BravoNor.Utilities;
using TMPro;
using UnityEngine;

namespace BravoNor.Quests.HeroQuest
{
    /// <summary>
    /// Base of the hero quest panels: shows the hero's chain overview and which step of the chain
    /// the hero has reached.
    /// </summary>
    public class HeroQuestPanelView : MonoBehaviour
    {
        /// <summary>
        /// What a hero quest panel shows, worked out from the chain progress. Rewards is the chain's
        /// reward until a caller overwrites it with the current quest's reward.
        /// </summary>
        public class PanelDataArgs
        {
            public readonly HeroQuestChainProgress ChainProgress;
            public readonly HeroConfig Hero;
            public readonly string Overview;
            public QuestReward Rewards;

            public PanelDataArgs(HeroQuestChainProgress data, HeroDataService heroDataService, ResourceLoader loader, LocalizationMapper localizationMapper)
            {
                ChainProgress = data;
                Hero = heroDataService.GetHero(data.HeroId);
                Overview = string.IsNullOrEmpty(data.OverviewLocKey) ? string.Empty : localizationMapper.TranslateString(data.OverviewLocKey);
            }

            /// <summary>
            /// One-based step shown to the player; a completed chain shows its last step.
            /// </summary>
            public int DisplayedStep
            {
                get
                {
                    return ChainProgress.ChainProgressStatus == QuestChainStatus.Complete
                        ? ChainProgress.TotalQuestsInChain
                        : Math.Min(ChainProgress.CurrentQuestIndex + 1, ChainProgress.TotalQuestsInChain);
                }
            }
        }

        public TextMeshProUGUI OverviewText;
        public TextMeshProUGUI StepText;

        [NonSerialized]
        public PanelDataArgs Data;

        public void SetPanelData(PanelDataArgs data)
        {
            Data = data;
            if (OverviewText != null)
            {
                OverviewText.text = data.Overview;
            }
            if (StepText != null)
            {
                StepText.text = string.Format("{0}/{1}", data.DisplayedStep, data.ChainProgress.TotalQuestsInChain);
            }
        }
    }
}
