using System;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Reads an entity's side from its Plants or Zombies component. An entity with neither counts
    /// as All.
    /// </summary>
    public static class FactionUtils
    {
        public static FactionType GetFactionType(EntityModel model, int entityId)
        {
            return GetFactionType(model.GetEntityById(entityId));
        }

        public static FactionType GetFactionType(Entity entity)
        {
            if (entity.HasComponent<Plants>())
            {
                return FactionType.Plants;
            }
            return entity.HasComponent<Zombies>() ? FactionType.Zombies : FactionType.All;
        }

        /// <summary>
        /// The component class that marks the side; All has none and throws.
        /// </summary>
        public static Type GetFactionClassType(FactionType faction)
        {
            switch (faction)
            {
                case FactionType.Plants:
                    return typeof(Plants);
                case FactionType.Zombies:
                    return typeof(Zombies);
                default:
                    throw new ArgumentException("No component marks the faction " + faction);
            }
        }

        public static FactionType GetOpposingFaction(FactionType faction)
        {
            switch (faction)
            {
                case FactionType.Plants:
                    return FactionType.Zombies;
                case FactionType.Zombies:
                    return FactionType.Plants;
                default:
                    return faction;
            }
        }
    }
}
