/*
 * Scriptable asset configuring the hero quest progress screen: prefab paths for the selection
 * button and for the locked, completed and in-progress panels, plus the sprites for the completed,
 * current and locked states.
 */
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Quests.HeroQuest
{
    public class HeroQuestInProgressConfig : ScriptableObject
    {
        public const string HERO_QUEST_PROGRESS_CONFIG_PATH = "Assets/Ship/Prefabs/UI/asset_heroQuestProgressConfig";

        /// <summary>
        /// Each PrefabPath attribute names the view type the referenced prefab is expected to
        /// carry; the button path has no default and must be set on the asset.
        /// </summary>
        [PrefabPath(typeof(HeroQuestProgressQuestSelectionButton))]
        [SerializeField] public string ButtonPrefabPath;
        [SerializeField] public Sprite CompletedImage;
        [SerializeField] public Sprite CurrentImage;
        [SerializeField] public Sprite LockedImage;

        [SerializeField]
        [PrefabPath(typeof(HeroQuestPanelLockedView))]
        public string LockedPanelPrefabPath = "Prefabs/UI/cmp_HeroQuestLocked";

        [PrefabPath(typeof(HeroQuestPanelCompletedView))]
        [SerializeField]
        public string CompletedPanelPrefabPath = "Prefabs/UI/cmp_HeroQuestCompleted";

        [PrefabPath(typeof(HeroQuestPanelProgressView))]
        [SerializeField]
        public string ProgressPanelPrefabPath = "Prefabs/UI/cmp_HeroQuestProgress";
    }
}
