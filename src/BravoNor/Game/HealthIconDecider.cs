/*
 * Picks the health icon from active abilities. It gives basic health when no ability qualifies,
 * and otherwise the icon of the first qualifying ability that has one.
 */
using System.Collections.Generic;

namespace BravoNor.Game
{
    public static class HealthIconDecider
    {
        public static CardFrameIconType GetHealthSpriteType(List<Engine.Components.SpecialAbilityType> activeAbilities)
        {
            var result = CardFrameIconType.BasicHealth;
            foreach (Engine.Components.SpecialAbilityType ability in activeAbilities)
            {
                if (CardViewIconUtils.IsHealthTypeSprite(ability))
                {
                    // A second qualifying ability after one that already changed the icon
                    // collapses the result to Unhurtable, not to a multi icon, and the loop stops.
                    if (result != CardFrameIconType.BasicHealth)
                    {
                        result = CardFrameIconType.Unhurtable;
                        break;
                    }

                    result = SpecialAbilityTypeToCardFrameIconTypeConverter.Convert(ability, CardFrameIconType.BasicHealth);
                }
            }

            return result;
        }
    }
}
