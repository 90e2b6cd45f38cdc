using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Holds the prefab paths of the board's banner texts and, once its mediator has made them,
    /// the banner instances. ReadySetPlay is shown once, on the local player's first turn.
    /// </summary>
    public class FloatingTextViewComponent : View
    {
        public string ReadySetPlayPrefabPath;
        public string PlantsPlayPrefabPath;
        public string ZombiesPlayPrefabPath;
        public string ZombieTricksPrefabPath;
        public string FightPrefabPath;
        public string PlantsWinPrefabPath;
        public string ZombiesWinPrefabPath;
        public string HugeWavePrefabPath;

        public int NumberOfZombiesForHugeWaveText = 5;
        public bool ShowReadySetPlay = true;

        [HideInInspector] public GameObject ReadySetPlayText;
        [HideInInspector] public GameObject PlantsPlayText;
        [HideInInspector] public GameObject ZombiesPlayText;
        [HideInInspector] public GameObject ZombieTricksText;
        [HideInInspector] public GameObject FightText;
        [HideInInspector] public GameObject PlantsWinText;
        [HideInInspector] public GameObject ZombiesWinText;
        [HideInInspector] public GameObject HugeWaveText;

        public GameObject GetGameObject()
        {
            return gameObject;
        }
    }
}
