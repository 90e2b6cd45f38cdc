/*
 * Constraint data matching entities that have a component of ComponentType, with Name returned by
 * GetName.
 */
using System;
using BravoNor.Engine;
using BravoNor.Engine.Queries;
namespace BravoNor.Quests.QuestConstraints
{
	[Serializable]
	public class HasComponentConstraintData : QuestConstraintData, EntityQueryConstraintData
	{
		public Type ComponentType;
		
		public string Name;
		
		public string GetName()
		{
			return this.Name;
		}
		
		public EntityQuery ToEntityQuery()
		{
			// A new query object is built on each call.
			return new HasComponentQuery(this.ComponentType);
		}
	}
}
