/*
 * Reward icon whose animator is given a configured trigger to show the reward is ready to collect.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Quests
{
    public class QuestPanelRewardIconView : MonoBehaviour
    {
        public Animator Animator;
        public Image RewardIcon;
        public TextMeshProUGUI RewardText;
        public string ReadyToCollectAnimation;

        public void PlayReadyToCollectAnimation()
        {
            // Without an animator or a trigger name, the call does nothing.
            if (Animator != null && !string.IsNullOrEmpty(ReadyToCollectAnimation))
            {
                Animator.SetTrigger(ReadyToCollectAnimation);
            }            
        }
    }
}
