/*
 * Marks constraint data that can turn itself into an effect comparer.
 */
using BravoNor.Core.Utilities;
using UnityEngine;

namespace BravoNor.Quests.QuestConstraints
{
    public interface EffectConstraintData : QuestConstraintData
    {
        EffectComparer ToEffectComparer();
    }
}
