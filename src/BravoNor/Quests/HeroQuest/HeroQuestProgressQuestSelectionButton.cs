using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Quests.HeroQuest
{
    /// <summary>
    /// One step of a hero quest chain: its number and an image telling whether the step is done,
    /// current or locked.
    /// </summary>
    public class HeroQuestProgressQuestSelectionButton : MonoBehaviour
    {
        public Image StateImage;
        public TextMeshProUGUI IndexText;

        [System.NonSerialized]
        public int QuestIndex;

        public void SetState(int questIndex, Sprite stateSprite)
        {
            QuestIndex = questIndex;
            if (IndexText != null)
            {
                IndexText.text = (questIndex + 1).ToString();
            }
            if (StateImage != null)
            {
                StateImage.sprite = stateSprite;
            }
        }
    }
}
