/*
 * Maps card abilities to frame icon types and icon types to effect prefab paths. The instance
 * methods read an engine entity and return icon lists in a fixed order. The static helpers
 * classify a single icon type as belonging to the attack side, the health side or neither. Frame
 * setup and the swap-icon animation both build on these, so a new icon type has to be added here
 * consistently.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using System.Collections.Generic;
using BravoNor.Utilities;

namespace BravoNor.Game
{
    public class CardViewIconUtils
    {
        /// <summary>
        /// The attack-side set. SetAttackToOwnHealth is included here but has no prefab path below.
        /// </summary>
        public static bool IsAttackTypeSprite(SpecialAbilityType spriteType)
        {
            return spriteType == SpecialAbilityType.Deadly ||
                   spriteType == SpecialAbilityType.Frenzy ||
                   spriteType == SpecialAbilityType.Strikethrough ||
                   spriteType == SpecialAbilityType.Truestrike ||
                   spriteType == SpecialAbilityType.SetAttackToOwnHealth;
        }

        /// <summary>
        /// The health-side set includes AttackOverride, so that ability shows beside health even
        /// though its name refers to attack.
        /// </summary>
        public static bool IsHealthTypeSprite(SpecialAbilityType spriteType)
        {
            return spriteType == SpecialAbilityType.Armor ||
                   spriteType == SpecialAbilityType.Unhurtable ||
                   spriteType == SpecialAbilityType.AttackOverride;

        }

        /// <summary>
        /// Any grantable ability not listed maps to None, which neither the attack nor the health
        /// check accepts, so no icon changes.
        /// </summary>
        public static SpecialAbilityType GetSpriteTypeFromGrantableAbilityType(GrantableAbilityType abilityType)
        {
            // Armor and SetAttackToOwnHealth have no case here, so a grant or removal never
            // produces those icon types.
            switch (abilityType)
            {
                case GrantableAbilityType.Deadly:
                    return SpecialAbilityType.Deadly;
                case GrantableAbilityType.Frenzy:
                    return SpecialAbilityType.Frenzy;
                case GrantableAbilityType.Strikethrough:
                    return SpecialAbilityType.Strikethrough;
                case GrantableAbilityType.Truestrike:
                    return SpecialAbilityType.Truestrike;
                case GrantableAbilityType.Unhurtable:
                    return SpecialAbilityType.Unhurtable;
                case GrantableAbilityType.AttackOverride:
                    return SpecialAbilityType.AttackOverride;
            }

            return SpecialAbilityType.None;
        }

        /// <summary>
        /// Asks for the Unnamed ability, which is true only when the card's ShowTriggeredIcon lists no
        /// named abilities.
        /// </summary>
        public bool GetEnableTriggeredIcon(Entity card)
        {
            // A null card yields false before any component lookup.
            return card != null && HasNamedTriggeredAbility(card, NamedTriggeredAbility.Unnamed);
        }

        public List<SpecialAbilityType> GetCardBaseHealthSpriteType(Entity card)
        {

            // Always returns a list, empty for a null card or a card without these abilities. The
            // order is Unhurtable, Armor, AttackOverride.
            List<SpecialAbilityType> healthIconPresenceList = new List<SpecialAbilityType>();
            if (card != null)
            {
                if (EntityUtils.HasGrantableAbility<DamageImmunity>(card))
                {
                    healthIconPresenceList.Add(SpecialAbilityType.Unhurtable);
                }
                // Armor is checked as a plain component, not as a grantable ability.
                if (card.HasComponent<Armor>())
                {
                    healthIconPresenceList.Add(SpecialAbilityType.Armor);
                }
                if (EntityUtils.HasGrantableAbility<AttackOverride>(card))
                {
                    healthIconPresenceList.Add(SpecialAbilityType.AttackOverride);
                }
            }

            return healthIconPresenceList;
        }

        public List<SpecialAbilityType> GetCardBaseAttackSpriteType(Entity card)
        {

            // The order is Truestrike, Deadly, Frenzy, Strikethrough, SetAttackToOwnHealth. It is
            // the order in which icons are added to the frame.
            List<SpecialAbilityType> attackIconPresenceList = new List<SpecialAbilityType>();
            if (card != null)
            {
                if (EntityUtils.HasGrantableAbility<Truestrike>(card))
                {
                    attackIconPresenceList.Add(SpecialAbilityType.Truestrike);
                }
                if (EntityUtils.HasGrantableAbility<Deadly>(card))
                {
                    attackIconPresenceList.Add(SpecialAbilityType.Deadly);
                }
                if (EntityUtils.HasGrantableAbility<Frenzy>(card))
                {
                    attackIconPresenceList.Add(SpecialAbilityType.Frenzy);
                }
                if (EntityUtils.HasGrantableAbility<Strikethrough>(card))
                {
                    attackIconPresenceList.Add(SpecialAbilityType.Strikethrough);
                }
                // Unlike the others, this entry comes from the ShowTriggeredIcon list and not from
                // a grantable ability.
                if (HasNamedTriggeredAbility(card, NamedTriggeredAbility.SetAttackToOwnHealth))
                {
                    attackIconPresenceList.Add(SpecialAbilityType.SetAttackToOwnHealth);
                }
            }

            return attackIconPresenceList;
        }

        /// <summary>
        /// Example: Deadly gives "Prefabs/FX/Attack_DeadlyCard". SetAttackToOwnHealth and None fall
        /// to the default empty string, which CreateEffect treats as "play nothing".
        /// </summary>
        public string GetPrefabPathForCardBaseSpriteType(SpecialAbilityType spriteType)
        {
            switch (spriteType)
            {
                case SpecialAbilityType.Unhurtable:
                    return "Prefabs/FX/Defense_InvincibleCard";

                case SpecialAbilityType.Armor:
                    return "Prefabs/FX/Defense_ArmorCard";

                case SpecialAbilityType.Deadly:
                    return "Prefabs/FX/Attack_DeadlyCard";

                case SpecialAbilityType.Frenzy:
                    return "Prefabs/FX/Attack_FrenzyCard";

                case SpecialAbilityType.Strikethrough:
                    return "Prefabs/FX/Attack_StrikethroughCard";

                case SpecialAbilityType.Truestrike:
                    return "Prefabs/FX/Attack_TrueStrikeCard";

                case SpecialAbilityType.AttackOverride:
                    return "Prefabs/FX/Defense_AttackMatchesHealth";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// With an empty NamedAbilities list, only the Unnamed query returns true; any specific
        /// ability needs to be listed explicitly.
        /// </summary>
        private bool HasNamedTriggeredAbility(Entity card, NamedTriggeredAbility namedAbility)
        {
            // A card without a ShowTriggeredIcon component answers false for every ability,
            // including Unnamed.
            ShowTriggeredIcon showIconComponent = card.GetComponent<ShowTriggeredIcon>();
            if (showIconComponent == null)
            {
                return false;
            }
            bool showAllIcons = showIconComponent.NamedAbilities.Count == 0;
            if (showAllIcons && namedAbility == NamedTriggeredAbility.Unnamed)
            {
                return true;
            }
            // The list holds ints, so the enum is cast. Example: if the list holds only
            // (int)SetAttackToOwnHealth, that query returns true and Unnamed returns false, unless
            // Unnamed's own value is also listed.
            return showIconComponent.NamedAbilities.Contains((int)namedAbility);
        }

        /// <summary>
        /// This effect is played when a swap animation removes an attack icon. The health getter
        /// below returns the same path.
        /// </summary>
        public string GetAttackRemoveSprite()
        {
            return "Prefabs/FX/Attack_Remove";
        }

        public string GetHealthRemoveSprite()
        {
            return "Prefabs/FX/Attack_Remove";
        }

    }
}
