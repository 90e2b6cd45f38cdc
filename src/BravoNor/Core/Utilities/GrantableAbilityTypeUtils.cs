/*
 * Links each grantable ability enum value to the component class that carries it, and back again.
 * Both static lookups read one shared dictionary: the forward lookup is a keyed read, while the
 * reverse lookup scans every entry and compares runtime types. Adding an ability takes one new
 * entry here, and both directions pick it up.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Two-way map between grantable ability enum values and their component types.
    /// </summary>
    public class GrantableAbilityTypeUtils
    {
        /// <summary>
        /// Keys are unique, but two keys could share one component type; the reverse lookup would
        /// then return whichever entry enumeration reaches first.
        /// </summary>
        private static readonly Dictionary<GrantableAbilityType, Type>  TypeToComponent = new Dictionary
            <GrantableAbilityType, Type>
            {
                {GrantableAbilityType.Unhurtable, typeof (DamageImmunity)},
                {GrantableAbilityType.Deadly, typeof (Deadly)},
                {GrantableAbilityType.Frenzy, typeof (Frenzy)},
                {GrantableAbilityType.Truestrike, typeof (Truestrike)},
                {GrantableAbilityType.Strikethrough, typeof (Strikethrough)},
                {GrantableAbilityType.Afterlife, typeof(Afterlife)},
                {GrantableAbilityType.MinHealth, typeof(MinHealth)},
                {GrantableAbilityType.NoExtraAttacks, typeof(NoExtraAttacks)},
                {GrantableAbilityType.GravestoneSpy, typeof(GravestoneSpy)},
                {GrantableAbilityType.Teamup,typeof(Teamup)},
                {GrantableAbilityType.Aquatic, typeof(Aquatic)},
                {GrantableAbilityType.CanPlayFighterInSurprisePhase, typeof(CanPlayFighterInSurprisePhase)},
                {GrantableAbilityType.Mustache, typeof(Mustache)},
                {GrantableAbilityType.AttackOverride, typeof(AttackOverride)},
            };

        public static Type GetComponentType(GrantableAbilityType type)
        {
            // Throws KeyNotFoundException for a value missing from the map, including None.
            return TypeToComponent[type];
        }

        public static GrantableAbilityType GetTypeFromComponent(GrantableAbility component)
        {
            // Matches the exact runtime type, so a subclass of a listed component gives None.
            foreach (var kvp in TypeToComponent)
            {
                // A null component throws NullReferenceException on GetType. The scan is linear
                // over the 14 entries.
                if (kvp.Value == component.GetType())
                    return kvp.Key;
            }

            // Because None is not in the map, passing this result to GetComponentType throws for
            // an unlisted component.
            return GrantableAbilityType.None;
        }
    }
}
