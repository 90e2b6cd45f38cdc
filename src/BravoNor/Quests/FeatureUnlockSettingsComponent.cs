/*
 * Scene component holding the feature unlock settings; its JSON export returns that settings
 * object itself as the value to serialize.
 */
using BravoNor.Common;
using UnityEngine;

// ReSharper disable InconsistentNaming

namespace BravoNor.Quests
{
    public class FeatureUnlockSettingsComponent : MonoBehaviour, JsonEnabledAssetProcessor
    {
        public FeatureUnlockQuestProgression FeatureUnlockQuestProgression;

        public object ToJsonObject()
        {
            return FeatureUnlockQuestProgression;
        }
    }
}
