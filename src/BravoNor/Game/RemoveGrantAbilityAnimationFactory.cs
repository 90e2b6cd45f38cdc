/*
 * Builds the effect animation that removes a granted ability type from the card with the given id.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    public interface RemoveGrantAbilityAnimationFactory
    {
        EffectAnimation CreateAnimation(EffectAnimationFactory factory, int cardId, GrantableAbilityType abilityType);
    }
}
