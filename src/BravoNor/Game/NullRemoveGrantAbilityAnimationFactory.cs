/*
 * Implements the remove-grant-ability animation factory with a do-nothing result: it asks the
 * supplied factory for a NullEffectAnimation and ignores the card id and ability type.
 */
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game
{
    public class NullRemoveGrantAbilityAnimationFactory : MonoBehaviour, RemoveGrantAbilityAnimationFactory
    {
        public EffectAnimation CreateAnimation(EffectAnimationFactory factory, int cardId, GrantableAbilityType abilityType)
        {
            return factory.CreateEffectAnimation<NullEffectAnimation>();
        }
    }
}
