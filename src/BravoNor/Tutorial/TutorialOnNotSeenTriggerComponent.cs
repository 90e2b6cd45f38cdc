/*
 * Inspector settings for a tutorial with no extra condition: it fires whenever its seen limit and
 * screen view count allow.
 */
using BravoNor.Engine.Data;
using UnityEngine;

namespace BravoNor.Tutorial
{
    public class TutorialOnNotSeenTriggerComponent : TutorialTriggerComponent
    {
        public string TutorialViewPath = "Prefabs/";

        public int TriggerCount;
        public UserTag TutorialTag;
        public TutorialSeenLimit SeenLimit;
    }
}
