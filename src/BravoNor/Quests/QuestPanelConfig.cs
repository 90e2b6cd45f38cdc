/*
 * ScriptableObject asset that QuestPanelFactory loads from CONFIG_FILE_PATH and hands to every
 * panel it creates. It groups the panel prefabs, faction backgrounds, reward level icons and audio
 * event names under inspector headers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Quests
{
    public class QuestPanelConfig : ScriptableObject
    {
        public const string CONFIG_FILE_PATH = "Prefabs/UI/QuestPanelConfig";

        [Header("Prefabs")]
        public QuestPanelRewardIconView RewardTemplate;
        public GameObject CardViewRewardPrefab;
        public GameObject RewardGroupViewPrefab;

        [Header("Backgrounds")]
        public Sprite PlantBackground;
        public Sprite ZombieBackground;
        public Sprite CoopBackground;
        public Sprite ComingSoonBackground;

        [Header("Rewards")]
        public List<Sprite> RewardLevelIcons;

        [Header("Audio Events")]
        public string AudioEventRewardGems;
        public string AudioEventRewardSparks;
        public string AudioEventRewardPacks;
        public string AudioEventRewardCard;
    }
}
