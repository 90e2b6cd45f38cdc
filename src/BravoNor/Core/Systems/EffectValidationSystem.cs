/*
 * Checks every routed effect and cancels any whose effect entity or source no longer validates.
 * ValidatedEffectBlackList names the effect types that skip the trigger and target checks in
 * EffectEntityValidator. Only the existence checks apply to those types.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems
{
    public static class ValidatedEffectBlackList
    {
        //These effects do not require any additional validation other than basic source checks to ensure they should run
        static readonly List<Type> BlackListedEffects = new List<Type>
        {
            typeof(RedirectAbilityStartEffect),
            typeof(SelectTargetEffect),
            typeof(TriggeredAbilityStartEffect),
            typeof(TriggeredAbilityEndEffect)
        };

        public static bool RequiresValidation(Effect effect)
        {
            // Exact runtime types are compared, so a subclass of a listed type still requires
            // validation.
            return false == BlackListedEffects.Contains(effect.GetType());
        }
    }

    public class EffectValidationSystem : EffectSystem
    {
        [Inject]
        public EffectSourceValiator SourceValidator { private get; set; }

        [Inject]
        public EffectEntityValidator EffectEntityValidator { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForAllEffects(ProcessEffect);
        }

        void ProcessEffect(Effect effect)
        {
            if (ShouldCancel(effect))
            {
                effect.Cancel();
            }
        }

        bool ShouldCancel(Effect effect)
        {
            // The effect entity is checked before the source, and failing either one cancels the
            // effect.
            if (false == IsValidEffectEntity(effect))
            {
                return true;
            }

            if (false == IsValidSourceEntity(effect))
            {
                return true;
            }

            return false;
        }

        bool IsValidSourceEntity(Effect effect)
        {
            return SourceValidator.HasValidSourceEntity(effect);
        }

        bool IsValidEffectEntity(Effect effect)
        {
            return EffectEntityValidator.HasValidEffectEntity(effect);
        }
    }
}
