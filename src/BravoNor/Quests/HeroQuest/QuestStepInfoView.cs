using JetBrains.Annotations;
using BravoNor.UI;
using TMPro;
using UnityEngine;

namespace BravoNor.Quests.HeroQuest
{
    /// <summary>
    /// The current step of a hero quest chain: the quest's text, its progress bar and its reward
    /// group, with the tween values the presentation controller reads.
    /// </summary>
    public class QuestStepInfoView : MonoBehaviour
    {
        public TextMeshProUGUI TitleText;
        public TextMeshProUGUI DescriptionText;
        public HeroesProgressBar HeroesProgressBar;
        public QuestPanelRewardGroupView RewardGroupView;

        [Header("Quest Progression")]
        public float ProgressTweenTime = 0.5f;
        public LeanTweenType ProgressTweenType = LeanTweenType.easeInOutQuad;
        public float CollectTweenTime = 0.25f;
        public float CollectFadeTime = 0.15f;
        public LeanTweenType CollectTweenType = LeanTweenType.easeOutQuad;
        public float DelayBetweenMultipleRewards = 0.4f;

        public void Setup([CanBeNull] HeroQuestPanelView.PanelDataArgs heroPanelData, [NotNull] QuestPanelView.DataArgs questData)
        {
            if (TitleText != null)
            {
                TitleText.text = questData.Title;
            }
            if (DescriptionText != null)
            {
                DescriptionText.text = questData.Description;
            }
            if (HeroesProgressBar != null)
            {
                HeroesProgressBar.SetProgress(questData.Progress, questData.Goal);
            }
        }
    }
}
