/*
 * Constraint data matching entities with a given named triggered ability. The enum reaches
 * HasNamedAbilityQuery as its int value, so the query depends on the enum's numbering.
 */
using System;
using BravoNor.Engine.Components;
using BravoNor.Engine;
using BravoNor.Engine.Queries;
namespace BravoNor.Quests.QuestConstraints
{
	[Serializable]
	public class NamedAbilityConstraintData : QuestConstraintData, EntityQueryConstraintData
	{
		public NamedTriggeredAbility Ability { get; set; }
		
		public NamedAbilityConstraintData() : base()
		{
		}
		
		public string GetName()
		{
			return null;
		}
		
		public EntityQuery ToEntityQuery()
		{
			return new HasNamedAbilityQuery
			{
				Ability = (int)this.Ability
			};
		}
	}
}
