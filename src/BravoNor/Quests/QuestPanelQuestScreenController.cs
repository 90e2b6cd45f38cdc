/*
 * Holds a quest panel view and the transform it is placed under.
 */
using UnityEngine;

namespace BravoNor.Quests
{
    public class QuestPanelQuestScreenController : MonoBehaviour
    {
        public QuestPanelView QuestPanel { get; internal set; }
        public Transform HolderGameObject;
    }
}
