/*
 * Quest constraint that stores an EffectDataComparer as serialized data and hands it out directly
 * as the effect comparer, with no further setup or injected services.
 */
using System;
using BravoNor.Core.Utilities;
using BravoNor.Quests;

namespace BravoNor.Quests.QuestConstraints
{
    [Serializable]
    public class EffectDataConstraintData : QuestConstraintData, EffectConstraintData
    {
        public EffectDataComparer Comparer { get; set; }
                
        public string GetName()
        {
            return "Effect Value";
        }

        public EffectComparer ToEffectComparer()
        {
            return Comparer;
        }
    }
}
