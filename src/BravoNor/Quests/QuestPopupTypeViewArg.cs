/*
 * Serializable settings for one kind of quest popup: its type, header, button sound, animator
 * controller path and dismissal rules.
 */
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Quests
{
    [System.Serializable]
    public class QuestPopupTypeViewArg
    {
        public enum QuestPopupType
        {
            Invalid,
            Progress,
            New,
            Completed,
            HeroProgress,
            HeroCompleted,
            HeroNew,
        }
        
        public QuestPopupType Type;
        public string HeaderTitle;
        public string ButtonAudioEvent;
        
        [PrefabPath(typeof(RuntimeAnimatorController))]
        public string AnimationControllerPath;
        public bool AllowEarlyDismissal;
        /// <summary>
        /// Defaults to 1.5 seconds when not set in serialized data.
        /// </summary>
        public float AutoDismissTime = 1.5f;
    }
}
