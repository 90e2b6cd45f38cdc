/*
 * Picks one attack icon from a card's active abilities. With no qualifying ability it gives the
 * basic icon, and with one it gives that ability's icon. It gives the multi icon once a second
 * qualifying ability follows one that already changed the icon.
 */
using System.Collections.Generic;

namespace BravoNor.Game
{
    public static class AttackIconDecider
    {
        public static CardFrameIconType GetAttackSpriteType(List<Engine.Components.SpecialAbilityType> activeAbilities)
        {
            var result = CardFrameIconType.BasicAttack;
            foreach (Engine.Components.SpecialAbilityType ability in activeAbilities)
            {
                if (CardViewIconUtils.IsAttackTypeSprite(ability))
                {
                    // A non-basic result means an earlier ability already set an icon. If Deadly
                    // and Frenzy both count as attack icons, [Deadly, Frenzy] gives Deadly, then
                    // Multi, and the loop stops because nothing can change the result after that.
                    if (result != CardFrameIconType.BasicAttack)
                    {
                        result = CardFrameIconType.Multi;
                        break;
                    }

                    result = SpecialAbilityTypeToCardFrameIconTypeConverter.Convert(ability, CardFrameIconType.BasicAttack);
                }
            }

            return result;
        }
    }
}
