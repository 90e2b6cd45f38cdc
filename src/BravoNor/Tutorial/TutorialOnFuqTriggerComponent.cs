/*
 * Inspector settings for a tutorial that fires once the feature unlock quest named by
 * FeatureUnlockQuestId is completed; TutorialOnFuqTriggerAdapter reads them.
 */
using BravoNor.Engine.Data;
using UnityEngine;

namespace BravoNor.Tutorial
{
    public class TutorialOnFuqTriggerComponent : TutorialTriggerComponent
    {
        public string TutorialViewPath = "Prefabs/";

        public int TriggerCount;
        public string FeatureUnlockQuestId;
        public UserTag TutorialTag;
        public TutorialSeenLimit SeenLimit;
    }
}
