/*
 * Abstract base for constraints on a player. Subclasses supply a query through CreateQuery.
 * ToComparer resolves the InstanceManager and PlayerEntityFinder from the binder and bundles them,
 * with Faction and that query, into a PlayerComparer.
 */
using System;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using strange.extensions.injector.api;

namespace BravoNor.Quests.QuestConstraints
{
    [Serializable]
    public abstract class PlayerConstraintData : QuestConstraintData, GameStateConstraintData
    {
        public FactionType Faction { get; set; }

        public abstract string GetName();
        protected abstract EntityQuery CreateQuery();   

        public EffectComparer ToComparer(IInjectionBinder binder)
        {
            EntityQuery query = CreateQuery();
            InstanceManager im = binder.GetInstance<InstanceManager>();
            PlayerEntityFinder finder = binder.GetInstance<PlayerEntityFinder>();
            return new PlayerComparer(Faction, query, finder, im);
        }
    }
}
