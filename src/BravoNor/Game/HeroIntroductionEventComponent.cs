/*
 * Authoring component for a hero-introduction story event. It converts to a HeroIntroductionConfig
 * whose trigger is a turn trigger using the configured turn number and record type. It adds no
 * localized strings, and neither method uses nodeId.
 */
using UnityEngine;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Utilities;

namespace BravoNor.Game
{
    [AddComponentMenu("Game Event - Hero Introduction Story Point")]
    public class HeroIntroductionEventComponent : GameEventDataComponent
    {
        public int TurnNumber;
        public RecordType TriggerRecordType;

        public override GameEventConfig ToGameEventConfig(string nodeId)
        {
            return new HeroIntroductionConfig()
            {
                TriggerConfig =
                {
                    Type = GameEventTriggerType.Turn,
                    TurnNumber = this.TurnNumber,
                    RecordType = this.TriggerRecordType
                }
            };
        }

        public override void GenerateLocalizedStrings(LocalizedStringWriter writer, string nodeId)
        {
        }
    }
}
