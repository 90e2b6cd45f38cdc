/*
 * Marks constraint data that builds an effect comparer, given an injection binder to work with.
 */
using BravoNor.Core.Utilities;
using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.Quests.QuestConstraints
{
    public interface GameStateConstraintData : QuestConstraintData
    {
        EffectComparer ToComparer( IInjectionBinder binder );
    }
}
