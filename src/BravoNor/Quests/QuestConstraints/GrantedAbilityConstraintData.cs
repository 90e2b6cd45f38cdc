/*
 * Quest constraint naming a grantable ability type. Each ToEffectComparer call returns a new
 * GrantedAbilityEffectComparer set to that type, which is then used to test effects against it.
 */
using System;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;

namespace BravoNor.Quests.QuestConstraints
{
    [Serializable]
    public class GrantedAbilityConstraintData : QuestConstraintData, EffectConstraintData
    {
        public GrantableAbilityType AbilityType { get; set; }

        public string GetName()
        {
            return "Granted Ability";
        }

        public EffectComparer ToEffectComparer()
        {
            return new GrantedAbilityEffectComparer { Abilitytype = AbilityType };
        }
    }    
}
